/*
 * One entry of a consecutive-day reward list: Set stores the day's data, fills the day label and
 * up to two reward labels, then shows m_ReCollection and hides the labels when the given streak is
 * past that day. InitUI fills the labels in the order coin, gold, crystal, friend point, skipping
 * zero amounts.
 */
using UnityEngine;

public class DayRewardContinuousItem : MonoBehaviour
{


    [SerializeField]
    private NGUILabel m_Day;
    [SerializeField]
    private NGUILabel m_RewardNum1;
    [SerializeField]
    private NGUILabel m_RewardNum2;
    [SerializeField]
    private GameObject m_ReCollection;

	void Start ()
    {
	
	}

    private DayRewardContinuousData m_DayRewardContinuousData;
   
    public void Set(int ContinuousDay , DayRewardContinuousData tDayRewardContinuousData )
    {
        m_DayRewardContinuousData = tDayRewardContinuousData;
        InitUI();
        UpdateSate( ContinuousDay  );

    }
    void UpdateSate(int ContinuousDay)
    {
        // Reset first, so a reused item does not keep the marker from earlier data.
        NGUITools.SetActive(m_ReCollection,false);
        // Strictly greater: with a streak of 3, day 2 gets the marker but day 3 does not.
        if (ContinuousDay > m_DayRewardContinuousData.Day)
        {
            NGUITools.SetActive(m_ReCollection, true);
            HideText();
        }
    }
    void InitUI()
    {
        m_Day.text = string.Format(StringLoc.Loc("tDayRewardContinuousDay"), m_DayRewardContinuousData.Day);
        // Only the first two nonzero rewards get a label, because SetText ignores index 2 and
        // above; coin 0, gold 50 and crystal 10 put gold first and crystal second.
        int tIndex = 0;
        if (m_DayRewardContinuousData.Coin != 0)
        {
            SetText(tIndex, m_DayRewardContinuousData.Coin,1);
            tIndex++;
        }
        if (m_DayRewardContinuousData.Gold != 0)
        {
            SetText(tIndex, m_DayRewardContinuousData.Gold,0);
            tIndex++;
        }
        if (m_DayRewardContinuousData.Crystal != 0)
        {
            SetText(tIndex, m_DayRewardContinuousData.Crystal, 2);
            tIndex++;
        }
        if (m_DayRewardContinuousData.FriendPoint != 0)
        {
            SetText(tIndex, m_DayRewardContinuousData.FriendPoint, 3);
            tIndex++;
        }
    }

    void HideText()
    {
        NGUITools.SetActive(m_RewardNum1.gameObject,false);
        NGUITools.SetActive(m_RewardNum2.gameObject,false);
    }

    void SetText( int tIndex , int num ,int iconIndex )
    {
        if (tIndex == 0)
        {
            m_RewardNum1.text = num.ToString();
            // When IconfontText is shorter than iconIndex requires, a fixed FP suffix is used. The
            // first label puts a space before the icon, the second does not.
            if (iconIndex < GameEnum.IconfontText.Length)
                m_RewardNum1.text = num.ToString() + " " + GameEnum.IconfontText[iconIndex];
            else
                m_RewardNum1.text = num.ToString() + " [E0C141]FP";
                
        }
        else if (tIndex == 1)
        {
            m_RewardNum2.text = num.ToString();
            if (iconIndex < GameEnum.IconfontText.Length)
                m_RewardNum2.text = num.ToString() + GameEnum.IconfontText[iconIndex];
            else
                m_RewardNum2.text = num.ToString() + "FP";
        }
    }
}
