/*
 * Shows the player's remaining VIP time and shows the m_Hide objects only while that time is
 * running. Start hides them and calls Init, which shows them if time is left and runs again on
 * each onUpdateVIPinfo event until OnDestroy unsubscribes. Update rewrites the label each frame
 * while it is active and hides the objects once the time goes negative.
 */
using UnityEngine;

public class VipTimeItem : MonoBehaviour 
{
	[SerializeField]
    private NGUILabel m_Time;

    [SerializeField]
    private GameObject[] m_Hide;
    
    void Start()
    {
        for (int i = 0; i < m_Hide.Length; i++)
        {
            NGUITools.SetActive(m_Hide[i], false);
        }

        Init();

        MenuObject.Instance.onUpdateVIPinfo += On_UpdateVIPinfo;
    }

    void Init()
    {
        System.TimeSpan ts = SyncTime.GetLeftTime(PlayerInfomation.Instance.VIPTime);

        if (ts.TotalSeconds > 0)
        {
            for (int i = 0; i < m_Hide.Length; i++)
            {
                NGUITools.SetActive(m_Hide[i], true);
            }
        }
        else
        {
            for (int i = 0; i < m_Hide.Length; i++)
            {
                NGUITools.SetActive(m_Hide[i], false);
            }
        }
    }

    void OnDestroy()
    {
        MenuObject.Instance.onUpdateVIPinfo -= On_UpdateVIPinfo;
    }

    void Update()
    {
        if (m_Time != null && NGUITools.GetActive(m_Time.gameObject))
        {
            System.TimeSpan ts = SyncTime.GetLeftTime(PlayerInfomation.Instance.VIPTime);
            
            // The format depends on how much time is left: 1 day 3 h uses tTotalTimeD with 1,
            // dropping the hours; 2 h 5 m uses tTotalTimeHS with 2 and 5; 45 m 30 s uses
            // tTotalTimeMS with 45 and 30.
            if (ts.TotalDays >= 1)
            {
                m_Time.text = string.Format(StringLoc.Loc("tTotalTimeD"), ts.Days);
            }
            else if (ts.TotalHours < 1)
            {
                m_Time.text = string.Format(StringLoc.Loc("tTotalTimeMS"), ts.Minutes, ts.Seconds);
            }
            else
            {
                m_Time.text = string.Format(StringLoc.Loc("tTotalTimeHS"), ts.Hours, ts.Minutes);
            }
            
            if (ts.TotalSeconds < 0)
            {
                for (int i = 0; i < m_Hide.Length; i++)
                {
                    NGUITools.SetActive(m_Hide[i], false);
                }

            }
        }
            
    }

    void On_UpdateVIPinfo()
    {
        Init();
    }
}
