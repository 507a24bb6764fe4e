/*
 * Holds one player's stats as public properties that movement, shooting, contact and item code
 * read and change.
 */
using UnityEngine;

public class PlayerPropComponent : MonoBehaviour
{

    //生命值
    public float m_fHp { get; set; } = 100f;

    public float m_fMaxHp { get;  set; } = 100f;

    //移速
    public float m_fSpeed { get; set; } = 3f;

    //攻击力
    public float m_fAtk { get; set; } = 10f;

    //攻击距离
    public float m_fAtkRange { get; set; } = 10f;

    //个体污渍清洁力
    public float m_fPower { get; set; } = 80f ;

    public float m_fMaxPower { get;  set; } = 80f;

    /// <summary>
    /// 1 or 2, set by PlayerMgr; it selects the input axes, animator and fire key.
    /// </summary>
    public int m_nRoleID { get; set; } = 1;

}
