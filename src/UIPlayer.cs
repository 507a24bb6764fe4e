using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD: each player's health and power bars.
/// </summary>
public class UIPlayer : UI
{
    private Slider m_pHp1;
    private Slider m_pPower1;
    private Slider m_pHp2;
    private Slider m_pPower2;

    public override void OnLoadResource()
    {
        base.OnLoadResource();
        GameObject obj = ResLoadMgr.LoadRes<GameObject>("UIPlayer");
        m_pGameObject = Instantiate(obj, Singleton<UIMgr>.Instance.GetUILevel(EUILevelType.normal));
    }

    public override void ShowUI()
    {
        base.ShowUI();
        m_pHp1 = UIHelper.FindChildComponent<Slider>(m_pGameObject, "Hp1");
        m_pPower1 = UIHelper.FindChildComponent<Slider>(m_pGameObject, "Power1");
        m_pHp2 = UIHelper.FindChildComponent<Slider>(m_pGameObject, "Hp2");
        m_pPower2 = UIHelper.FindChildComponent<Slider>(m_pGameObject, "Power2");
    }

    private new void Update()
    {
        SetBars(Singleton<PlayerMgr>.Instance.m_pPlayer1, m_pHp1, m_pPower1);
        SetBars(Singleton<PlayerMgr>.Instance.m_pPlayer2, m_pHp2, m_pPower2);
    }

    private void SetBars(GameObject player, Slider hp, Slider power)
    {
        PlayerPropComponent prop = player.GetComponent<PlayerPropComponent>();
        hp.value = prop.m_fHp / prop.m_fMaxHp;
        power.value = prop.m_fPower / prop.m_fMaxPower;
    }
}
