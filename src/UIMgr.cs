using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the pages and keeps the canvas whose children hold them by level.
/// </summary>
public class UIMgr
{
    private readonly Dictionary<System.Type, UI> m_dicUI = new Dictionary<System.Type, UI>();

    private GameObject m_pCanvas;

    public void ShowUI<T>() where T : UI, new()
    {
        m_dicUI.TryGetValue(typeof(T), out UI ui);
        if (ui == null)
        {
            // A page placed in the scene is used as it is; otherwise it gets an object of its own.
            ui = Object.FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            m_dicUI[typeof(T)] = ui;
        }
        ui.ShowUI();
    }

    public void HideAllUI()
    {
        foreach (UI ui in m_dicUI.Values)
        {
            if (ui != null)
            {
                ui.HideUI();
            }
        }
    }

    public Transform GetUILevel(EUILevelType eType)
    {
        if (m_pCanvas == null)
        {
            m_pCanvas = new GameObject("Canvas");
        }
        Transform level = m_pCanvas.transform.Find(eType.ToString());
        if (level == null)
        {
            level = new GameObject(eType.ToString()).transform;
            level.parent = m_pCanvas.transform;
        }
        return level;
    }
}
