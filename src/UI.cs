using UnityEngine;

/// <summary>
/// UI 的显示层级
/// 该层级用于显示部分
/// </summary>
public enum EUILevelType
{
    high,
    /// <summary>
    /// 普通
    /// </summary>
    normal,
    low,
    max,
}


public class UI : MonoBehaviour
{
    public GameObject m_pGameObject;

    /// <summary>
    /// 显示UI
    /// </summary>
    public virtual void ShowUI()
    {
        // Loading on first show is lazy; subclasses must set m_pGameObject in OnLoadResource or
        // SetActive will throw.
        if (m_pGameObject == null)
        {
            OnLoadResource();
        }
        m_pGameObject.SetActive(true);
    }

    /// <summary>
    /// 加载UI
    /// </summary>
    public virtual void OnLoadResource()
    {
        
    }

    /// <summary>
    /// 隐藏UI
    /// </summary>
    public virtual void HideUI()
    {
        if (m_pGameObject != null)
        {
            m_pGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 销毁UI
    /// </summary>
    public virtual void DestroyUI()
    {
        Destroy(m_pGameObject);
        // Cleared so the next ShowUI loads a fresh instance.
        m_pGameObject = null;
    }

    public void Awake()
    {
    }

    // Update is called once per frame
    public void Update()
    {

    }
}
