using UnityEngine;

// A day of the sign-in reward calendar (Panel_DayReward): the reward item, its day and whether it was taken.
public class BagItem_DayReward : BagItem
{
    [SerializeField]
    NGUILabel m_DayText;
    [SerializeField]
    GameObject m_GotObj;

    public void SetDayReward(int day, bool got)
    {
        m_DayText.text = day.ToString();
        NGUITools.SetActive(m_GotObj, got);
    }
}
