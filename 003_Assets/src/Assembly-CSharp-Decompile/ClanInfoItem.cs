/*
 * Shows one clan log row: Set writes the text, frames only the row at index 0, and formats a time
 * given in seconds since 1970-01-01.
 */
using System;
using UnityEngine;

public class ClanInfoItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_InfoText;
    [SerializeField]
    private NGUILabel m_TimeText;

    [SerializeField]
    private GameObject m_FrameObj;

    private void Start()
    {
    }

    public void Set(string text, long time, int Index)
    {
        m_InfoText.text = text;
        if (Index == 0)
        {
            NGUITools.SetActive(m_FrameObj, true);
        }
        else
        {
            NGUITools.SetActive(m_FrameObj, false);
        }

        // The epoch is converted to local time before the seconds are added; {2:00} still prints
        // all four digits of the year.
        DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(time);
        m_TimeText.text = string.Format("{0:00}/{1:00}/{2:00} {3:00}:{4:00}:{5:00}", dateTime.Month, dateTime.Day, dateTime.Year, dateTime.Hour, dateTime.Minute, dateTime.Second);
    }
}
