/*
 * One entry of the accumulated-days reward list: Set shows the reward card and day label, then
 * turns on the collection marker once the given total reaches that day. Clicking opens the card
 * detail dialog, and Hide moves the card holder to y 25000 or back to y 25 while clearing the
 * marker.
 */
using UnityEngine;

public class DayRewradItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CollectionGameObject;
    [SerializeField]
    private NGUILabel m_Day;
    [SerializeField]
    private CardHolder m_CardHolder;
	void Start ()
    {
	
	}

    void OnDestroy()
    {
        m_DayRewardAccumulateData = null;
    }

    private DayRewardAccumulateData m_DayRewardAccumulateData;
    public void Set(int AccumulateDau, DayRewardAccumulateData tDayRewardAccumulateData )
    {
        m_DayRewardAccumulateData = tDayRewardAccumulateData;
        SetData();
        UpdateCollectioState(AccumulateDau);
    }

    void SetData()
    {
        // After the holder is filled, the card's own NGUIPanel component is destroyed.
        m_CardHolder.Set(new CardInfo(m_DayRewardAccumulateData.TypeID, false));
        NGUIPanel panel = m_CardHolder.Card.GetComponent<NGUIPanel>();
      
        Destroy(panel);
        m_Day.text = string.Format(StringLoc.Loc("tDayRewardAccumulateDataText"), m_DayRewardAccumulateData.Day.ToString());
    }

    void UpdateCollectioState(int AccumulateDau)
    {
        // Inclusive: a total of 5 marks day 5 and every earlier day.
        if (AccumulateDau >= m_DayRewardAccumulateData.Day)
        {
            NGUITools.SetActive(m_CollectionGameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_CollectionGameObject, false);
        }
    }

    void OnClick()
    {
        if(m_DayRewardAccumulateData != null)
        {
            PanelManagerCtrl.ShowDialog("CardDetail_Dlg");
            // The dialog gets a new CardInfo built from the shown card's ID with the true flag,
            // not the holder's own info.
            PanelManagerCtrl.GetDialogComponent<Panel_CardDetailManage>("CardDetail_Dlg").Set(new CardInfo(m_CardHolder.Card.Info.ID, true));
        }
    }
    public Transform GetCardPosition()
    {
        return m_CardHolder.Card.transform;
    }

    public void Hide(bool ShowFlag)
    {
        if (ShowFlag)
        {
            m_CardHolder.transform.localPosition = new Vector3(0,25,-0.5f);
        }
        else
        {
            m_CardHolder.transform.localPosition = new Vector3(0, 25000, -0.5f);
        }
        NGUITools.SetActive(m_CollectionGameObject, false);
    }

    public void ShowLabel()
    {
        NGUITools.SetActive(m_CollectionGameObject, true);
    }
}
