/*
 * Startup bootstrap: forces offline play mode, waits for the YooAsset resource setup coroutine to
 * finish, then shows the entry page. It also subscribes to EnemyHitEventArgs and publishes one
 * event, which its handler logs, unsubscribing on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using YooAsset;

public class Init : MonoBehaviour
{
    public EPlayMode m_ePlayMode = EPlayMode.EditorSimulateMode;
    void Start()
    {
        // Replaces whatever mode was set in the inspector before initialisation reads it.
        m_ePlayMode = EPlayMode.OfflinePlayMode;
        //YooAsset
        StartCoroutine(OnInit());     
    }

    IEnumerator OnInit()
    {
        // Yielding on the nested coroutine holds the UI until resources are ready, since EnterPage
        // needs loaded assets.
        yield return StartCoroutine(Singleton<ResLoadMgr>.Instance.YooAssetInit(m_ePlayMode));
        //加载初始页面
        var uiMgr = Singleton<UIMgr>.Instance;
        uiMgr.ShowUI<EnterPage>();

        EventMgr.Subscribe<EnemyHitEventArgs>(HandleEnemyHit);
        EventMgr.Publish(new EnemyHitEventArgs(1));
    }

    private void OnDestroy()
    {
        EventMgr.Unsubscribe<EnemyHitEventArgs>(HandleEnemyHit);
    }

    private void HandleEnemyHit(EnemyHitEventArgs e)
    {
        Debug.Log(string.Format("Enemy received event: Enemy UnitId{0}", e.UnitId));
    }
}
