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
    }

    public void OnClick()
    {
        if (!enabled || !isEnabled)
            return;
        PreClickValid = true;
        if (m_PreResponder != null)
            m_PreResponder(gameObject);
        if (PreClickValid)
            ForceClick();
    }

    public void ForceClick()
    {
        if (m_ClickDelegate != null)
            m_ClickDelegate(gameObject);
    }
}
