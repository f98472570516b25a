/*
 * Shows the player's VIP status and a paged list of VIP levels. Start wires the close, store and
 * arrow buttons, then fills the level, experience bar, title and spending labels from
 * PlayerInfomation. It then sets the page, updates the arrows, and builds one VIPTextItem per
 * entry of DataManager.VIPLevelData inside the grid. The arrow buttons slide the draggable panel
 * 1500 units with a spring and step VIPPage within 1..VipMaxLevel. They also disable m_Box until
 * the spring finishes. At the maximum level the bar and figures are forced to read as full.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 贵族 等级 列表面板
/// </summary>
public class Panel_VipAllInfo : MonoBehaviour 
{
	[SerializeField]private VIPTextItem m_prefab;
	[SerializeField]private NGUIGrid m_grid;
	[SerializeField]private GameObject m_Left;
	[SerializeField]private GameObject m_Right;
	
	[SerializeField]private NGUILabel m_VipTitle;	// 贵族当前爵位
	[SerializeField]private NGUILabel m_Exp;		// 贵族当前经验值
	[SerializeField]private NGUIDraggablePanel m_Drag;
	[SerializeField]private NGUILabel m_VIPLevel;			// 海盗的贵族等级
	[SerializeField]private NGUILabel m_VIPLevel_Text;		// 贵族等级 附加文字
	[SerializeField]private XUIButton m_CloseBtn;
	[SerializeField]private XUIButton m_StoreBtn;
	[SerializeField]private XUIButton m_LeftBtn;
	[SerializeField]private XUIButton m_RightBtn;
	
	[SerializeField]private NGUILabel m_NextMoneytxt;// 距离下一级需要多少钱
	[SerializeField]private NGUILabel m_TotalMoneytxt;// 自贵族开始 总共充值了多少

	[SerializeField]private NGUISlider m_ExpSlider;
	/// <summary>
	/// Page on display, counting from 1; the arrow handlers keep it within 1..VipMaxLevel.
	/// </summary>
	private int VIPPage;// 当前 页面
	[SerializeField]private BoxCollider m_Box;
	void Start()
	{
		AddDelegate();
		UpdateVIPInfoText();
		VIPPage = PlayerInfomation.Instance.VIPLevel + 1;
		VIPPage = VIPPage > PlayerInfomation.Instance.VipMaxLevel ? PlayerInfomation.Instance.VipMaxLevel : VIPPage;
		VIPPage = 1;
		UpdateVipPageInfo();
		CreateVIPINfo();
	}
	private void AddDelegate()
	{
		m_CloseBtn.AddClickDelegate(CloseDelegate);
		m_StoreBtn.AddClickDelegate(StoreDelegate);
		m_LeftBtn.AddClickDelegate(LeftDelegate);
		m_RightBtn.AddClickDelegate(RightDelegate);
	}
	/// <summary>
	/// 每次玩家能打开VIP经验值面板 或者 充值回来面板就刷新
	/// </summary>
	private void UpdateVIPInfoText()
	{
		m_VIPLevel.text = PlayerInfomation.Instance.VIPLevel.ToString();	// 海盗的贵族等级
		// Fraction of the way to the next level, e.g. vipGold 300 and VIPNextGold 1000 give 0.3.
		float tExpPercent = (float)PlayerInfomation.Instance.vipGold / (float)PlayerInfomation.Instance.VIPNextGold;	// 贵族当前经验值
		if(m_ExpSlider != null)
		{
			m_ExpSlider.sliderValue = tExpPercent;
			if(PlayerInfomation.Instance.VIPLevel == PlayerInfomation.Instance.VipMaxLevel)
			{
				// At the maximum level the bar is pinned full whatever the ratio.
				m_ExpSlider.sliderValue = 1;
			}
		}
		m_Exp.text = string.Format("{0}/{1}" , PlayerInfomation.Instance.vipGold,PlayerInfomation.Instance.VIPNextGold );
		if(PlayerInfomation.Instance.VIPLevel == PlayerInfomation.Instance.VipMaxLevel)
		{
			// At the maximum level the label repeats VIPNextGold on both sides, e.g. "5000/5000".
			m_Exp.text = string.Format("{0}/{1}" , PlayerInfomation.Instance.VIPNextGold,PlayerInfomation.Instance.VIPNextGold );
		}
		// Falls back to the localized tNonetitle when the level has no data entry.
		if(DataManager.Instance.VIPLevelData.ContainsKey(PlayerInfomation.Instance.VIPLevel))
		{
			m_VipTitle.text = string.Format(StringLoc.Loc("tTitleGentleman") ,DataManager.Instance.VIPLevelData[PlayerInfomation.Instance.VIPLevel].Title);
		}
		else
		{
			m_VipTitle.text = string.Format(StringLoc.Loc("tTitleGentleman") ,StringLoc.Loc("tNonetitle"));
		}
		
		if(PlayerInfomation.Instance.VIPLevel == PlayerInfomation.Instance.VipMaxLevel)
		{
			// At the maximum level the remaining amount is shown as 0.
			m_NextMoneytxt.text = string.Format(StringLoc.Loc("tToNextLevel") ,"0");// 距离下一级需要多少钱
		}
		else
		{
			m_NextMoneytxt.text = string.Format(StringLoc.Loc("tToNextLevel") ,PlayerInfomation.Instance.VIPNeedGold.ToString());// 距离下一级需要多少钱
		}
		
		
		// Total spending shows vipGold, the same value used as the bar's numerator.
		m_TotalMoneytxt.text = string.Format(StringLoc.Loc("tTotalSpending") , PlayerInfomation.Instance.vipGold.ToString());
	}
	
	private void UpdateVipPageInfo()
	{
		m_VIPLevel_Text.text = string.Format(StringLoc.Loc("tRoyaltyLevel") , VIPPage);// 贵族等级 附加文字
		// Left arrow is hidden on page 1 and the right arrow on the last page, matching the bounds
		// the arrow handlers check.
		if(VIPPage == 1)
		{
			NGUITools.SetActive(m_Left.gameObject,false);
		}
		else
		{
			NGUITools.SetActive(m_Left.gameObject,true);
		}
		
		if(VIPPage == PlayerInfomation.Instance.VipMaxLevel)
		{
			NGUITools.SetActive(m_Right.gameObject,false);
		}
		else
		{
			NGUITools.SetActive(m_Right.gameObject,true);
		}
	}
	
	private void CloseDelegate(GameObject tObj)
	{
		// Destroys by this GameObject's name, so the dialog must be registered under that name.
		PanelManagerCtrl.DestroyDialog(gameObject.name);
	}
	
	private void StoreDelegate(GameObject tObj)
	{
		PanelManagerCtrl.DestroyDialog(gameObject.name);
		// This dialog is destroyed before Charge_Panel fades in.
		PanelManagerCtrl.BringIn("Charge_Panel",SwitchType.Fade);
	}
	
	private void LeftDelegate(GameObject tObj)
	{
		if(VIPPage > 1)
		{
			m_Drag.ResetPosition();
			// m_Box stays disabled during the slide so no input reaches it mid-move; OnFinished
			// turns it back on.
			m_Box.enabled = false;
			// Moving the panel +1500 on x shows the previous page; 13 is the spring strength.
			SpringPanel sp = SpringPanel.Begin(m_Drag.gameObject, m_Drag.transform.localPosition + new Vector3(1500, 0, 0), 13);
			sp.onFinished += OnFinished;
			VIPPage --;
			UpdateVipPageInfo();
		}
	}
	private void OnFinished()
	{
		m_Box.enabled = true;
	}
	private void RightDelegate(GameObject tObj)
	{
		if(VIPPage < PlayerInfomation.Instance.VipMaxLevel)
		{
			m_Drag.ResetPosition();
			m_Box.enabled = false;
			// Mirror of LeftDelegate: -1500 on x shows the next page.
			SpringPanel sp = SpringPanel.Begin(m_Drag.gameObject, m_Drag.transform.localPosition + new Vector3(-1500, 0, 0), 13);
			sp.onFinished += OnFinished;
			VIPPage ++;
			UpdateVipPageInfo();
		}
	}
	private void CreateVIPINfo()
	{
		// Adds one item per level entry in dictionary enumeration order.
		foreach(KeyValuePair<int,VIPLevelData> item in DataManager.Instance.VIPLevelData)
		{
			VIPLevelData temp = item.Value;
			VIPTextItem tVipText = Instantiate(m_prefab) as VIPTextItem;	//此panel 数据关联 且本身资源再panel 内部 内有按钮
			tVipText.Set(temp.VipLevel);
			tVipText.transform.parent = m_grid.transform;
			tVipText.transform.localPosition = Vector3.zero;
			tVipText.transform.localScale = Vector3.one;
			tVipText.name = string.Format("{0:00}" , temp.VipLevel.ToString());
		}
		
		// Grid layout runs once all items exist, then the drag panel is reset to its start.
		m_grid.Reposition();
		m_Drag.ResetPosition();
	}
	
	private void MoveRightPosition()
	{
		Debug.LogError(PlayerInfomation.Instance.VIPLevel+"PlayerInfomation.Instance.VipMaxLevel:" + PlayerInfomation.Instance.VipMaxLevel);
		// Does nothing for level 1 or below, or above the maximum.
		if(PlayerInfomation.Instance.VIPLevel <= 1 || PlayerInfomation.Instance.VIPLevel > PlayerInfomation.Instance.VipMaxLevel)
		{
			return;
		}
		
		VIPPage = PlayerInfomation.Instance.VIPLevel;
		
		//首先 先计算需要滚动的步数  移动时候最后一格少10显示宽  步长1500
		if(PlayerInfomation.Instance.VIPLevel == PlayerInfomation.Instance.VipMaxLevel)
		{
			// Page offset is -1500 per level above 1, e.g. level 3 gives -3000; at the maximum
			// level 172.96 is added back so the last page stops short of the full step.
			float mx = -1500 * (PlayerInfomation.Instance.VIPLevel - 1) + 172.96f;
			Debug.LogError("tMovex:"+mx);
			m_Drag.MoveRelative(new Vector3(mx,0, 0));
		}
		else
		{
			m_Drag.MoveRelative(new Vector3(-1500 * (PlayerInfomation.Instance.VIPLevel - 1),0, 0));
		}
		
		
		
		UpdateVipPageInfo();
	}
}
