/*
 * Shows the days left on the month card and toggles m_Obj, refreshing once in Start and again
 * whenever onUpdateMonthCardLeftDay fires.
 */
using UnityEngine;

public class MonthCardLeftDayItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_MonthDay;
    [SerializeField]
    private GameObject m_Obj;

	void Start () 
    {
        onUpdateMonthCardLeftDay();
        MenuObject.Instance.onUpdateMonthCardLeftDay += onUpdateMonthCardLeftDay;
	}

    void OnDestroy()
    {
        MenuObject.Instance.onUpdateMonthCardLeftDay -= onUpdateMonthCardLeftDay;
    }

    void onUpdateMonthCardLeftDay()
    {
        m_MonthDay.text = string.Format(StringLoc.Loc("tMonthCardLeftDay"), PlayerInfomation.Instance.MonthCardLeftDay);
        Debug.LogError("ID:" + PlayerInfomation.Instance.MonthCardLeftDay);
        // The extra object is shown only while at least one day is left; zero or a negative value
        // hides it.
        if(PlayerInfomation.Instance.MonthCardLeftDay > 0)
        {
            NGUITools.SetActive(m_Obj, true);
        }
        else
        {
            NGUITools.SetActive(m_Obj, false);
        }
    }

}
