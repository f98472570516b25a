/*
 * Set stores the report, and both buttons later send its id. Each button shows the wait after
 * sending.
 */
using System;
using UnityEngine;

// A battle report of the battle history (Panel_BattleHistory): who fought whom, the result and when; its buttons fetch the replay,
// and revenge a defeat suffered in defence.
public class BattleInfoItem : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_AttackName;
    [SerializeField]
    NGUILabel m_DefName;
    [SerializeField]
    NGUILabel m_ResultText;
    [SerializeField]
    NGUILabel m_TimeText;
    [SerializeField]
    XUIButton m_ReplayBtn;
    [SerializeField]
    XUIButton m_RevengeBtn;

    SBattlefieldReport m_Report;

    void Awake()
    {
        m_ReplayBtn.AddClickDelegate(ReplayDelegate);
        m_RevengeBtn.AddClickDelegate(RevengeDelegate);
    }

    public void Set(SBattlefieldReport report)
    {
        m_Report = report;
        m_AttackName.text = report.attackNickname;
        m_DefName.text = report.defNickname;
        m_ResultText.text = StringLoc.Loc(report.win ? "tWin" : "tLose");
        // fighttime is Unix seconds; it is read as UTC and shown in local time.
        m_TimeText.text = new DateTime(1970, 1, 1).AddSeconds(report.fighttime).ToLocalTime().ToString("yyyy/MM/dd HH:mm");
        // The revenge button shows only when the player's server account is the defender and the
        // report's win flag is set.
        bool lostDefence = report.defAccount == PlayerInfomation.Instance.UserNameServer && report.win;
        NGUITools.SetActive(m_RevengeBtn.gameObject, lostDefence);
    }

    void ReplayDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestBattlefieldReplyInfo(m_Report.id));
        PanelManagerCtrl.ShowWait();
    }

    void RevengeDelegate(GameObject obj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RevengePvPOpponent(m_Report.id));
        PanelManagerCtrl.ShowWait();
    }
}
