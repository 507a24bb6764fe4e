/*
 * Wandering NPC enemy: moves at constant speed in a random direction, picks a new one every
 * m_fMoveTime seconds or reverses on hitting a Wall, spawns a pooled Dirty object with random
 * rotation every m_fDirtyTime seconds, and flips its sprite to face its horizontal velocity.
 */
using UnityEngine;

public class Npc : Enemy
{
    //移动间隔时间
    public float m_fMoveTime = 5f;
    public float m_fDirtyTime = 3f;

    private Vector2 movedir;
    private Rigidbody2D rb;
    private Animator anim;

    private float currMoveTime = 0;
    private float currDirtyTime = 0;

    void Start()
    {
        ChangeMoveDir();
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this == null)
        {
            return;
        }
        Movement();
        CreatDirty();
        CheckFlip();
    }

    //改变敌人移动方向
    void ChangeMoveDir()
    {
        // Each component is random in [-1, 1]; Movement normalises it so speed is m_fSpeed
        // whatever the vector's length, and a zero vector normalises to zero, which stops the NPC
        // until the next change.
        movedir = new Vector2(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
    }

    void Movement()
    {
        rb.velocity = movedir.normalized * m_fSpeed;
        currMoveTime += Time.deltaTime;
        //如果大移动时间,换一个方向移动
        if (currMoveTime >= m_fMoveTime)
        {
            ChangeMoveDir();
            currMoveTime = 0;
        }
    }

    void CreatDirty()
    {
        currDirtyTime += Time.deltaTime;
        //每隔多长时间生成脏东西
        if (currDirtyTime >= m_fDirtyTime)
        {
            var rotate = UnityEngine.Random.Range(0f, 360f);
            Singleton<ObjectPooler>.Instance.SpawnFromPool(EPoolObjType.Dirty, this.transform.position, new Vector3(0, 0, rotate));
            currDirtyTime = 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Wall"))
        {
            // Reversing the direction and resetting the move timer gives the NPC a full interval
            // travelling away from the wall.
            movedir = new Vector2(-movedir.x, -movedir.y);
            currMoveTime = 0;
        }
    }

    void CheckFlip()
    {
        // Positive x velocity flips the scale to -1; zero or negative velocity keeps the default
        // scale 1.
        if (rb.velocity.x > 0)
        {
            this.transform.localScale = new Vector3(-1, 1, 1);

        }
        else
        {
            this.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
