/*
 * Extends the shared player row for a friend with last login time, guild name, and mail, gift and
 * delete buttons. The button handlers act on the Info filled in by base.Set.
 */
using System;
using UnityEngine;

public class FriendItem : PlayerInfoItem
{
    [SerializeField]
    NGUILabel m_LastLoginText;

    [SerializeField]
    XUIButton m_MailBtn;

    [SerializeField]
    XUIButton m_GiftBtn;

    [SerializeField]
    XUIButton m_DeleteBtn;

    [SerializeField]
    NGUILabel m_ClanLabel;

    void Start()
    {
        m_MailBtn.AddClickDelegate(MailBtnDelegate);
        m_GiftBtn.AddClickDelegate(GiftBtnDelegate);
        m_DeleteBtn.AddClickDelegate(DeleteBtnDelegate);
    }

    public override void Set(PlayerInfo info)
    {
        base.Set(info);
        if (m_LastLoginText != null)
        {
            // LastLogin is treated as seconds added to the Unix epoch and formatted with a
            // localized pattern.
            m_LastLoginText.text = string.Format(StringLoc.Loc("fLastLogin"), new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified).AddSeconds(info.LastLogin).ToString(StringLoc.Loc("fLastLoginTime")));
        }
        if (m_ClanLabel == null)
        {
            return;
        }
        // An empty clan string shows the no-guild text in grey.
        if (info.Clan.Length > 0)
        {
            m_ClanLabel.text = string.Format(StringLoc.Loc("tGuildN"), info.Clan);
        }
        else
        {
            m_ClanLabel.text = string.Format(StringLoc.Loc("tNoGuild"));
            m_ClanLabel.color = Color.grey;
        }
    }
    void MailBtnDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("MailSend_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_MailSend>("MailSend_Dlg").SetName(Info.Name);
    }

    void GiftBtnDelegate(GameObject obj)
    {
        // Sends the energy gift request for this friend at once, with no confirmation.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GiveEnergy(Info.ID,10));
    }

    void DeleteBtnDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cDeleteFriend"), OnDeletePopupEnd);
    }

    void OnDeletePopupEnd(PopupEndResult res)
    {
        // Only a confirmed delete sends the request and raises the wait indicator.
        if (res == PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.DeleteFriend(Info.ID));
            PanelManagerCtrl.ShowWait();
        }
    }
}
