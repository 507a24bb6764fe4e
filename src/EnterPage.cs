using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EnterPage : UI
{
    public override void OnLoadResource()
    {
        base.OnLoadResource();
        GameObject obj = ResLoadMgr.LoadRes<GameObject>("EnterPage");
        m_pGameObject = Instantiate(obj, Singleton<UIMgr>.Instance.GetUILevel(EUILevelType.normal));
    }

    public override void ShowUI()
    {
        base.ShowUI();
        Button btn = UIHelper.FindChildComponent<Button>(m_pGameObject, "StartGame");
        UIHelper.AddListener(btn, OnClick);
    }

    // Starts a round.
    public void OnClick()
    {
        SceneManager.LoadScene("GameScenes");
        Singleton<UIMgr>.Instance.HideAllUI();
    }
}
