/*
 * Spawns the two players from the Player prefab and holds references to them for other code such
 * as GameMgr. InitPlayer parents each instance under its spawn transform and gives them role IDs 1
 * and 2; SetPlayer replaces the references without spawning anything.
 */
using UnityEngine;

public class PlayerMgr : Singleton<PlayerMgr>
{
    public GameObject m_pPlayer1;
    public GameObject m_pPlayer2;

    public EPlayerItemType m_pItemType1;
    public EPlayerItemType m_pItemType2;

    public void InitPlayer(Transform pos1, Transform pos2)
    {
        // 生成玩家对象
        GameObject p1 = ResLoadMgr.LoadRes<GameObject>("Player");
        GameObject p2 = ResLoadMgr.LoadRes<GameObject>("Player");

        // Instantiating with a parent puts each player at its spawn transform and makes it a child
        // there.
        m_pPlayer1 = Object.Instantiate(p1,pos1);
        m_pPlayer2 = Object.Instantiate(p2, pos2);

        // IDs are set right after instantiation, before the instances' Start runs, so the move and
        // shoot components read the right role.
        m_pPlayer1.GetComponent<PlayerPropComponent>().m_nRoleID = 1;
        m_pPlayer2.GetComponent<PlayerPropComponent>().m_nRoleID = 2;
    }

    public void SetPlayer(GameObject p1, GameObject p2)
    {
        m_pPlayer1 = p1;
        m_pPlayer2 = p2;
    }
}
