/*
 * Moves a projectile each physics step once it has its range, attack and direction, and adds up
 * the distance its transform covers. It stops and plays "Bullet_Dead" when that total passes the
 * range or it hits a wall, and enemies it touches take its attack. The animation calls ReturnPool
 * to give the object back to the pool, and OnEnable resets the distance and move flag so a pooled
 * bullet starts fresh.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float m_fSpeed = 0.0f;

    private Vector2 m_vOldPos;
    private Vector2 m_vNewPos;

    private float m_fDistance = 0.0f;
    private float m_fAtkRange = 0.0f;
    private Vector2 PlayerDir;
    public float m_fAtk = 0.0f;
    private bool m_isCanMove = true;

    private Animator m_animator;

    private void Start()
    {
        m_animator = GetComponent<Animator>();
    }
    public void InitData(float atkRange, Vector2 playerDir,float fAtk)
    {
        // The range varies by up to 20 percent either way, so a range of 10 becomes a value
        // between 8 and 12.
        m_fAtkRange = atkRange * RandomHelper.GetRandomFloat(0.8f, 1.2f);
        PlayerDir = playerDir;
        m_fAtk = fAtk;
        m_fSpeed = RandomHelper.GetRandomFloat(0.1f, 0.2f);
        // Seeding the new position here means the first FixedUpdate measures from where this use
        // of the bullet begins.
        m_vNewPos = transform.position;
    }

    private void OnEnable()
    {
        m_fDistance = 0.0f;
        m_isCanMove = true;
    }


    private void FixedUpdate()
    {
        // Positions are read before the move check and before Translate, so each step adds the
        // distance moved in the step before.
        m_vOldPos = m_vNewPos;
        m_vNewPos = transform.position;

        if(!m_isCanMove)
        {
            return;
        }

        if (PlayerDir.x == 0 && PlayerDir.y ==1 )
        {
            Vector2 dirPlayer = new Vector2(Mathf.Cos(1*Mathf.Deg2Rad), Mathf.Sin(1*Mathf.Deg2Rad));
            transform.Translate(dirPlayer * m_fSpeed * Time.deltaTime * 50);
        }
        else if(PlayerDir.x == 1 && PlayerDir.y == 0)
        {
            Vector2 dirPlayer = new Vector2(Mathf.Cos(1*Mathf.Deg2Rad), Mathf.Sin(1*Mathf.Deg2Rad));
            transform.Translate(dirPlayer * m_fSpeed * Time.deltaTime * 50);
        }
        else if(PlayerDir.x == -1 && PlayerDir.y == 0)
        {
            Vector2 dirPlayer = new Vector2(Mathf.Cos(1 * Mathf.Deg2Rad), Mathf.Sin(1 * Mathf.Deg2Rad));
            transform.Translate(dirPlayer * m_fSpeed * Time.deltaTime * 50);
        }
        else
        {
            Vector2 dirPlayer = new Vector2(Mathf.Cos(1 * Mathf.Deg2Rad), Mathf.Sin(1 * Mathf.Deg2Rad));
            transform.Translate(dirPlayer * m_fSpeed * Time.deltaTime * 50);
        }
        var x = m_vNewPos.x - m_vOldPos.x;
        var y = m_vNewPos.y - m_vOldPos.y;
        // This adds up path length, not the straight-line distance from the start.
        m_fDistance += Mathf.Sqrt(x * x + y * y);
        if (m_fDistance > m_fAtkRange)
        {
            m_isCanMove = false;
            m_animator.Play("Bullet_Dead");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            // Hitting an enemy does not stop the bullet; only a wall or running out of range does.
            collision.gameObject.GetComponent<Enemy>().Hurt(m_fAtk);
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Wall"))
        {
            m_isCanMove = false;
            m_animator.Play("Bullet_Dead");
        }
    }


    /// <summary>
    /// 回调函数  与动作绑定
    /// </summary>
    private void ReturnPool()
    {
        // Gives the object back to the pool under the Bullet type.
        Singleton<ObjectPooler>.Instance.AddFromPool(EPoolObjType.Bullet, gameObject);
    }

}
