/*
 * Applies per-frame effects to a player from trigger contact with colliders on the Station and
 * Enemy layers. Touching a station refills power toward the maximum, touching an enemy tints the
 * sprite red and drains health, and health below zero plays the Dead animation. DesTroy publishes
 * the player's death with its role ID and deactivates the object.
 */
using UnityEngine;
using UnityEngine.U2D;

public class PlayerBehaviorComponent : MonoBehaviour
{
    private PlayerPropComponent PropComponent;
    private bool isTouchStation;
    private bool isTouchEnemy;
    private Animator animator;
    private SpriteRenderer m_SpriteRenderer;

    /// <summary>
    /// Amounts applied once per frame, not scaled by Time.deltaTime, so the rates per second follow
    /// the frame rate: at 60 fps recovery is 6 power and damage 3 health per second.
    /// </summary>
    private float fRecover = 0.1f;
    private float fDamage = 0.05f;

    void Start()
    {
        //代码不要动位置
        //统一规范 layer name
        PropComponent = GetComponent<PlayerPropComponent>();
        animator = GetComponent<Animator>();
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (isTouchStation)
        {
            // Checked before adding, so power can end up to 0.1 above the maximum.
            if (PropComponent.m_fPower < PropComponent.m_fMaxPower)
            {
                PropComponent.m_fPower += fRecover;
            }
        }

        if (isTouchEnemy)
        {
            m_SpriteRenderer.color = Color.red;
            PropComponent.m_fHp -= fDamage;

            // Strictly below zero; with 0.05 per frame, 100 health takes just over 2000 frames of
            // contact.
            if (PropComponent.m_fHp < 0)
            {
                Dead();
            }
        }else
        {
            m_SpriteRenderer.color = Color.white;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Station"))
        {
            isTouchStation = true;
        }
        // Enter and Stay both set the flags, so contact already underway is picked up on the next
        // physics step.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            isTouchEnemy = true;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Station"))
        {
            isTouchStation = true;
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            isTouchEnemy = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Flags are single booleans, not counts, so leaving any one collider on a layer clears
        // that flag even if another one is still touching.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Station"))
        {
            isTouchStation = false;
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("Enemy"))
        {
            isTouchEnemy = false;
        }
    }

    private void Dead()
    {
        animator.Play("Dead");
    }

    private void DesTroy()
    {
        EventMgr.Publish(new PlayerDeadEventArgs(PropComponent.m_nRoleID));
        gameObject.SetActive(false);
    }
}
