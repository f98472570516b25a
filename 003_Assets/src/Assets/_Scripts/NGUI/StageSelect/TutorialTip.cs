/*
 * Drives one tutorial step, shown while TutorialManager's state equals this tip's ID. Start loads
 * the step's text, hooks the buttons and the state-change event, then hides the tip. Activation
 * either plays the text in Plot_Dlg or pulses the arrow and button. A click, the end of the text
 * or destruction, depending on flags, calls Next, which asks the manager to move to m_NextID after
 * m_NextDelay. Deactivation stops the tweens and disables the collider group.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialTip : MonoBehaviour
{
    public int ID;

    [SerializeField]
    protected XUIButton m_Button;
    [SerializeField]
    protected List<XUIButton> m_ExtendButtons;
    [SerializeField]
    protected NGUIWidget m_Panel;
    /// <summary>
    /// A null value means the step has no text, and SetActive only animates the arrow.
    /// </summary>
    private string[] m_Content;

    [SerializeField]
    protected Transform m_ColliderGroup;
    [SerializeField]
    private bool m_SkipThis = false;
    [SerializeField]
    private bool m_NextWhenTextEnd = false;
    [SerializeField]
    private bool m_NextWhenDestroy = false;
    [SerializeField]
    private bool m_SaveStateWhenNext = false;
    [SerializeField]
    private int m_NextID;
    [SerializeField]
    protected int m_BaseID;
    [SerializeField]
    protected float m_NextDelay = 1f;
    [SerializeField]
    private bool m_NoArrowTween = false;
    /// <summary>
    /// True while this step is shown; it gates clicks, skipping and the advance on destroy.
    /// </summary>
    protected bool m_InActive = false;
    protected NGUITweener m_ButtonTween = null;
    protected NGUITweener m_ArrowTween = null;
    private Transform m_Circle;

    protected virtual void Start()
    {
        if (m_Panel != null)
        {
            m_ArrowTween = m_Panel.GetComponent<NGUITweener>();
        }

        m_Content = TutorialManager.GetContent(ID);

        if (m_Button != null)
        {
            m_Button.AddClickDelegate(ClickDelegate);
        }

        // Extra buttons share ClickDelegate, so any of them advances the step.
        foreach (XUIButton button in m_ExtendButtons)
        {
            button.AddClickDelegate(ClickDelegate);
        }
        TutorialManager.Instance.onStateUpdate += OnStateUpdate;
        SetActive(false);
    }

    protected virtual void OnStart()
    {
        // Syncs to the manager's current state: the step hides if it is not the current one, and
        // shows if it is current and still hidden.
        if (TutorialManager.Instance.StateFlag != ID)
        {
            SetActive(false);
        }
        else if (!m_InActive)
        {
            SetActive(true);
        }

        // A skipped step advances right after it is shown.
        if (m_SkipThis && m_InActive)
        {
            Next();
        }
    }

    protected virtual void OnDestroy()
    {
        TutorialManager.Instance.onStateUpdate -= OnStateUpdate;

        // Advances only if the step was showing when destroyed.
        if (m_NextWhenDestroy && m_InActive)
        {
            Next();
        }
    }

    void OnDisable()
    {
    }

    public virtual void SetActive(bool _active)
    {
        m_InActive = _active;

        if (_active)
        {
            if (m_Panel != null && m_Button != null)
            {
                m_Panel.pivot = NGUIWidget.Pivot.TopLeft;
                Vector3 pos = m_Button.transform.position;
                // Keeps the panel's own z while taking the button's x and y.
                pos.z = m_Panel.transform.position.z;
                m_Panel.transform.position = pos;  
                m_Panel.pivot = NGUIWidget.Pivot.Center;
            }

            if (m_Content == null)
            {
                AnimateArrow();
            }
            else
            {
                // With text, the arrow waits for OnTextEnd instead of animating now.
                PanelManagerCtrl.ShowDialog("Plot_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_Plot>("Plot_Dlg").LoadText(m_Content);
                PanelManagerCtrl.GetDialogComponent<Panel_Plot>("Plot_Dlg").onFinished += OnTextEnd;
            }
        }
        else
        {
            DeAnimateArrow();
        }

        if (m_ColliderGroup != null)
        {
            // Passing true includes inactive children, so their colliders are switched as well.
            BoxCollider[] childColiders = m_ColliderGroup.gameObject.GetComponentsInChildren<BoxCollider>(true);
            foreach (BoxCollider child in childColiders)
            {
                child.enabled = _active;
            }
            m_ColliderGroup.gameObject.SetActiveRecursively(_active);
        }
    }

    protected virtual void ClickDelegate(GameObject go)
    {
        if (m_InActive)
        {
            Next();
        }
    }

    void OnStateUpdate(int state)
    {
        // A destroyed Unity object converts to false, so a call arriving after destruction
        // unsubscribes and returns.
        if (!(this))
        {
            TutorialManager.Instance.onStateUpdate -= OnStateUpdate;
            return;
        }

        // The matching state shows the tip once; any other state hides it.
        if (state == ID)
        {
            if (!m_InActive)
            {
                SetActive(true);
            }
        }
        else
        {
            SetActive(false);
        }
    }

    protected virtual void OnTextEnd(int id)
    {
        if (m_NextWhenTextEnd)
        {
            Next();
        }
        else
        {
            AnimateArrow();
        }
    }

    /// <summary>
    /// Hides first, then asks the manager for m_NextID; with m_SaveStateWhenNext, completion is
    /// also recorded under m_BaseID.
    /// </summary>
    protected void Next()
    {
        SetActive(false);
        TutorialManager.Instance.SetTutorialState(m_NextID, m_NextDelay);

        if (m_SaveStateWhenNext)
        {
            TutorialManager.SetTutorialCompleteFlag(m_BaseID);
        }
    }

    protected void AnimateArrow()
    {
        if (m_Panel != null)
        {
            m_Panel.enabled = true;

            // The first call creates a 0.4 s ping-pong scale to 1.5 times the current scale. Later
            // calls re-enable the existing tween.
            if (m_ArrowTween == null)
            {
                TweenScale.Begin(m_Panel.gameObject, 0.4f, m_Panel.transform.localScale * 1.5f);
                m_ArrowTween = m_Panel.GetComponent<NGUITweener>();
                m_ArrowTween.method = NGUITweener.Method.EaseOut;
                m_ArrowTween.style = NGUITweener.Style.PingPong;
            }
            else
            {
                m_ArrowTween.enabled = true;
            }
        }

        // The grey colour pulse is created only when no button tween is held.
        if (m_Button != null && m_ButtonTween == null)
        {
            TweenColor.Begin(m_Button.gameObject, 0.5f, new Color(0.3137255f, 0.3137255f, 0.3137255f));
            m_ButtonTween = m_Button.GetComponent<NGUITweener>();
            m_ButtonTween.style = NGUITweener.Style.PingPong;
        }
    }

    protected void DeAnimateArrow()
    {
        if (m_Panel != null)
        {
            m_Panel.enabled = false;
        }

        if (m_ArrowTween != null)
        {
            // Sampling at 0 returns the arrow to its start scale before the tween is stopped, so
            // it does not freeze mid-pulse.
            m_ArrowTween.Sample(0, false);
            m_ArrowTween.enabled = false;
        }

        if (m_ButtonTween != null)
        {
            m_ButtonTween.Sample(0, false);
            Destroy(m_ButtonTween);
        }
    }
}
