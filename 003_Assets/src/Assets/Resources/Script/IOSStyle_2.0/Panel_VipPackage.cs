/*
 * Drives the VIP purchase dialog. Start subscribes to MenuObject.onBuyVIPResult, fills the status
 * block, wires the buttons, and shows either the package list or the single first-purchase button.
 * Each package button sends BuyVIPRequest with the VipType of its VipPackageItem, while the free
 * button sends BuyFreeVIPRequest. A result code of 0 refreshes the view and closes the dialog.
 * Cancel tweens m_Composite back to m_StartTrans with the camera locked, then destroys the dialog.
 * A player counts as VIP when VipMaxLevel is above 0.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 贵族特权购买 面板脚本
/// </summary>
public class Panel_VipPackage : MonoBehaviour
{
	[SerializeField]private NGUILabel m_isShowVIPLabel;
	[SerializeField]private GameObject m_TitleContent;	// 贵族 VIP 信息显示面板内容 root 如果是尊贵贵族则 显示贵族等级 时间 经验条
	[SerializeField]private NGUILabel m_VIPLevel;	// 贵族等级
	[SerializeField]private NGUILabel m_ExpirdTime;	// 贵族过期时间
	[SerializeField]private NGUISlider m_SliderExp;	// 贵族经验条显示
	[SerializeField]private NGUILabel m_ExpVIP;		// 贵族升级所需经验值
	
	[SerializeField]private XUIButton m_Cancel;			// 取消贵族购买
	[SerializeField]private XUIButton m_FreeBtn;	// 免费购买 1个月贵族特权
	[SerializeField]private XUIButton m_VipBenefits;	// 贵族特权
	[SerializeField]private GameObject m_Composite;
	[SerializeField]private GameObject m_VipListBtnGrid;
	[SerializeField]private GameObject m_FirstBtn;
	[SerializeField]private Transform m_EndTrans;
	[SerializeField]private Transform m_StartTrans;
	
	

	[SerializeField]private List<XUIButton> m_VipPackageList = new List<XUIButton>();
	void Start()
	{
		MenuObject.Instance.onBuyVIPResult += On_BuyVIPResult;
		SetVipInfo();
		AddClick();
		SetStateIsFirst();
	}
	void OnDestroy()
	{
		MenuObject.Instance.onBuyVIPResult -= On_BuyVIPResult;
	}
	
	private void SetStateIsFirst ()
	{
		// VipMaxLevel of 0 or less means no VIP bought yet: only the first-purchase button shows,
		// otherwise only the package list.
		bool tIsFirst = PlayerInfomation.Instance.VipMaxLevel <= 0;
		NGUITools.SetActive(m_VipListBtnGrid , true);
		NGUITools.SetActive(m_FirstBtn , false);
		if(tIsFirst)
		{
			NGUITools.SetActive(m_VipListBtnGrid , false);
			NGUITools.SetActive(m_FirstBtn , true);
		}
	}
	/// <summary>
	/// 设置Vip等级经验等信息
	/// </summary>
	private void SetVipInfo ()
	{
		// IsVIP also switches between the status block and the not-VIP label; for non-VIPs the
		// other labels are left as they are.
		if(!IsVIP())
		{
			return;
		}
		if(m_VIPLevel != null)
		{
			m_VIPLevel.text = PlayerInfomation.Instance.VIPLevel.ToString();	// 当前VIP等级
		}
		long tTime = PlayerInfomation.Instance.VIPTime; // 玩家Vip截至时间需要转化
		// Treats VIPTime as seconds after 1970-01-01 in local time, e.g. 86400 is one day later,
		// and shows it as month/day/year in green.
		System.DateTime DT =System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970,1,1)).AddSeconds(tTime); // 计算方式
		if(m_ExpirdTime != null)
		{
			m_ExpirdTime.text = string.Format("{0}: [00ff00]{1:00}/{2:00} {3}",StringLoc.Loc("tExpiredOn"),DT.Month , DT.Day , DT.Year) ;	// vip截至时间
		}
		
		int PlayerVIPExp = PlayerInfomation.Instance.VIPExp;
		// A negative value shows as 0 in the text only; the slider uses the raw VIPExp.
		PlayerVIPExp = PlayerVIPExp <= 0 ? 0 : PlayerVIPExp;
		if(m_ExpVIP != null)
		{
			m_ExpVIP.text = string.Format("{0}: {1}/{2}" ,StringLoc.Loc("tExp"), PlayerVIPExp.ToString() , PlayerInfomation.Instance.VIPNeedExp.ToString());	// vip 经验
		}
		float tExpPercent =  (float)PlayerInfomation.Instance.VIPExp / (float)PlayerInfomation.Instance.VIPNeedExp;
		if(m_SliderExp != null)
		{
			m_SliderExp.sliderValue = tExpPercent;// vip 当前经验显示条
		}
	}
	/// <summary>
	/// 判断是否是贵族
	/// </summary>
	private bool IsVIP ()
	{
		if(m_TitleContent != null)
		{
			NGUITools.SetActive(m_TitleContent,true);
		}
		if(m_isShowVIPLabel != null)
		{
			NGUITools.SetActive(m_isShowVIPLabel.gameObject , false);
		}
		if(PlayerInfomation.Instance.VipMaxLevel <= 0 )
		{
			if(m_TitleContent != null)
			{
				NGUITools.SetActive(m_TitleContent,false);
			}
			if(m_isShowVIPLabel != null)
			{
				NGUITools.SetActive(m_isShowVIPLabel.gameObject , true);
			}
			
			return false;
		}
		
		return true;
	}
	private void AddClick()
	{
		m_Cancel.AddClickDelegate(CloseDelegate);	// 取消贵族购买
		if(m_VipBenefits != null)
		{
			m_VipBenefits.AddClickDelegate(VipBenefitsDelegate);	// 贵族特权
		}
		for(int index = 0 , count = m_VipPackageList.Count; index < count ; index ++)
		{
			XUIButton tVipPackageBtn = m_VipPackageList[index];	// 每次弹出面板都是全新 对话框
			VipPackageItem cVipPackageItem = tVipPackageBtn.GetComponent<VipPackageItem>();
			// Each button's VipPackageItem gets its list index, and onBuyVipDelegate later reads
			// VipType from that same component.
			cVipPackageItem.Set(index);
			tVipPackageBtn.AddClickDelegate(onBuyVipDelegate);
		} 
		if(m_FreeBtn != null)
		{
			m_FreeBtn.AddClickDelegate(onBuyFreeVipDelegate);
		}
	}
	
	private void onBuyFreeVipDelegate(GameObject tObject)
	{
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyFreeVIPRequest());	// 免费购买
	}
	
	private void onBuyVipDelegate(GameObject tObject)
	{
		int money = tObject.GetComponent<VipPackageItem>().VipType;
		LogManager.Log_Debug("send request: buy VIP ,money is:" + money);
		// Shows the wait state before the purchase request goes out.
		PanelManagerCtrl.ShowWait();
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyVIPRequest(money));
	}
	private void CloseDelegate(GameObject tObject)
	{
		// The camera stays locked for the 0.2 s closing tween and is unlocked in
		// OnFinishedClosePanel after the dialog is destroyed.
		CameraTool.Lock(true);
		TweenTransform tTransform = TweenTransform.Begin(m_Composite , 0.2f , m_StartTrans);
		tTransform.onFinished  += OnFinishedClosePanel;
	}
	private void OnFinishedClosePanel (NGUITweener nTweeer)
	{
		PanelManagerCtrl.DestroyDialog(gameObject.name);
		CameraTool.Lock(false);
	}
	private void VipBenefitsDelegate(GameObject tObject)
	{
		
		//这里什么都不要 因为这个面板真正弹出的时候
		//已经发送了请求服务器VIP 信息 在vipChanger vipExp 变化的时候
		//mainUI 里面已经操作
	}
	private void On_BuyVIPResult(int month , EServerErrorType result)
	{
		// Only result 0 is handled; any other code leaves the dialog open and unchanged here.
		if(result.Get () == 0)
		{
			LogManager.Log_Debug("response: buy VIp Success or first buy free,my VIP is:" +PlayerInfomation.Instance.VIPLevel);
			SetVipInfo();
			SetStateIsFirst();
			PanelManagerCtrl.DestroyDialog(gameObject.name);
		}
	}
}
