/*
 * Runs a two-stage transition. When the first tween ends, the one-time onHalfFinish callback
 * fires, PanelManagerCtrl.switchReady is set and the end tween plays. When the end tween ends, the
 * dialog named after this GameObject is destroyed.
 */
using UnityEngine;

public class PanelSwitch : MonoBehaviour 
{	
    [SerializeField] NGUITweener m_Tween;
    [SerializeField] NGUITweener m_TweenEnd;
    public delegate void on_Finish();
    [SerializeField] bool m_Inverse = false;

    public event on_Finish onHalfFinish;

    //////////////////////////////////////////////////////////////////////////////////////////////////
    //  UNITY EVENTS

    void Start()
    {
        m_Tween.Play(true);
        m_Tween.onFinished += FadeInDelegate;
    }

    //////////////////////////////////////////////////////////////////////////////////////////////////
    //  DELEGATE EVENTS

    void FadeInDelegate(NGUITweener tween)
    {
        if (onHalfFinish != null) 
        {
            onHalfFinish();
            // Cleared after firing, so each subscriber runs once.
            onHalfFinish = null;
        }
        m_Tween.onFinished -= FadeInDelegate;

        m_TweenEnd.onFinished += FadeOutDelegate;
        PanelManagerCtrl.switchReady = true;
        // A false m_Inverse plays the end tween forward; true plays it in reverse.
        m_TweenEnd.Play(!m_Inverse);
    }

    void FadeOutDelegate(NGUITweener tween)
    {
        PanelManagerCtrl.DestroyDialog(gameObject.name);
    }
}
