/*
 * Shows a friend entry that can be ticked for selection and holds selection back while the
 * friend's cooldown runs. Update recomputes the remaining time every frame from Info.Cooldown plus
 * GameEnum.PlayerCooldown, shows it, and sets m_inCD, which CanSelect reads. While the friend is
 * cooling down, CanSelect opens a confirm popup whose OK sends a skip-cooldown request for
 * Info.ID.
 */
using System;
using UnityEngine;

public class FriendItem_Select : PlayerInfoItem
{
	[SerializeField]
	private NGUICheckbox m_Check;

	[SerializeField]
	private NGUILabel m_Cooldown;

	[SerializeField]
	private GameObject m_CooldownGroup;

	public bool isSelected;

	private bool m_inCD;

	private void Update()
	{
		TimeSpan leftTime = SyncTime.GetLeftTime(base.Info.Cooldown + GameEnum.PlayerCooldown);
		// Zero or negative remaining time means the cooldown is over.
		if (leftTime.TotalSeconds <= 0.0)
		{
			m_CooldownGroup.SetActive(false);
			m_inCD = false;
		}
		else
		{
			m_CooldownGroup.SetActive(true);
			// From one hour up only whole hours are shown, e.g. 1h 40m shows 1; below an hour
			// minutes and seconds are shown.
			if (leftTime.TotalHours >= 1.0)
			{
				m_Cooldown.text = string.Format(StringLoc.Loc("fPlayerCooldown"), leftTime.Hours);
			}
			else
			{
				m_Cooldown.text = string.Format(StringLoc.Loc("fPlayerCooldownM"), leftTime.Minutes, leftTime.Seconds);
			}
			m_inCD = true;
		}
	}

	public override void Set(PlayerInfo info)
	{
		base.Set(info);
		// Refreshes the cooldown state at once so CanSelect is correct before the next frame.
		Update();
	}

	public virtual bool CanSelect()
	{
		if (m_inCD)
		{
			int num = (int)(SyncTime.GetLeftTime(base.Info.Cooldown + GameEnum.PlayerCooldown)).TotalMinutes;
			int value = 0;
			if (PlayerInfomation.Instance.VIPLevel > 0)
			{
				value = num;
			}
			if (value >= 0)
			{
				// The price comes from CooldownCostData for the remaining whole hours, so 50
				// minutes left asks for the zero-hour cost.
				PanelManagerCtrl.ShowConfirm(string.Format(StringLoc.Loc("cSkipFriendCD"), DataManager.Instance.CooldownCostData.GetCost(CooldownType.Friend, (int)SyncTime.GetLeftTime(base.Info.Cooldown + GameEnum.PlayerCooldown).TotalHours)), On_PopupEnd);
			}
			else
			{
				PanelManagerCtrl.ShowConfirm(string.Format(StringLoc.Loc("cSkipFriendCD"), 0), On_PopupEnd);
			}
		}
		// Returns false whenever the popup was shown, so the caller does not select the entry.
		return !m_inCD;
	}

	public void Select(bool val)
	{
		m_Check.isChecked = val;
		isSelected = val;
	}

	private void On_PopupEnd(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SkipFriendCardCooldown(base.Info.ID));
		}
	}
}
