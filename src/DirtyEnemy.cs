/*
 * Drives a growing spawner enemy that, on each Update while alive, fires a timed burst of pooled
 * Dirty objects around itself and, on a slower timer, widens and enlarges those bursts. It also
 * listens for DirtyDeadEventArgs and buffs its health, burst size, spread and scale each time one
 * is published. Dying sets m_isDead, which stops both timers, disables the collider, plays the
 * death animation and publishes DirtyDeadEventArgs once. The subscription made in Start is removed
 * in OnDestroy.
 */
using UnityEngine;

public class DirtyEnemy : Enemy
{
    //扩散时间,增强全图广度
    public float m_fDiffusionTime { get; set; } = 10f;

    //脏东西生成时间
    public float m_fInitDirtyPathTime { get; set; } = 3f;

    /// <summary>
    /// Seconds accumulated toward the next burst and the next widening step; each is reset to zero
    /// when its threshold is reached.
    /// </summary>
    private float curInitTime  = 0;
    private float curDiffusionTime = 0;

    //随机大小范围
    public float m_fRange = 2f;

    //数量
    public int m_fIndex = 6;

    private Collider2D m_Collision;

    private bool m_isDead = false;

    private Animator m_animator;

    void Start()
    {
        m_animator = GetComponent<Animator>();
        m_Collision = GetComponent<Collider2D>();
        EventMgr.Subscribe<DirtyDeadEventArgs>(power);
    }

    /// <summary>
    /// 有脏东西死亡时回调,增强自身
    /// </summary>
    /// <param name="e"></param>
    void power(DirtyDeadEventArgs e)
    {
        // Each buff also shortens the burst interval by 0.9 seconds: from the default 3 it reaches
        // -0.6 after four buffs, so the burst condition then holds on every frame.
        m_fHp += 120f;
        m_fInitDirtyPathTime -= 0.9f;
        m_fRange += 3;
        m_fIndex += 4;
        //如果对象为空返回
        if (gameObject == null) { 
            return;
        }
        //放大体积
        transform.localScale += new Vector3(0.4f, 0.4f);

    }

    void Update()
    {
        if (m_isDead)
        {
            return;
        }
        InitDirtyPath();
        Diffusion();
    }

    void InitDirtyPath()
    {
        curInitTime += Time.deltaTime;
        if (curInitTime >= m_fInitDirtyPathTime)
        {
            m_animator.Play("Dirty_Attack");
            for (int i = 0; i < m_fIndex; i++)
            {
                // Offsets are independent in x and y, so with m_fRange 2 spawns land anywhere in a
                // 4 by 4 square centred on this enemy.
                var randomX = RandomHelper.GetRandomFloat(-1f, 1f) * m_fRange;
                var randomY = RandomHelper.GetRandomFloat(-1f, 1f) * m_fRange;
                var angle = RandomHelper.GetRandomFloat(-1f, 1f) * m_fRange;

                var offset = new Vector3(randomX,randomY,0);
                // The z rotation is angle times 180; with m_fRange 2, angle lies in [-2, 2], so
                // the rotation lies in [-360, 360] degrees.
                Singleton<ObjectPooler>.Instance.SpawnFromPool(EPoolObjType.Dirty, gameObject.transform.position + offset, new Vector3(0, 0, angle * 180));
            }

            curInitTime = 0;
        }
    }

    void Diffusion()
    {
        curDiffusionTime += Time.deltaTime;
        if (curDiffusionTime >= m_fDiffusionTime)
        {
            curDiffusionTime = 0;
            // Past 20 spawns per burst the timer still resets but no further growth happens; buffs
            // from power can still raise the count.
            if (m_fIndex > 20){
                return;
            }
            m_fRange += 0.5f;
            m_fIndex += 2;
        }
    }

    public override void Hurt(float nDamage)
    {
        base.Hurt(nDamage);
        // base.Hurt may already have called Dead, which sets m_isDead, so a killing blow skips the
        // hurt animation.
        if (m_isDead)
        {
            return;
        }
        if (IsAnimationPlaying("Hurt"))
        {
            return;
        }
        m_animator.Play("Hurt");
    }

    public override void Dead()
    {
        base.Dead();
        // base.Dead runs on every call, but the flag makes the rest, including the event publish,
        // happen only once.
        if (m_isDead)
        {
            return;
        }
        m_isDead = true;
        m_Collision.enabled = false;
        m_animator.Play("Dirty_Dead");
        EventMgr.Publish(new DirtyDeadEventArgs());
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// True only while layer 0's current state hash equals the hash of the given string and
    /// normalizedTime is below 1, so the first pass of the state has not finished.
    /// </summary>
    bool IsAnimationPlaying(string animationName)
    {
        AnimatorStateInfo stateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        return stateInfo.fullPathHash == Animator.StringToHash(animationName) && stateInfo.normalizedTime < 1f;
    }
    void OnDestroy()
    {
        EventMgr.Unsubscribe<DirtyDeadEventArgs>(power);
    }
}
