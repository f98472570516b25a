/*
 * Shows one online-time reward in the gift dialog: its item, a countdown to unlock, and a collect
 * button. Set stores the entry, works out the unlock time from Panel_Gift.GiftTime and the
 * player's total online time, and fills the bag icon. Update counts down and, at zero, marks the
 * entry finished and calls UpdateState. UpdateState enables the button, swaps the label, replaces
 * the button once claimed, and rebuilds the effect after a short delay. Set must run before Update
 * does anything or a click is handled.
 */
using System;
using System.Collections;
using UnityEngine;

public class GiftItem : MonoBehaviour
{
	[SerializeField]
	private GameObject m_OverReward;

	[SerializeField]
	private Transform m_Vfx;

	[SerializeField]
	private NGUILabel m_BtnLabel;

	[SerializeField]
	private NGUILabel m_Complete;

	[SerializeField]
	private BagItem m_Bagitem;

	[SerializeField]
	private NGUILabel m_RamainTime;

	[SerializeField]
	private XUIButton m_GetGiftBtn;

	private SOnlineOneRewardInfo m_OnlineOneRewardInfo;

	private long m_Onlinetime;

	private DateTime m_CurrGiftTime;

	private void Start()
	{
		m_GetGiftBtn.AddClickDelegate(GetGift);
	}

	private void OnDestroy()
	{
	}

	public SOnlineOneRewardInfo GetSOnlineOneRewardInfo()
	{
		return m_OnlineOneRewardInfo;
	}

	private void Update()
	{
		if (m_OnlineOneRewardInfo != null)
		{
			TimeSpan timeSpan = CoolDown();
			if (!m_OnlineOneRewardInfo.finishflag)
			{
				// Hours use the total, so long waits are not wrapped at 24.
				m_RamainTime.text = $"{(int)timeSpan.TotalHours:00}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}";
			}
			else
			{
				m_RamainTime.text = $"{"00"}:{"00"}:{"00"}";
			}
			if (!m_OnlineOneRewardInfo.finishflag && timeSpan.TotalSeconds <= 0.0)
			{
				// Marks the stored entry finished locally, so this branch runs only once per
				// entry.
				m_OnlineOneRewardInfo.finishflag = true;
				UpdateState(m_OnlineOneRewardInfo.finishflag);
			}
		}
	}

	public void Set(SOnlineOneRewardInfo OnLineRewardInfo)
	{
		m_OnlineOneRewardInfo = OnLineRewardInfo;
		OnLineRewardData onLineRewardData = DataManager.Instance.OnLineRewardData[OnLineRewardInfo.ID];
		// Threshold is Minute times 60 plus 1 seconds; Minute 5 with totaltime 100 unlocks at
		// GiftTime plus 201 seconds.
		long num = onLineRewardData.Minute * 60 + 1;
		m_CurrGiftTime = Panel_Gift.GiftTime.AddSeconds(num - PlayerInfomation.Instance.OnlineRewardInfo.totaltime);
		// Types 99999 to 100008 are shown with RewardType itself as the item ID; all others use
		// ItemID.
		if (onLineRewardData.RewardType > 99998 && onLineRewardData.RewardType < 100009)
		{
			m_Bagitem.Set(onLineRewardData.RewardType, onLineRewardData.Count);
		}
		else
		{
			m_Bagitem.Set(onLineRewardData.ItemID, onLineRewardData.Count);
		}
		UpdateState(OnLineRewardInfo.finishflag);
	}

	private void GetGift(GameObject tObject)
	{
		PanelManagerCtrl.ShowWait();
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetDayOnlineReward(m_OnlineOneRewardInfo.ID));
	}

	public void UpdateState(bool finishflag)
	{
		// The button is enabled only once the entry is finished.
		m_GetGiftBtn.isEnabled = finishflag;
		if (finishflag)
		{
			m_RamainTime.color = Color.green;
		}
		m_BtnLabel.text = ((!finishflag) ? StringLoc.Loc("tGiftWaiting") : StringLoc.Loc("tGetGift"));
		// Claimed entries swap the button for the complete label.
		if (IsGetGift())
		{
			NGUITools.SetActive(m_GetGiftBtn.gameObject, false);
			NGUITools.SetActive(m_Complete.gameObject, true);
		}
		CreateVfx();
	}

	private bool IsGetGift()
	{
		return m_OnlineOneRewardInfo.getflag;
	}

	private IEnumerator DelayCreateVfx()
	{
		yield return new WaitForSeconds(0.2f);
		Transform[] childs = m_Vfx.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes m_Vfx itself, so it is skipped while every old child
		// effect is destroyed.
		for (int i = childs.Length - 1; i >= 0; i--)
		{
			if (childs[i] != m_Vfx)
			{
				UnityEngine.Object.Destroy(childs[i].gameObject);
			}
		}
		// A new effect is added only for finished, unclaimed rewards, 70 units below the anchor.
		if (m_OnlineOneRewardInfo.finishflag && !m_OnlineOneRewardInfo.getflag)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(m_OverReward) as GameObject;
			gameObject.transform.parent = m_Vfx.transform;
			gameObject.transform.localPosition = new Vector3(0f, -70f, 0f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject.transform.localRotation = Quaternion.identity;
		}
	}

	private void CreateVfx()
	{
		StartCoroutine(DelayCreateVfx());
	}

	public TimeSpan CoolDown()
	{
		return m_CurrGiftTime.Subtract(DateTime.UtcNow);
	}
}
