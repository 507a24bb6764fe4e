// Stand-in for the engine's 2D physics and sprite components (UnityEngine); Runtime.Step moves the bodies
// and sends the trigger and collision messages.
using System;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // A body of mass 1, the force acting over one step.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * Time.deltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        // Boxes scaled with their object, turned or not.
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 d = transform.position - other.transform.position;
            Vector3 s = transform.lossyScale, o = other.transform.lossyScale;
            return Math.Abs(d.x) * 2 < Math.Abs(size.x * s.x) + Math.Abs(other.size.x * o.x)
                && Math.Abs(d.y) * 2 < Math.Abs(size.y * s.y) + Math.Abs(other.size.y * o.y);
        }
    }

    public class Collision2D
    {
        public readonly Collider2D collider;

        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public GameObject gameObject => collider.gameObject;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }
}
