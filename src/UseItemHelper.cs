/*
 * Applies one item's stat bonus to a player's PlayerPropComponent; item types without a case
 * change nothing.
 */
using UnityEngine;

public static class UseItemHelper
{
    public static void Use(EPlayerItemType eType, GameObject pPlayer)
    {
        PlayerPropComponent prop = pPlayer.GetComponent<PlayerPropComponent>();
        switch (eType)
        {
            case EPlayerItemType.Shoes:
                prop.m_fSpeed = prop.m_fSpeed + 2;
                break;
            // Raises both current and maximum power by 20, so the default becomes 100 of 100.
            case EPlayerItemType.Cleaning:
                prop.m_fPower = prop.m_fPower + 20;
                prop.m_fMaxPower = prop.m_fMaxPower + 20;
                break;
        }
    }
}
