/*
 * Shows a player found by search with an optional guild label. The add button sends a friend
 * application by the player's name, not ID, then shows the wait indicator.
 */
using UnityEngine;

public class FriendSearchItem : PlayerInfoItem
{
	[SerializeField]
	private XUIButton m_AddBtn;

	[SerializeField]
	private NGUILabel m_GuildName;

	private void Start()
	{
		m_AddBtn.AddClickDelegate(AddDelegate);
	}

	public override void Set(PlayerInfo info)
	{
		base.Set(info);
		if (!(m_GuildName == null))
		{
			// An empty clan shows tNoGuild in grey instead of the guild name.
			if (info.Clan.Length > 0)
			{
				m_GuildName.text = string.Format(StringLoc.Loc("tGuildN"), info.Clan);
				return;
			}
			m_GuildName.text = string.Format(StringLoc.Loc("tNoGuild"));
			m_GuildName.color = Color.grey;
		}
	}

	private void AddDelegate(GameObject obj)
	{
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ApplyFriend(base.Info.Name));
		PanelManagerCtrl.ShowWait();
	}
}
