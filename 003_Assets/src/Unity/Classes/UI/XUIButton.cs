using UnityEngine;
using System;

// The game's button: a click asks its pre-responders first (one may set PreClickValid = false), then calls its click delegates.
public class XUIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public bool PreClickValid = true;

    NGUIEventListener.VoidDelegate m_ClickDelegate;
    Action<GameObject> m_PreResponder;

    public void AddClickDelegate(NGUIEventListener.VoidDelegate clickDelegate)
    {
        m_ClickDelegate += clickDelegate;
    }

    public void AddPreResponder(Action<GameObject> preResponder)
    {
        m_PreResponder += preResponder;
        foreach (NGUICheckbox checkbox in GetComponents<NGUICheckbox>())
            checkbox.validator = Click; // a checkbox beside toggles only on a click its pre-responders let through
    }

    public void OnClick()
    {
        if (m_PreResponder == null || GetComponents<NGUICheckbox>().Length == 0)
            Click();
    }

    bool Click()
    {
        if (!enabled || !isEnabled)
            return false;
        PreClickValid = true;
        if (m_PreResponder != null)
            m_PreResponder(gameObject);
        if (PreClickValid)
            ForceClick();
        return PreClickValid;
    }

    public void ForceClick()
    {
        if (m_ClickDelegate != null)
            m_ClickDelegate(gameObject);
    }
}
