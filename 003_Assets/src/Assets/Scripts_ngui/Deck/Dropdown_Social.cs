/*
 * Social menu button that opens the dropdown with friend, mail, redeem and friend-code entries and
 * keeps a new-items badge up to date. MenuObject events recount pending friend applicants and
 * unread mails into fields that OnClick also reads, so each entry shows its own count and
 * UpdateStatus shows their sum on the button.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dropdown_Social : DropdownButton {
	
	[SerializeField] GameObject m_NewGroup;
	
	int m_FriendNum = 0;
	int m_MailNum = 0;
	int m_ClanNum = 0;
	
	void Start()
	{
        MenuObject.Instance.onUpdateFriend += On_UpdateFriend;
        MenuObject.Instance.onMailUpdate += On_UpdateMail;
        // Each handler is removed in OnDestroy, so these pairs must be kept in step.
        MenuObject.Instance.onDeleteMail += on_DeleteMail;
	}

    void OnDestroy()
    {
        MenuObject.Instance.onUpdateFriend -= On_UpdateFriend;
        MenuObject.Instance.onMailUpdate -= On_UpdateMail;
        MenuObject.Instance.onDeleteMail -= on_DeleteMail;
    }

    public override void OnClick ()
	{
		base.OnClick ();
		
		PanelManagerCtrl.ShowDialog("DropDown_Dlg");
		Panel_DropDown dp = PanelManagerCtrl.GetDialogComponent<Panel_DropDown>("DropDown_Dlg");
		
		dp.Show(this, transform.position);
		dp.AddItem(StringLoc.Loc("bFriend"), ClickFriendDelegate, m_FriendNum);
		dp.AddItem(StringLoc.Loc("bMail"), ClickMailDelegate, m_MailNum);
		dp.AddItem(StringLoc.Loc("bRedeem"), ClickRedeemDelegate, 0);
        dp.AddItem(StringLoc.Loc("bFriendCodeTitle"), ClickFriendCodeDelegate, 0);
	}
	
	void ClickFriendDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("FriendHome_Panel", SwitchType.Move);
	}
	
	void ClickMailDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("MailHome_Panel", SwitchType.Move);
		PanelManagerCtrl.GetPanelComponent<Panel_MailHome>("MailHome_Panel").FisrtInToPanelUpdateData();
	}
	
	void ClickRedeemDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("RedeemHome_Panel", SwitchType.Move);
	}
	
	void ClickFriendCodeDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("InviteHome_Panel", SwitchType.Move);
	}
	
	void ClickClanDelegate(GameObject obj)
	{
		if(PlayerInfomation.Instance.Clan == null)
		{
			PanelManagerCtrl.BringIn("ClanHomeEmpty_Panel",SwitchType.Move);
		}
		else
		{
			PanelManagerCtrl.BringIn("ClanHome_Panel",SwitchType.Move);
		}
	}
	
	void On_UpdateFriend()
	{
        m_FriendNum = PlayerInfomation.Instance.FriendApplicantDict.Count;
		UpdateStatus();
	}
	
	/// <summary>
	/// The deleted mail's id is not needed, because the unread count is rebuilt from the whole mail
	/// list.
	/// </summary>
	void on_DeleteMail(long mailID)
	{
		On_UpdateMail();
	}
	
    void On_UpdateMail()
    {
        m_MailNum = 0;
        // Counts only mails whose state is EMS_UnRead; for example, three mails with two unread
        // give 2.
        foreach (KeyValuePair<long, SMailInfo> mc in PlayerInfomation.Instance.Mails)
        {
            if (mc.Value.state.Get() == (byte)EMailState.EMS_UnRead)
                m_MailNum++;
        }
        
        UpdateStatus();
    }
    
    void On_UpdateClan()
	{
		if(PlayerInfomation.Instance.Clan == null)
		{
			m_ClanNum = 0;
		}
		else if(PlayerInfomation.Instance.Clan.MyJob >= (int)(EGuildJobType.VicePresident))
		{
			m_ClanNum = PlayerInfomation.Instance.Clan.ApplicantList.Count;
		}
		else
		{
			m_ClanNum = 0;
		}
		
		UpdateStatus();
	}														 
	
	void UpdateStatus()
	{
		// Only the friend and mail counts feed the badge; for example, 2 applicants and 1 unread
		// mail show 3, and a total of 0 hides the group.
		if(m_FriendNum + m_MailNum > 0)
		{
			m_NewGroup.SetActive(true);
			// The first label found under m_NewGroup receives the number, so the group needs at
			// least one NGUILabel.
			NGUILabel[] texts = m_NewGroup.GetComponentsInChildren<NGUILabel>();
			texts[0].text = (m_FriendNum + m_MailNum).ToString();
		}
		else
		{
			m_NewGroup.SetActive(false);
		}
	}
}
