using UnityEngine;

/// <summary>
/// Single dirt piece spawned from the pool; on death it goes back to the pool instead of being
/// destroyed.
/// </summary>
public class DirtyPathEnemy : Enemy
{
    private float m_fMaxHp;

    private void Awake()
    {
        m_fMaxHp = m_fHp;
    }

    private void Update()
    {

    }

    public override void Hurt(float nDamage)
    {
        base.Hurt(nDamage);

    }

    public override void Dead()
    {
        base.Dead();
        returnPool();
    }

    public void returnPool()
    {
        // Hands the object back under the Dirty key for reuse, with its health whole again.
        m_fHp = m_fMaxHp;
        Singleton<ObjectPooler>.Instance.AddFromPool(EPoolObjType.Dirty, gameObject);
    }
}
