/*
 * Runs the two daily hope-bonus windows, each granting HopeNum of item RewardID. CalGetHope turns
 * PlayerInfomation.getHopeNum into the two static claimed flags. Every frame, Update puts each
 * button in one of three states, claimed, open or waiting, each with a countdown label. Both
 * buttons send the same claim request, and the acknowledgement arriving through MenuObject reruns
 * CalGetHope. UpdateOldTime resets the claim count when the day changes.
 */
using System;
using UnityEngine;

public class HopeBonusItem : MonoBehaviour
{
	[SerializeField]
	private NGUILabel m_GetHopeLabelTime01;

	[SerializeField]
	private NGUILabel m_GetHopeLabelTime02;

	[SerializeField]
	private NGUILabel m_TipsTime01;

	[SerializeField]
	private NGUILabel m_TipsTime02;

	[SerializeField]
	private BagItem m_bagitem01;

	[SerializeField]
	private BagItem m_bagitem02;

	[SerializeField]
	private XUIButton m_GetHopeBtn01;

	[SerializeField]
	private XUIButton m_GetHopeBtn02;

	[SerializeField]
	private NGUILabel m_BtnLabel01;

	[SerializeField]
	private NGUILabel m_BtnLabel02;

	/// <summary>
	/// Public statics; GiftButton reads the same window hours to light the gift button.
	/// </summary>
	public static int HopeNum = 30;

	public static int RewardID = 30002;

	/// <summary>
	/// Window bounds are whole hours, with the start hour inside and the end hour outside, so the
	/// first window covers 00:00 to 01:59.
	/// </summary>
	public static int StartTime01 = 0;

	public static int EndTime01 = 2;

	public static int StartTime02 = 12;

	public static int EndTime02 = 14;

	/// <summary>
	/// Static, so every instance shares the claimed state.
	/// </summary>
	private static bool GetHopeOver01 = false;

	private static bool GetHopeOver02 = false;

	/// <summary>
	/// System time seen on the previous frame; 0 until the first Update.
	/// </summary>
	private long oldTime;

	/// <summary>
	/// True while the button is shown enabled; it starts true so the HideBtn calls in Init take
	/// effect.
	/// </summary>
	private bool m_HopeBtnState01 = true;

	private bool m_HopeBtnState02 = true;

	private void Start()
	{
		Init();
		MenuObject.Instance.onGetSendHopeEveryDayAck += onGetSendHopeEveryDayAck;
	}

	private void OnDestroy()
	{
		MenuObject.Instance.onGetSendHopeEveryDayAck -= onGetSendHopeEveryDayAck;
	}

	private void Update()
	{
		DateTime systemTime = SyncTime.GetSystemTime();
		if (GetHopeOver01)
		{
			HideBtn01(true);
			// Claimed: counts down to the window's next start.
			TimeSpan hopeNextLeftTime = SyncTime.GetHopeNextLeftTime(StartTime01);
			m_GetHopeLabelTime01.text = $"{((int)hopeNextLeftTime.TotalHours).ToString()}:{hopeNextLeftTime.Minutes:00}:{hopeNextLeftTime.Seconds:00}";
		}
		else if (systemTime.Hour >= StartTime01 && systemTime.Hour < EndTime01)
		{
			ShowBtn01();
			// Open: counts down to the window's end hour.
			TimeSpan nowDayLeftTime = SyncTime.GetNowDayLeftTime(EndTime01);
			m_GetHopeLabelTime01.text = $"{((int)nowDayLeftTime.TotalHours).ToString()}:{nowDayLeftTime.Minutes:00}:{nowDayLeftTime.Seconds:00}";
		}
		else
		{
			HideBtn01(false);
			// Before the window it counts to today's start; after it, to the next start.
			if (systemTime.Hour < StartTime01)
			{
				TimeSpan nowDayLeftTime2 = SyncTime.GetNowDayLeftTime(StartTime01);
				m_GetHopeLabelTime01.text = $"{((int)nowDayLeftTime2.TotalHours).ToString()}:{nowDayLeftTime2.Minutes:00}:{nowDayLeftTime2.Seconds:00}";
			}
			else if (systemTime.Hour >= EndTime01)
			{
				TimeSpan hopeNextLeftTime2 = SyncTime.GetHopeNextLeftTime(StartTime01);
				m_GetHopeLabelTime01.text = $"{((int)hopeNextLeftTime2.TotalHours).ToString()}:{hopeNextLeftTime2.Minutes:00}:{hopeNextLeftTime2.Seconds:00}";
			}
		}
		if (GetHopeOver02)
		{
			HideBtn02(true);
			TimeSpan hopeNextLeftTime3 = SyncTime.GetHopeNextLeftTime(StartTime02);
			m_GetHopeLabelTime02.text = $"{((int)hopeNextLeftTime3.TotalHours).ToString()}:{hopeNextLeftTime3.Minutes:00}:{hopeNextLeftTime3.Seconds:00}";
		}
		else if (systemTime.Hour >= StartTime02 && systemTime.Hour < EndTime02)
		{
			ShowBtn02();
			TimeSpan nowDayLeftTime3 = SyncTime.GetNowDayLeftTime(EndTime02);
			m_GetHopeLabelTime02.text = $"{((int)nowDayLeftTime3.TotalHours).ToString()}:{nowDayLeftTime3.Minutes:00}:{nowDayLeftTime3.Seconds:00}";
		}
		else
		{
			HideBtn02(false);
			if (systemTime.Hour < StartTime02)
			{
				TimeSpan nowDayLeftTime4 = SyncTime.GetNowDayLeftTime(StartTime02);
				m_GetHopeLabelTime02.text = $"{((int)nowDayLeftTime4.TotalHours).ToString()}:{nowDayLeftTime4.Minutes:00}:{nowDayLeftTime4.Seconds:00}";
			}
			else if (systemTime.Hour >= EndTime02)
			{
				TimeSpan hopeNextLeftTime4 = SyncTime.GetHopeNextLeftTime(StartTime02);
				m_GetHopeLabelTime02.text = $"{((int)hopeNextLeftTime4.TotalHours).ToString()}:{hopeNextLeftTime4.Minutes:00}:{hopeNextLeftTime4.Seconds:00}";
			}
		}
		// Runs after the button states, so a day change shows from the next frame.
		UpdateOldTime();
	}

	private void Init()
	{
		CalGetHope();
		m_GetHopeBtn01.AddClickDelegate(GetHopeDelegate);
		m_GetHopeBtn02.AddClickDelegate(GetHopeDelegate);
		m_bagitem01.Set(RewardID, HopeNum);
		m_bagitem02.Set(RewardID, HopeNum);
		HideBtn01(false);
		HideBtn02(false);
		m_TipsTime01.text = string.Format(StringLoc.Loc("tHopeTime01"), StartTime01.ToString(), EndTime01.ToString());
		m_TipsTime02.text = string.Format(StringLoc.Loc("tHopeTime02"), StartTime02.ToString(), EndTime02.ToString());
	}

	private void UpdateGetHopeTime()
	{
	}

	private void GetHopeDelegate(GameObject tObj)
	{
		// Both buttons send the same request with no window argument.
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetSendHopeEveryDay());
	}

	private void ShowBtn01()
	{
		// Acts only on a change of state, so per-frame calls do not rewrite the label or button.
		if (!m_HopeBtnState01)
		{
			m_HopeBtnState01 = true;
			m_BtnLabel01.text = StringLoc.Loc("tGetHopeBonus");
			m_GetHopeBtn01.isEnabled = true;
		}
	}

	private void HideBtn01(bool flag)
	{
		// Only the first call after the button was shown changes it; the claimed or waiting text
		// set then stays until ShowBtn01 runs again.
		if (m_HopeBtnState01)
		{
			if (flag)
			{
				m_BtnLabel01.text = StringLoc.Loc("tGetHopeOver");
			}
			else
			{
				m_BtnLabel01.text = StringLoc.Loc("tGetHopeWting");
			}
			m_HopeBtnState01 = false;
			m_GetHopeBtn01.isEnabled = false;
		}
	}

	private void ShowBtn02()
	{
		if (!m_HopeBtnState02)
		{
			m_HopeBtnState02 = true;
			m_BtnLabel02.text = StringLoc.Loc("tGetHopeBonus");
			m_GetHopeBtn02.isEnabled = true;
		}
	}

	private void HideBtn02(bool flag)
	{
		if (m_HopeBtnState02)
		{
			if (flag)
			{
				m_BtnLabel02.text = StringLoc.Loc("tGetHopeOver");
			}
			else
			{
				m_BtnLabel02.text = StringLoc.Loc("tGetHopeWting");
			}
			m_HopeBtnState02 = false;
			m_GetHopeBtn02.isEnabled = false;
		}
	}

	private void onGetSendHopeEveryDayAck()
	{
		DateTime systemTime = SyncTime.GetSystemTime();
		CalGetHope();
	}

	private void CalGetHope()
	{
		Debug.LogError("PlayerInfomation.Instance.getHopeNum:" + PlayerInfomation.Instance.getHopeNum);
		// 0 means nothing claimed, 1 the first window only, 3 the second only, 2 both; any other
		// value counts as nothing claimed.
		if (PlayerInfomation.Instance.getHopeNum == 0)
		{
			GetHopeOver01 = false;
			GetHopeOver02 = false;
		}
		else if (PlayerInfomation.Instance.getHopeNum == 1)
		{
			GetHopeOver01 = true;
			GetHopeOver02 = false;
		}
		else if (PlayerInfomation.Instance.getHopeNum == 3)
		{
			GetHopeOver01 = false;
			GetHopeOver02 = true;
		}
		else if (PlayerInfomation.Instance.getHopeNum == 2)
		{
			GetHopeOver01 = true;
			GetHopeOver02 = true;
		}
		else
		{
			GetHopeOver01 = false;
			GetHopeOver02 = false;
		}
	}

	public void UpdateOldTime()
	{
		// Skipped on the first frame; when the stored time falls on another day, the claim count
		// is reset to 0 locally and the flags recomputed.
		if (oldTime != 0L && !SyncTime.IsSameDay(oldTime))
		{
			PlayerInfomation.Instance.getHopeNum = 0;
			CalGetHope();
		}
		oldTime = SyncTime.GetSystemTimeLong();
	}
}
