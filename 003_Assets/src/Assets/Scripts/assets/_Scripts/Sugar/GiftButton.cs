/*
 * Drives the lobby gift button, whose label and glow show either that a daily hope bonus can be
 * collected now or the countdown to the next online-time reward. Update first checks getHopeNum
 * against HopeBonusItem's two hour windows. If neither applies, it walks
 * OnlineRewardInfo.rewardinfo to find the next reward's target time relative to
 * Panel_Gift.GiftTime. Clicking opens Gift_Dlg when reward data exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftButton : MonoBehaviour
{
	[SerializeField]
	private NGUILabel m_Label;

	[SerializeField]
	private GameObject m_GiftVfx;

	[SerializeField]
	private NGUITexture m_GiftTexture;

	private void Start()
	{
		ResourceManager.LoadTexture(m_GiftTexture, "LobbyButton03");
		MenuObject.Instance.onUpdateDayOnlineReward += OnUpdateDayOnlineReward;
		// Asks the server for day reward data only after the tutorial is closed and TutorialState
		// is at least 30.
		if (TutorialManager.Instance.StateFlag == TutorialManager.ClientTutorialState.eClient_CloseAll && PlayerInfomation.Instance.TutorialState >= 30)
		{
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetDayReward());
		}
	}

	private void OnDestroy()
	{
		MenuObject.Instance.onUpdateDayOnlineReward -= OnUpdateDayOnlineReward;
	}

	private void Update()
	{
		bool flag = false;
		DateTime systemTime = SyncTime.GetSystemTime();
		// getHopeNum 0 means neither window's bonus is taken, so either window qualifies; 1 means
		// the first is taken, so only the second does.
		if (PlayerInfomation.Instance.getHopeNum == 0)
		{
			if (systemTime.Hour >= HopeBonusItem.StartTime01 && systemTime.Hour < HopeBonusItem.EndTime01)
			{
				flag = true;
			}
			if (systemTime.Hour >= HopeBonusItem.StartTime02 && systemTime.Hour < HopeBonusItem.EndTime02)
			{
				flag = true;
			}
		}
		else if (PlayerInfomation.Instance.getHopeNum == 1 && systemTime.Hour >= HopeBonusItem.StartTime02 && systemTime.Hour < HopeBonusItem.EndTime02)
		{
			flag = true;
		}
		if (flag)
		{
			m_Label.text = StringLoc.Loc("tCollectNow");
			NGUITools.SetActive(m_GiftVfx, true);
			// Returns before the online-reward part, so the label's visibility is left as it was.
			return;
		}
		if (PlayerInfomation.Instance.OnlineRewardInfo != null)
		{
			// Seconds from GiftTime to the next reward; stays 0 when every entry is claimed.
			long num = 0L;
			NGUITools.SetActive(m_Label.gameObject, true);
			int num2 = 0;
			Dictionary<int, SOnlineOneRewardInfo>.Enumerator enumerator = PlayerInfomation.Instance.OnlineRewardInfo.rewardinfo.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, SOnlineOneRewardInfo> current = enumerator.Current;
					SOnlineOneRewardInfo value = current.Value;
					OnLineRewardData onLineRewardData = DataManager.Instance.OnLineRewardData[value.ID];
					// Reward threshold in seconds plus one, e.g. Minute 10 gives 601; with
					// totaltime 300 the target is GiftTime plus 301 seconds.
					long num3 = onLineRewardData.Minute * 60 + 1;
					// The first entry, in enumeration order, that is ready but unclaimed or not
					// yet finished sets the target; claimed entries before it are counted in num2.
					if (value.finishflag && !value.getflag)
					{
						num = num3 - PlayerInfomation.Instance.OnlineRewardInfo.totaltime;
						break;
					}
					if (!value.finishflag)
					{
						num = num3 - PlayerInfomation.Instance.OnlineRewardInfo.totaltime;
						break;
					}
					if (value.finishflag && value.getflag)
					{
						num2++;
					}
				}
			}
			finally
			{
				((IDisposable)enumerator).Dispose();
			}
			TweenPosition component = base.gameObject.GetComponent<TweenPosition>();
			TimeSpan timeSpan = CoolDown(Panel_Gift.GiftTime.AddSeconds(num));
			if (timeSpan.TotalSeconds > 0.0)
			{
				// Hours use the total, so 26 hours shows 26 rather than wrapping.
				m_Label.text = $"{(int)timeSpan.TotalHours:00}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}";
				NGUITools.SetActive(m_GiftVfx, false);
			}
			else
			{
				m_Label.text = StringLoc.Loc("tCollectNow");
				// The glow stays off when every reward is already claimed.
				if (num2 == PlayerInfomation.Instance.OnlineRewardInfo.rewardinfo.Count)
				{
					NGUITools.SetActive(m_GiftVfx, false);
				}
				else
				{
					NGUITools.SetActive(m_GiftVfx, true);
				}
			}
			// With all rewards claimed the label is hidden altogether.
			if (num2 == PlayerInfomation.Instance.OnlineRewardInfo.rewardinfo.Count)
			{
				NGUITools.SetActive(m_Label.gameObject, false);
			}
		}
		else
		{
			NGUITools.SetActive(m_Label.gameObject, false);
		}
	}

	private void OnUpdateDayOnlineReward()
	{
	}

	private void OnClick()
	{
		if (PlayerInfomation.Instance.OnlineRewardInfo != null && PlayerInfomation.Instance.OnlineRewardInfo.rewardinfo.Count > 0)
		{
			PanelManagerCtrl.ShowDialog("Gift_Dlg");
		}
		else
		{
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tPleaseWait"), null);
		}
	}

	public TimeSpan CoolDown(DateTime NextDateTime)
	{
		// Negative once NextDateTime has passed, which Update treats as collectable.
		return NextDateTime.Subtract(DateTime.UtcNow);
	}
}
