/*
 * Deactivates a set of card objects while two watched renderers are both off-screen, and
 * reactivates them when either becomes visible. Each visibility event updates one flag. When both
 * flags are false, deactivation is scheduled 2 s later; a visible event cancels it and reactivates
 * at once. Awake also schedules a first deactivation, staggered by a static count of live
 * instances.
 */
using UnityEngine;

public class SetPanelActive : MonoBehaviour
{

    [SerializeField]
    private GameObject[] m_cardObjs;

    [SerializeField]
    private CheckVisible m_firstRender;

    [SerializeField]
    private CheckVisible m_secondRender;
    bool m_bFirstVisible;
    bool m_bSecondVisible;
    /// <summary>
    /// Static count of live instances, incremented in Awake and decremented in OnDestroy.
    /// </summary>
    static int m_cardNum;
    // Use this for initialization
    void Awake()
    {
        // Both flags start true, so a single hidden event cannot schedule deactivation while the
        // other renderer's state is unknown.
        m_bFirstVisible = true;
        m_bSecondVisible = true;
        m_firstRender.OnVisible += OnFirstRenderVisble;
        m_secondRender.OnVisible += OnSecondRenderVisible;
        m_cardNum++;
        DelayToSetActiveFalse();
    }

    void OnDestroy()
    {
        m_firstRender.OnVisible -= OnFirstRenderVisble;
        m_secondRender.OnVisible -= OnSecondRenderVisible;
        m_cardNum--;
    }

    void OnFirstRenderVisble(bool bVisible)
    {
        m_bFirstVisible = bVisible;
        CheckHidden();
    }
    void OnSecondRenderVisible(bool bVisible)
    {
        m_bSecondVisible = bVisible;
        CheckHidden();
    }
    void CheckHidden()
    {
        if (!m_bFirstVisible && !m_bSecondVisible)
        {
            Invoke("SetActiveFalse", 2f);
        }
        else
        {
            CancelInvoke("SetActiveFalse");
            SetActiveTrue();
        }
    }
    void DelayToSetActiveFalse()
    {
        if (!m_firstRender.IsVisible() && !m_secondRender.IsVisible())
        {
            // The delay grows with the instance count; with 10 live instances, 3 + 10 * 0.03 gives
            // 3.3 s, so cards do not all switch off in the same frame.
            Invoke("SetActiveFalse", 3f + m_cardNum * 0.03f);
        }
    }

    void SetActiveTrue()
    {
        for (int i = 0; i < m_cardObjs.Length; i++)
        {
            m_cardObjs[i].SetActive(true);
        }
    }

    void SetActiveFalse()
    {
        for (int i = 0; i < m_cardObjs.Length; i++)
        {
            m_cardObjs[i].SetActive(false);
        }
    }
}
