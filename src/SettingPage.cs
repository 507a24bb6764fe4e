using UnityEngine;
using UnityEngine.UI;

public class SettingPage : UI
{
    public override void OnLoadResource()
    {
        base.OnLoadResource();
        GameObject obj = ResLoadMgr.LoadRes<GameObject>("SettingPage");
        m_pGameObject = Instantiate(obj, Singleton<UIMgr>.Instance.GetUILevel(EUILevelType.high));
    }

    public override void ShowUI()
    {
        base.ShowUI();
        Button btn = UIHelper.FindChildComponent<Button>(m_pGameObject, "Continue");
        UIHelper.AddListener(btn, HideUI);
    }
}
