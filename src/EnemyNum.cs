/*
 * Counts down published DirtyDeadEventArgs from 4 and shows the success page through UIMgr when
 * the count reaches zero, then resets it to 4.
 */
using UnityEngine;

public class EnemyNum : MonoBehaviour
{
    public int num = 4;
    private void Awake()
    {
        num = 4;
        EventMgr.Subscribe<DirtyDeadEventArgs>(sub);
    }

    void sub(DirtyDeadEventArgs e)
    {
        num--;
        if(num <= 0)
        {
            Singleton<UIMgr>.Instance.ShowUI<SucPage>();
            num = 4;
        }
    }

    void Start()
    {
        // Resets again in Start, so any deaths counted between Awake and Start are discarded.
        num = 4;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        // 在脚本销毁时取消订阅事件
        EventMgr.Unsubscribe<DirtyDeadEventArgs>(sub);
    }
}
