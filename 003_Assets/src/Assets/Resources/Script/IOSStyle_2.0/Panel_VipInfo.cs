/*
 * Fills the noble-status dialog when it starts: the title and level labels come from the player's
 * VIP level, the close button is wired to destroy the dialog, and one description item for that
 * level is added to the grid.
 */
using UnityEngine;
/// <summary>
/// 贵族信息面板
/// </summary>
public class Panel_VipInfo : MonoBehaviour
{
	[SerializeField]private NGUILabel m_Title;			// 贵族 称号
	[SerializeField]private NGUILabel m_RoyaltyLevel;	// 贵族等级
	[SerializeField]private XUIButton m_CloseBtn;		// vip 面板关闭按钮
	[SerializeField]private GameObject prefab;
	
	[SerializeField]private Transform m_VFXHolder;		// 背景火的 生成容器
	[SerializeField]private VIPTextItem m_prefab;
	[SerializeField]private Transform m_grid;
	void Start()
	{
		// If VIPLevelData has no entry for the player's level, the "no title" text is used
		// instead, so the indexer on the next line only runs for a key it holds.
		if(DataManager.Instance.VIPLevelData.ContainsKey(PlayerInfomation.Instance.VIPLevel))
			m_Title.text = string.Format(StringLoc.Loc("tTitleGentleman") ,DataManager.Instance.VIPLevelData[PlayerInfomation.Instance.VIPLevel].Title);	// 贵族 称号
		else
			m_Title.text = string.Format(StringLoc.Loc("tTitleGentleman") ,StringLoc.Loc("tNonetitle"));
		m_RoyaltyLevel.text = string.Format(StringLoc.Loc("tRoyaltyLevel"),PlayerInfomation.Instance.VIPLevel.ToString());	// 贵族等级
		m_CloseBtn.AddClickDelegate(CloseDelegate);
		CreateVIPINfo();
	}
	private void CloseDelegate(GameObject tObj)
	{
		// Closes by dialog name through PanelManagerCtrl rather than destroying this object
		// directly.
		PanelManagerCtrl.DestroyDialog("VIPInfo_Dlg");
	}
	/// <summary>
	/// 两侧面板 上方 	火焰fireloop
	/// </summary>
	private void Addfire ()
	{
		Transform obj = Instantiate(prefab) as Transform;	//fireloop
		obj.parent = m_VFXHolder;
		obj.localPosition = new Vector3(690, 475, 0);
		obj.localScale = Vector3.one;
		obj.gameObject.layer = m_VFXHolder.gameObject.layer;
		
		Transform obj1 = Instantiate(prefab) as Transform;	//fireloop
		obj1.parent = m_VFXHolder;
		obj1.localPosition = new Vector3(-690, 475, 0);
		obj1.localScale = Vector3.one;
		obj1.gameObject.layer = m_VFXHolder.gameObject.layer;
	}
	/// <summary>
	/// 创建贵族下面的 描述滚动列表
	/// </summary>
	private void CreateVIPINfo()
	{
		int tVipIndex = 1;
		// VIPnewVIPData is checked separately from VIPLevelData, so a level can have a title but
		// no list item; then the grid stays empty.
		if(DataManager.Instance.VIPnewVIPData.ContainsKey(PlayerInfomation.Instance.VIPLevel))
		{
			tVipIndex = PlayerInfomation.Instance.VIPLevel; // f服务器
			VIPTextItem tVipText = Instantiate(m_prefab) as VIPTextItem;	//此panel 数据关联 且本身资源再panel 内部 内有按钮
			tVipText.Set(tVipIndex);
			tVipText.transform.parent = m_grid;
			// After reparenting, local position and scale are reset so the item sits at the grid
			// origin at unit size.
			tVipText.transform.localPosition = Vector3.zero;
			tVipText.transform.localScale = Vector3.one;
			tVipText.name = string.Format("{0:00}" , tVipIndex.ToString());
		}
	}
}
