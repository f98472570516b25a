/*
 * Counts a set duration down once per frame and shows what remains on a label, as minutes and
 * seconds or as seconds alone. SetTimelong stores the duration, StartTimer restarts from it, and
 * PauseTimer stops the countdown while the label keeps refreshing. When the time reaches zero, the
 * timer fires onTimeEnd once and stops. GetState reports 0 before starting, 1 while running and 2
 * once finished.
 */
using UnityEngine;

public class CountdownTime : MonoBehaviour
{
    public enum CountdownType
    {
        Type1,
        Type2,
    }

    [SerializeField]
    private NGUILabel m_TimeText;

    bool m_Started = false; 
    float m_TimeLong;
    float m_LeftTime;
    int m_OldTimeNum;

    public delegate void on_TimeEnd();
    public event on_TimeEnd onTimeEnd;

    public CountdownType ShowType;
    public bool AddOne;

    /// <summary>
    /// Starts at 60, so the first whole second below 60 counts as a change and plays the clock
    /// sound.
    /// </summary>
    int m_LastTick = 60;

    int m_State
    {
        get;
        set;
    }

    void Start()
    {
        m_State = 0;
        NGUITools.SetActive(gameObject, false);
    }

    void Update()
    {
        if (m_Started)
        {
            m_LeftTime -= Time.deltaTime;
            m_State = 1;

            int tick = (int)m_LeftTime;
            if (tick != m_LastTick)
            {
                m_LastTick = tick;
                if (m_LeftTime < 60)
                {
                    SoundManager.Instance.uiSounds.Play("UI_ClockTimeOut", gameObject);
                }
            }

            // Clamping to zero keeps the label from showing negative time after the event fires.
            if (m_LeftTime <= 0)
            {
                m_State = 2;
                m_LeftTime = 0f;
                if (onTimeEnd != null)
                {
                    onTimeEnd();
                }
                m_Started = false;
            }
        }
        if (m_TimeText != null)
        {
            // With AddOne false, 75.4 seconds becomes 76 and shows "01:16" in Type1; Type2 shows
            // 76 % 60, which is 16.
            int totalSeconds = AddOne ? (int)m_LeftTime : (int)(m_LeftTime + 1);
            if (ShowType == CountdownType.Type1)
            {
                m_TimeText.text = string.Format("{0:00}:{1:00}", totalSeconds / 60, totalSeconds % 60);
            }
            else
            {
                m_TimeText.text = string.Format("{0:0}", totalSeconds % 60);
            }
        }
    }

    public void SetTimelong(float second)
    {
        m_TimeLong = second;
        m_LeftTime = m_TimeLong;
    }

    public void StartTimer()
    {
        m_Started = true;
        m_LeftTime = m_TimeLong;
        m_LastTick = 60;
        m_State = 1;
    }

    public void PauseTimer()
    {
        m_Started = false;
    }

    public int GetState()
    {
        return m_State;
    }

}
