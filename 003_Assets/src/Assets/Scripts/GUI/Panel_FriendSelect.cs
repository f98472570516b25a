/*
 * Dialog that lets the player pick one friend and sends the choice back through onSelectFinish,
 * with null meaning the player backed out. Init lists friends sorted by ascending Cooldown and
 * shifts the grid when there are few of them. Selection, the process and back buttons, the
 * hardware back key and the cooldown event all end in FinishSelect. FinishSelect calls the
 * callback, clears it and destroys "FriendSelect_Dlg", so once the callback has run, later calls
 * do nothing. The panel also answers not-enough-coin and not-enough-gold events with localized
 * popups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Panel_FriendSelect : MonoBehaviour
{
	//选择好友的信息传回接口。
	//如果为null代表返回大厅啥也不干。
	public delegate void OnSelectFinish(PlayerInfo player);
	/// <summary>
	/// Cleared in FinishSelect after its first call and again in OnDestroy, so a caller gets at
	/// most one result per assignment.
	/// </summary>
	public OnSelectFinish onSelectFinish;
	
	[SerializeField] private GameObject	m_FriendItemPrefab;		//好友单元预制物
	[SerializeField] private NGUIGrid	m_Grid;					//表格
	[SerializeField] private NGUIDraggablePanel	m_Panel;		//拖动面板
	
	/// <summary>
	/// Process button.
	/// </summary>
	[SerializeField] private XUIButton m_ProcessBtn;
	[SerializeField] private XUIButton m_BackBtn;

	private List<FriendItem_Select>		m_Items		= new List<FriendItem_Select>();
	/// <summary>
	/// Holds the one currently selected item or null; UpdateStatus enables the process button only
	/// while it is set.
	/// </summary>
	private FriendItem_Select 			m_SelectItem = null;

	private void Start()
	{
		MenuObject.Instance.onFriendCooldownUpdate += new MenuObject.on_FriendUpdate(On_FriendCooldownUpdate);
		m_ProcessBtn.AddClickDelegate (BtnClickDelegate);
		m_BackBtn.AddClickDelegate (BackDelegate);

		// Registers On_BackButton for back input; OnDestroy unregisters it.
		InputManager.Instance.Register(On_BackButton);

		//－－－－－－－－－－－－－－注册消息－－－－－－－－－－－－－－－－－－－
		MenuObject.Instance.OnNoEnoughCoin += new MenuObject.voidDelegate(On_NoEnoughCoin);
		MenuObject.Instance.OnNoEnoughGold += new MenuObject.voidDelegate(On_NoEnoughGold);

		Init();
	}
	
	private void OnDestroy()
	{
		//这段代码放在这里。确保回调一定存在。因为现在对话版是不停在坑内保存的。
		MenuObject.Instance.onFriendCooldownUpdate -= new MenuObject.on_FriendUpdate(On_FriendCooldownUpdate);
		//－－－－－－－－－－－－－－注销消息－－－－－－－－－－－－－－－－－－－
		MenuObject.Instance.OnNoEnoughCoin -= new MenuObject.voidDelegate(On_NoEnoughCoin);
		MenuObject.Instance.OnNoEnoughGold -= new MenuObject.voidDelegate(On_NoEnoughGold);

		onSelectFinish = null;

		InputManager.Instance.UnRegister(On_BackButton);
	}

	public void Init()
	{
		// clear data
		m_Items.Clear();
		
		// instance items
		int n = 0;
	
		// Sorting a copied list leaves the friend dictionary untouched.
		List<PlayerInfo> list = new List<PlayerInfo> (PlayerInfomation.Instance.FriendDict.Values);
		//排序
		list.Sort (delegate(PlayerInfo a, PlayerInfo b) {
			// Lowest Cooldown comes first; List.Sort is not stable, so friends with equal
			// cooldowns have no fixed order.
			return a.Cooldown.CompareTo(b.Cooldown);
		});

		for (int i = 0, iMax = list.Count; i < iMax; ++i)
		{

			PlayerInfo tInfo = list[i];

			GameObject tItemObject = Instantiate(m_FriendItemPrefab) as GameObject;
			FriendItem_Select tFriendItem = tItemObject.GetComponent<FriendItem_Select>();
			tItemObject.transform.parent = m_Grid.transform;
			tItemObject.transform.localScale = Vector3.one;
			tItemObject.transform.localPosition = Vector3.zero;
			tItemObject.name = string.Format("Item{0:000}", n);
			tItemObject.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;

			tFriendItem.Set(tInfo);
			tFriendItem.Select(false);

			// The delegate receives the item's GameObject, from which ItemClickDelegate fetches
			// the FriendItem_Select.
			tItemObject.GetComponent<XUIButton>().AddClickDelegate (ItemClickDelegate);

            m_Items.Add(tFriendItem);

			n++;
		}
		// reposition
		m_Grid.Reposition();

		SetGridPosition (n);

		//更新状态
		UpdateStatus ();
	}

	//设置列表位置显示－站中
	private void SetGridPosition(int num)
	{
		// For four or fewer items the grid moves right by half the width of the empty cells,
		// adding to its current x: with cellWidth 200 and one friend the shift is 200 * 3 / 2 =
		// 300, and four friends give 0.
		if(num <= 4)
		{
			NGUIGrid _grid = m_Grid.GetComponent<NGUIGrid> ();
			m_Grid.transform.localPosition = new Vector3(m_Grid.transform.localPosition.x + _grid.cellWidth * (4 - num) / 2f,
			                                             m_Grid.transform.localPosition.y,
			                                             m_Grid.transform.localPosition.z);
		}
	}
	private void BtnClickDelegate(GameObject obj)
	{
		// Relies on the button being enabled only while m_SelectItem is set, which UpdateStatus
		// maintains.
		FinishSelect (m_SelectItem.Info);
	}

	private void BackDelegate(GameObject obj)
	{
		FinishSelect (null);
	}

	/// <summary>
	/// A selected item is deselected; an item that cannot be selected returns with nothing changed;
	/// otherwise the previous selection is cleared before the new one is set. Every path that
	/// reaches the end passes the clicked item's Info to FinishSelect, including a deselect.
	/// </summary>
	private void ItemClickDelegate(GameObject obj)
	{
		FriendItem_Select item = obj.GetComponent<FriendItem_Select>();
		
		if (item.isSelected)
		{
			item.Select(false);
			m_SelectItem = null;
		}
		else
		{
			if (item.CanSelect())
			{
				// 取消已选中状态
				if (m_SelectItem != null)
				{
					m_SelectItem.Select(false);
				}
				
				item.Select(true);
				m_SelectItem = item;
			}
			else
			{
				return;
			}
		}
		
		UpdateStatus();

		FinishSelect (item.Info);
	}

	private void UpdateStatus()
	{
		// update button action
		if (m_SelectItem != null)
		{
			m_ProcessBtn.isEnabled = true;
		}
		else
		{
			m_ProcessBtn.isEnabled = false;
		}
	}
	/// <summary>
	/// With no callback assigned the call does nothing and the dialog stays open.
	/// </summary>
	private void FinishSelect(PlayerInfo info)
	{
		if(onSelectFinish == null)
		{
			return;		
		}

		onSelectFinish(info);
		onSelectFinish = null;
		PanelManagerCtrl.DestroyDialog ("FriendSelect_Dlg");
	}
	private void On_BackButton()
	{
		FinishSelect (null);
	}

	/// <summary>
	/// 朋友召唤cd到了后，对话方可以召唤朋友弹出选择界面。
	/// </summary>
	private void On_FriendCooldownUpdate(string ID)
	{
		// Reports the friend whose ID came with the cooldown event as the selection.
		FinishSelect (PlayerInfomation.Instance.FriendDict[ID]);
	}

	//没有足够的coin提示
	private void On_NoEnoughCoin()
	{
		// Builds the popup text from error code 36; any open "Popup_Dlg" is destroyed first so
		// only this popup remains.
		EServerErrorType errorType = new EServerErrorType (36);

		PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(errorType));
	}

	//没有足够的gold提示
	private void On_NoEnoughGold()
	{
		// Same as On_NoEnoughCoin, with error code 37.
		EServerErrorType errorType = new EServerErrorType (37);
		
		PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(errorType));
	}

	//＊金币不足和砖石不足弹出后：代表要续费了，去购买物品页面。＊
	private void onLessCoinPopupOpenMall(PopupEndResult res){
		if(res == PopupEndResult.OK)
		{
			PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
			PanelManagerCtrl.GetPanelComponent<Panel_Mall> ("Mall_Panel").SetTab (2);
			Panel_TopUI.Instance.SetTab (7);
		}
	}
	private void onLessGoldPopupOpenCharge(PopupEndResult res){
		if(res == PopupEndResult.OK)
		{
			PanelManagerCtrl.BringIn("Charge_Panel",SwitchType.Move);
			Panel_TopUI.Instance.SetTab (7);
		}
	}

	/// <summary>
	/// Unlike the two handlers above, this one closes the selection dialog before moving to the
	/// mall and then shows the top UI with a 0.3 argument.
	/// </summary>
	private void onLessCoinPopupOfFriend(PopupEndResult res){
		if(res == PopupEndResult.OK)
		{
			PanelManagerCtrl.DestroyDialog("FriendSelect_Dlg");
			
			PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
			PanelManagerCtrl.GetPanelComponent<Panel_Mall> ("Mall_Panel").SetTab (2);
			Panel_TopUI.Instance.SetTab (7);
			Panel_TopUI.Instance.Show(0.3f);
		}
	}
	/// <summary>
	/// Closes the selection dialog, then moves to the charge panel and shows the top UI, only on
	/// OK.
	/// </summary>
	private void onLessGoldPopupOfFriend(PopupEndResult res){
		if(res == PopupEndResult.OK)
		{
			PanelManagerCtrl.DestroyDialog("FriendSelect_Dlg");
			
			PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);
			Panel_TopUI.Instance.SetTab (7);
			Panel_TopUI.Instance.Show(0.3f);
		}
	}
}
