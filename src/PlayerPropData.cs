/*
 * ScriptableObject asset naming one item type, used by GameMgr to pick each player's starting
 * item.
 */
using UnityEngine;
/*
 * 玩家背包系统中的道具实体类
 */

[CreateAssetMenu(fileName = "PlayerPropData", menuName = "ScriptableObject/玩家道具数据")]
public class PlayerPropData : ScriptableObject
{
    public EPlayerItemType playerProp;
}
