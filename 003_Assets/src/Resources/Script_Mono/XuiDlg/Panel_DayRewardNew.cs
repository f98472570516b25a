using System.Collections.Generic;
using UnityEngine;

// The sign-in reward dialog (DayRewardNew_Dlg): the rewards for days signed in a row and for days signed in all told,
// marked as far as the player has come. Opened from the menu, it asks the server where the player stands; the day's items
// (itemVec) go to the turn card (TurnCard_Dlg), which draws one of them.
public class Panel_DayRewardNew : MonoBehaviour
{
    [SerializeField]
    XUIButton m_CloseBtn;
    [SerializeField]
    NGUIGrid m_ContinuousGrid;
    [SerializeField]
    DayRewardContinuousItem m_ContinuousPrefab;
    [SerializeField]
    NGUIGrid m_AccumulateGrid;
    [SerializeField]
    DayRewradItem m_AccumulatePrefab;

    void Start()
    {
        m_CloseBtn.AddClickDelegate(CloseDelegate);
    }

    void CloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("DayRewardNew_Dlg");
    }

    public void Init()
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestDayReward());
    }

    public void Init(SDayReward rewardSerial, int collectdays, vectorInt itemVec)
    {
        foreach (DayRewardContinuousData data in DataManager.Instance.DayRewardLXData.Values)
            NGUITools.AddChild(m_ContinuousGrid.gameObject, m_ContinuousPrefab.gameObject).GetComponent<DayRewardContinuousItem>().Set(rewardSerial.dayID, data);
        foreach (DayRewardAccumulateData data in DataManager.Instance.DayRewardLJData.Values)
            NGUITools.AddChild(m_AccumulateGrid.gameObject, m_AccumulatePrefab.gameObject).GetComponent<DayRewradItem>().Set(collectdays, data);
        m_ContinuousGrid.Reposition();
        m_AccumulateGrid.Reposition();
        if (itemVec.Count > 0)
        {
            PanelManagerCtrl.ShowDialog("TurnCard_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_TurnCard>("TurnCard_Dlg").Set(itemVec);
        }
    }
}
