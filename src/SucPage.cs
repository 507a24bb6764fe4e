using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Win page, shown when the last dirt source dies.
/// </summary>
public class SucPage : UI
{
    public override void OnLoadResource()
    {
        base.OnLoadResource();
        GameObject obj = ResLoadMgr.LoadRes<GameObject>("SucPage");
        m_pGameObject = Instantiate(obj, Singleton<UIMgr>.Instance.GetUILevel(EUILevelType.low));
    }

    public override void ShowUI()
    {
        base.ShowUI();
        Button btn = UIHelper.FindChildComponent<Button>(m_pGameObject, "ReturnLoad");
        UIHelper.AddListener(btn, OnClick);
    }

    // Back to the loading scene.
    public void OnClick()
    {
        SceneManager.LoadScene("LoadScenes");
        Singleton<UIMgr>.Instance.HideAllUI();
    }
}
