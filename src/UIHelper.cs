using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class UIHelper
{
    /// <summary>
    /// T on the first descendant of root with that name, searched depth first.
    /// </summary>
    public static T FindChildComponent<T>(GameObject root, string name) where T : Component
    {
        foreach (Transform child in root.transform)
        {
            T found = child.gameObject.name == name ? child.GetComponent<T>() : FindChildComponent<T>(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static void AddListener(Button btn, UnityAction action)
    {
        btn.onClick.AddListener(action);
    }
}
