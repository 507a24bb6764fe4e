/*
 * Base enemy holding health and speed; Hurt subtracts damage and calls the virtual Dead once
 * health is at or below zero.
 */
using UnityEngine;
/*
 * 敌人类
 */
public class Enemy : MonoBehaviour
{
    [SerializeField] public float m_fHp= 100f;
    [SerializeField] public float m_fSpeed = 100f;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //受击
    public virtual void Hurt(float nDamage)
    {
        m_fHp -= nDamage;
        // Any hit at zero or below calls Dead again, so subclasses guard against repeated deaths
        // themselves.
        if (m_fHp <= 0)
        {
            Dead();
        }
    }

    public virtual void Dead()
    {
    }

  

}
