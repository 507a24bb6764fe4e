/*
 * Shows a game-over page after enough players die, counting deaths through PlayerDeadEventArgs.
 * Each death plays a fail sound; when the count of living players reaches zero the BGM stops, the
 * page is shown through UIMgr and the count resets. The page prefab is loaded under the low UI
 * level on first show, and its ReturnLoad button reloads the loading scene and hides all UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EndPage : UI
{

    public int PlayerNum = 2;

    private void Awake()
    {
        base.Awake();
        EventMgr.Subscribe<PlayerDeadEventArgs>(show);
    }

    private void OnDestroy()
    {
        // A page left subscribed would go on counting deaths in later rounds.
        EventMgr.Unsubscribe<PlayerDeadEventArgs>(show);
    }

    public override void OnLoadResource()
    {
        base.OnLoadResource();
        //加载资源_
        GameObject obj = ResLoadMgr.LoadRes<GameObject>("EndPage");
        //界面添加至Canve下面
        m_pGameObject = Instantiate(obj, Singleton<UIMgr>.Instance.GetUILevel(EUILevelType.low));
    }

    public void show(PlayerDeadEventArgs e)
    {
        // Example: from 2, the first death leaves 1 and only plays the sound; the second leaves 0,
        // stops BGM, shows the page and resets to 2 for the next round.
        PlayerNum -= 1;

        var audio = ResLoadMgr.LoadRes<AudioClip>("GameFail");
        AudioManager.Instance.Play(audio, false);
        if(PlayerNum <= 0)
        {
            AudioManager.Instance.Stop("BGM");
            Singleton<UIMgr>.Instance.ShowUI<EndPage>();
            PlayerNum = 2;
        }
    }

    public override void ShowUI()
    {
        // The base call loads the page object through OnLoadResource when it is still null, so the
        // button lookup below has a parent to search.
        base.ShowUI();

        //控件查找
        Button btn = UIHelper.FindChildComponent<Button>(m_pGameObject, "ReturnLoad");

        //控件注册事件
        UIHelper.AddListener(btn, OnClick);
    }
    public override void HideUI()
    {
        base.HideUI();
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
    }

    //返回加载场景
    public void OnClick()
    {
        //加载场景
        SceneManager.LoadScene("LoadScenes");
        //隐藏UI
        Singleton<UIMgr>.Instance.HideAllUI();

    }
}
