/*
 * Runs a dialog where the local player acts on one clan member: fire, promote, demote, hand over
 * leadership or send a friend request. Set stores the member and disables buttons by comparing the
 * player's job value with the member's, where a larger value means a higher rank. Each action
 * shows a confirmation, sends a game-protocol request and shows a wait indicator. Member events
 * from MenuObject are subscribed in Start and removed in OnDestroy; they hide the wait and destroy
 * the dialog, so it closes once the server reports the change. Quitting the clan also closes it.
 */
using UnityEngine;

public class Panel_ClanMemberManage : MonoBehaviour 
{
    [SerializeField] private XUIButton m_FireBtn;

    [SerializeField] private XUIButton m_UpgradeBtn;

    [SerializeField] private XUIButton m_DowngradeBtn;

    [SerializeField] private XUIButton m_HandoverBtn;

    [SerializeField] private XUIButton m_CancelBtn;

    [SerializeField] private XUIButton m_AddFriendBtn; 

    /// <summary>
    /// Assigned only by Set, and every action handler reads MemberId or MemberName from it, so Set
    /// must run before any button is clicked.
    /// </summary>
    private GuildMemberInfo m_Info;

	// Use this for initialization
	void Start () {
        m_FireBtn.AddClickDelegate(FireDelegate);

        m_UpgradeBtn.AddClickDelegate(UpgradeDelegate);

        m_DowngradeBtn.AddClickDelegate(DowngradeDelegate);

        m_HandoverBtn.AddClickDelegate(HandoverDelegate);

        m_AddFriendBtn.AddClickDelegate(AddFriendDelegate);

        m_CancelBtn.AddClickDelegate(CancelDelegate);

        // One handler serves new, updated and removed members, so any member change closes the
        // dialog.
        MenuObject.Instance.onClanNewMember += On_MemberUpdate;
        MenuObject.Instance.onClanUpdateMember += On_MemberUpdate;
        MenuObject.Instance.onClanRemoveMember += On_MemberUpdate;
        MenuObject.Instance.onApplyFriendResult += new MenuObject.on_ApplyFriendResult(onApplyFriendResult);
        MenuObject.Instance.onClanQuit += new MenuObject.voidDelegate(On_ClanQuit);
	}

    void OnDestroy()
    {
        MenuObject.Instance.onClanNewMember -= On_MemberUpdate;
        MenuObject.Instance.onClanUpdateMember -= On_MemberUpdate;
        MenuObject.Instance.onClanRemoveMember -= On_MemberUpdate;
        // Delegate removal matches on target and method, so this new instance removes the one
        // added in Start.
        MenuObject.Instance.onApplyFriendResult -= new MenuObject.on_ApplyFriendResult(onApplyFriendResult);
        MenuObject.Instance.onClanQuit -= new MenuObject.voidDelegate(On_ClanQuit);
    }

    public void Set(GuildMemberInfo info)
    {
        m_Info = info;

        // Firing needs at least VicePresident and a job strictly above the member's, so two
        // players with equal jobs can't fire each other. Set only disables these buttons and never
        // re-enables them.
        if (PlayerInfomation.Instance.Clan.MyJob < (int)EGuildJobType.VicePresident || PlayerInfomation.Instance.Clan.MyJob <= info.MemberJob.Get())
            m_FireBtn.isEnabled = false;

        if (PlayerInfomation.Instance.Clan.MyJob != (int)EGuildJobType.Leader)
        {
            m_UpgradeBtn.isEnabled = false;

            m_DowngradeBtn.isEnabled = false;
        }
        else
        {
            // A member exactly one step below the leader can't be promoted, because
            // onUpgradeConfirm adds one and the result would equal the leader's job.
            if (PlayerInfomation.Instance.Clan.MyJob - info.MemberJob.Get() < 2)
                m_UpgradeBtn.isEnabled = false;

            // A plain Member can't be demoted, since onDowngradeConfirm subtracts one from the job
            // value.
            if (info.MemberJob.Get() == (int)EGuildJobType.Member)
                m_DowngradeBtn.isEnabled = false;
        }

        if (PlayerInfomation.Instance.Clan.MyJob != (int)EGuildJobType.Leader)
            m_HandoverBtn.isEnabled = false;

        // Unlike the other buttons, this one is set both ways, based on whether the name is
        // already a key in the friend list.
        if (PlayerInfomation.Instance.FriendDict.ContainsKey(m_Info.MemberName))
            m_AddFriendBtn.isEnabled = false;
        else
            m_AddFriendBtn.isEnabled = true;
    }

    void On_ClanQuit()
    {
        PanelManagerCtrl.DestroyDialog("ClanMemberManage_Dlg");
    }

    void CancelDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("ClanMemberManage_Dlg");
    }

    void FireDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cClanFire"), onFireConfirm);
    }

    void onFireConfirm(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            // The dialog stays open here and is closed by On_MemberUpdate when the server reports
            // the removal.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildFireMemberRequest(m_Info.MemberId));

            PanelManagerCtrl.ShowWait();
        }
    }

    void UpgradeDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cClanUpgrade"), onUpgradeConfirm);
    }

    void onUpgradeConfirm(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            // The new job is computed from m_Info when the player confirms, so it is one step
            // above the member's job as of the last Set call.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildSetMemberJob(m_Info.MemberId, new EGuildJobType(m_Info.MemberJob.Get() + 1)));

            PanelManagerCtrl.ShowWait();
        }
    }

    void DowngradeDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cClanDowngrade"), onDowngradeConfirm);
    }

    void onDowngradeConfirm(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildSetMemberJob(m_Info.MemberId, new EGuildJobType(m_Info.MemberJob.Get() - 1)));

            PanelManagerCtrl.ShowWait();
        }
    }

    void HandoverDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cClanHandover"), onHandoverConfirm);
    }

    void onHandoverConfirm(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildLeaderTransfe(m_Info.MemberId));

            PanelManagerCtrl.ShowWait();

            // Handover closes the dialog at once instead of waiting for a member event.
            PanelManagerCtrl.DestroyDialog("ClanMemberManage_Dlg");
        }
    }

    void AddFriendDelegate(GameObject tObj)
    {
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ApplyFriend(m_Info.MemberName));
        PanelManagerCtrl.ShowWait();
    }

    void onApplyFriendResult(EServerErrorType result)
    {
        // A full friend list gets a popup whose OK leads to the friend tab of the mall panel. Any
        // other result, success included, only shows its localized text.
        if (result.Get() == (int)EServerErrorType.eFriendError_FullFriend)
            PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(result), onApplyFriendResultFail);
        else
            PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(result), (PopUpEndEvent)null);
    }

    void onApplyFriendResultFail(PopupEndResult result)
    {
        if (result == PopupEndResult.OK)
        {
            // The panel is brought in before its component is fetched, and then its tab and the
            // top menu tab are switched to the friends view.
            PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);

            PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab((int)Panel_Mall.EMallTab.MyFriends);

            Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Social);
        }
    }

    void On_MemberUpdate(GuildMemberInfo info)
    {
        // Clears the wait shown by the confirmed action before closing the dialog.
        PanelManagerCtrl.HideWait();

        PanelManagerCtrl.DestroyDialog("ClanMemberManage_Dlg");
    }
}
