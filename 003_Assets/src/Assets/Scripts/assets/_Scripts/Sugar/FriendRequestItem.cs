/*
 * Shows a pending friend request with last-login time and guild. Its accept and refuse buttons
 * each send a request for Info.ID and then show the wait indicator.
 */
using System;
using UnityEngine;

public class FriendRequestItem : PlayerInfoItem
{
	[SerializeField]
	private XUIButton m_AcceptBtn;

	[SerializeField]
	private XUIButton m_RejectBtn;

	[SerializeField]
	private NGUILabel m_LastLoginText;

	[SerializeField]
	private NGUILabel m_GuildName;

	private void Start()
	{
		m_AcceptBtn.AddClickDelegate(AcceptDelegate);
		m_RejectBtn.AddClickDelegate(RejectDelegate);
	}

	public override void Set(PlayerInfo info)
	{
		base.Set(info);
		// Both labels are optional; a null label is skipped.
		if (m_LastLoginText != null)
		{
			// LastLogin is read as seconds after the 1970 epoch built here, so 86400 gives one day
			// later, formatted with the localized fLastLoginTime pattern.
			m_LastLoginText.text = string.Format(StringLoc.Loc("fLastLogin"), new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified).AddSeconds(info.LastLogin).ToString(StringLoc.Loc("fLastLoginTime")));
		}
		if (!(m_GuildName == null))
		{
			// A non-empty clan name fills tGuildN and returns; otherwise tNoGuild is shown in
			// grey.
			if (info.Clan.Length > 0)
			{
				m_GuildName.text = string.Format(StringLoc.Loc("tGuildN"), info.Clan);
				return;
			}
			m_GuildName.text = string.Format(StringLoc.Loc("tNoGuild"));
			m_GuildName.color = Color.grey;
		}
	}

	private void AcceptDelegate(GameObject obj)
	{
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.AcceptFriend(base.Info.ID));
		PanelManagerCtrl.ShowWait();
	}

	private void RejectDelegate(GameObject obj)
	{
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RefuseFriend(base.Info.ID));
		PanelManagerCtrl.ShowWait();
	}
}
