using System;
using UnityEngine;

/// <summary>
/// A popup, instantiated from its prefab at a Resources path. Closing destroys it and tells the
/// caller how it closed.
/// </summary>
public class PopupBase : MonoBehaviour
{
    private Action<int> m_onClose;

    public static T ShowPopup<T>(string path, Action<int> onClose = null) where T : PopupBase
    {
        T popup = Instantiate(Resources.Load<GameObject>(path)).GetComponent<T>();
        popup.m_onClose = onClose;
        return popup;
    }

    public void Close(int closeStatus)
    {
        Destroy(gameObject);
        if (m_onClose != null)
        {
            m_onClose(closeStatus);
        }
    }
}
