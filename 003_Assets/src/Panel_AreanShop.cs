/*
 * Shows the arena currency shop. Start subscribes to MenuObject events, asks the server for the
 * shop list and shows a wait indicator. The reply, On_RequestLostShopResult, fills the honour
 * label, the refresh cost, the static State and the item grid. The grid gets real items from the
 * list plus placeholders for each type 1..MAXTYPE the list does not cover. Buy and unlock replies
 * update items in place, the refresh button sends a new request, and Update redraws the refresh
 * countdown every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_AreanShop : MonoBehaviour                                                 
{
	#region Public
	#region CONST

	#endregion
	#region SerializeField
	[SerializeField] NGUITexture m_ArenaMoney;
	[SerializeField] NGUILabel m_Money;
	[SerializeField] NGUILabel m_RefreshMoney;
	[SerializeField] XUIButton m_RefreshBtn;
	[SerializeField] NGUILabel m_RefreshTime;
	[SerializeField] NGUIGrid m_Grid;
	[SerializeField] StoreArenaItem m_Prefab;
	#endregion
	/// <summary>
	/// Static, so the last server shop state is shared by all instances and stays after this panel
	/// is destroyed; it is written in On_RequestLostShopResult.
	/// </summary>
	public static int State;
	#region Unity function
	void Start () 
	{
		// The back action from this panel returns to Arena_Panel.
		Panel_TopUI.Instance.SetBackPanel("Arena_Panel");

		m_RefreshBtn.AddClickDelegate(RefreshDelegate);	
		// Handlers go onto the MenuObject singleton, which outlives this panel; OnDestroy detaches
		// each one so the singleton does not keep calling into a destroyed panel.
		MenuObject.Instance.onRequestArenaResult += On_RequestLostShopResult;
		MenuObject.Instance.onBuyArenaShopItemResult +=  onBuyLostShopItemResult;
		MenuObject.Instance.onUnlockArenaShopResult +=  onUnlockLostShopResult;
		MenuObject.Instance.onUpdatePvpMoney += onUpdateHonor;
		MenuObject.Instance.OnNoEnoughCoin += On_NoEnoughCoin;
		MenuObject.Instance.OnNoEnoughGold += On_NoEnoughGold;
		
		// The grid stays empty until the reply arrives through onRequestArenaResult and
		// On_RequestLostShopResult builds it.
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPvpShop ());
		PanelManagerCtrl.ShowWait();

        ResourceManager.LoadTexture(m_ArenaMoney, "ArenaCoin");
	}


	void OnDestroy()
	{
		MenuObject.Instance.onRequestArenaResult -= On_RequestLostShopResult;
		MenuObject.Instance.onBuyArenaShopItemResult -=  onBuyLostShopItemResult;
		MenuObject.Instance.onUnlockArenaShopResult -=  onUnlockLostShopResult;
		MenuObject.Instance.onUpdatePvpMoney -= onUpdateHonor;
		MenuObject.Instance.OnNoEnoughCoin -= On_NoEnoughCoin;
		MenuObject.Instance.OnNoEnoughGold -= On_NoEnoughGold;
	}

	void Update()
	{
		UpdateRefreshTime();
	}
	#endregion
	#endregion
	#region Private
	/// <summary>
	/// Refresh deadline from the server, passed to SyncTime.GetLeftTime every frame by
	/// UpdateRefreshTime.
	/// </summary>
	private long m_freshTime;
	/// <summary>
	/// Root objects of every item in m_Grid, real and placeholder, so ClearList and the reply
	/// callbacks can reach them.
	/// </summary>
	private List<GameObject> ItemList = new List<GameObject>();
	/// <summary>
	/// Slot types run 1..MAXTYPE; CreateItemList makes a placeholder for every type in that range
	/// that the server list does not fill.
	/// </summary>
	private int MAXTYPE = 10;
	#region Private Function

	#endregion
	#region CallBack function
	void onUpdateHonor()
	{
		m_Money.text = PlayerInfomation.Instance.ArenaHonor.ToString();
	}
	
	void onBuyLostShopItemResult()
	{
		// The buy reply carries no index, so every item is asked to refresh its buy state.
		for(int i = 0 ; i < ItemList.Count ; i++)
		{
			ItemList[i].GetComponent<StoreArenaItem>().UpdateBuyState();
		}
	}
	
	void onUnlockLostShopResult(int index)
	{
		for(int i = 0 ; i < ItemList.Count ; i++)
		{
			// index points into TournamentShopData; any item whose position index equals that
			// entry's Type is re-Set with the index, then the grid is laid out again.
			if(ItemList[i].GetComponent<StoreArenaItem>().GetPositionIndex() == DataManager.Instance.TournamentShopData[index].Type)
			{
				ItemList[i].GetComponent<StoreArenaItem>().Set(index);
			}
		}
		m_Grid.Reposition();
	}
	void RefreshDelegate(GameObject tObj)
	{
		PanelManagerCtrl.ShowWait();
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RefreshPvpShop ());
	}

	void On_RequestLostShopResult(vectorInt shoplist ,int honor , UInt64  state,int refreshGold,int unloc,UInt64 freshTime)
	{
		Debug.Log("shoplist:"+shoplist.Count+"freshTime:"+freshTime);
		// The cost text is written first, then blanked and the button disabled when refreshGold is
		// 0.
		m_RefreshMoney.text = refreshGold+GameEnum.GetMoneyType(2);
		if(refreshGold == 0)
		{
			m_RefreshBtn.isEnabled = false;	
			m_RefreshMoney.text = string.Empty;
		}
		m_freshTime = (Int64)freshTime;
		// Honour is stored in PlayerInfomation before the label reads it back, so the shared
		// player data and the label agree.
		PlayerInfomation.Instance.ArenaHonor = honor;
		State = (int)state;
		m_Money.text = PlayerInfomation.Instance.ArenaHonor.ToString();
		CreateItemList(shoplist);
	}

	private void UpdateRefreshTime()
	{
		TimeSpan Left = SyncTime.GetLeftTime(m_freshTime);
		if(Left.TotalSeconds > 0)
		{
			// TotalHours keeps times over a day unwrapped: 26 h 5 m 9 s shows as 26:05:09. A past
			// deadline shows 00:00:00.
			m_RefreshTime.text = string.Format("{0:00}:{1:00}:{2:00}",(int)Left.TotalHours, Left.Minutes, Left.Seconds );
		}
		else if(Left.TotalSeconds <= 0)
		{
			m_RefreshTime.text = "00:00:00";
		}
	}

	private void CreateItemList(vectorInt shoplist)
	{
		// Example: shoplist IDs whose Types are 3 and 7 make items named 03 and 07 and remove 3
		// and 7 from the 1..10 list, so placeholders 01, 02, 04, 05, 06, 08, 09 and 10 follow, 10
		// items in all. A second ID of an already removed type still gets an item, and a type
		// outside 1..MAXTYPE removes nothing.
		int num = 0;
		ClearList();
		vectorInt extraitem = new vectorInt();
		for(int i = 1 ; i < MAXTYPE+1 ; i++)
		{
			extraitem.Add(i);
		}
		for(int i = 0 ; i < shoplist.Count ; i++)
		{
			num ++;
			CreateItem((Int32)shoplist[i], i);
			for(int j = 0; j < extraitem.Count; j++ )
			{
				if((Int32)extraitem[j] == DataManager.Instance.TournamentShopData[(Int32)shoplist[i]].Type)
				{
					extraitem.Remove(extraitem[j]);
					break;
				}
			}
		}

		for(int i = 0; i < extraitem.Count ; i ++)
		{
			CreateItem1((Int32)extraitem[i]);
		}
		
		m_Grid.Reposition();
	}
	
	private void ClearList()
	{
		// Walks backwards so each removal does not shift entries still to visit.
		for(int i = ItemList.Count - 1; i >= 0 ; i--)
		{
			GameObject tObj = ItemList[i];
			ItemList.Remove(tObj);
			// Detaching matters because Unity destroys objects only at the end of the frame, and
			// the following Reposition would otherwise still lay out the old items.
			tObj.transform.parent = null;
			GameObject.Destroy(tObj);
		}
	}
	
	private void CreateItem(Int32 ID, Int32 name)
	{
		// Builds a real item from a TournamentShopData ID under the grid, with reset position and
		// scale, named by the entry's Type in two digits to match placeholder naming.
		StoreArenaItem tObj = GameObject.Instantiate(m_Prefab) as StoreArenaItem;
		tObj.Set(ID);
		Debug.Log("m_Grid:"+m_Grid);
		tObj.transform.parent  =m_Grid.transform;
		tObj.transform.localPosition = Vector3.zero;
		tObj.transform.localScale = Vector3.one;
		
		ItemList.Add(tObj.gameObject);
		NGUIPanel panel = tObj.GetComponent<NGUIPanel>();
		if(panel != null)
		{
			GameObject.Destroy(panel);
		}
		tObj.gameObject.name = string.Format("{0:00}", DataManager.Instance.TournamentShopData[ID].Type);
	}

	private void CreateItem1(Int32 Index)
	{
		// Placeholder for a type with no shop entry: same parenting and naming as CreateItem, but
		// SetIndex receives the type where CreateItem passes an ID to Set.
		StoreArenaItem tObj = GameObject.Instantiate(m_Prefab) as StoreArenaItem;
		tObj.gameObject.name = string.Format("{0:00}", Index);
		tObj.transform.parent  =m_Grid.transform;
		tObj.transform.localPosition = Vector3.zero;
		tObj.transform.localScale = Vector3.one;
		
		tObj.SetIndex(Index);
		
		ItemList.Add(tObj.gameObject);
		NGUIPanel panel = tObj.GetComponent<NGUIPanel>();
		if(panel != null)
		{
			GameObject.Destroy(panel);
		}
	}
	
	void On_NoEnoughCoin()
	{
		EServerErrorType ErrorCode = new EServerErrorType(36);
		// Any open Popup_Dlg is closed first so the confirm dialog is not stacked on it; on OK the
		// callback opens the mall.
		PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(ErrorCode), StringLoc.Loc("tGetMoneyCoin"), StringLoc.Loc("OK"), new PopUpEndEvent(onLessCoinPopupOpenMall));
	}
	
	void On_NoEnoughGold()
	{
		EServerErrorType ErrorCode = new EServerErrorType(37);
		PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(ErrorCode), StringLoc.Loc("tGetMoneyGold"), StringLoc.Loc("OK"), new PopUpEndEvent(onLessGoldPopupOpenCharge));
	}
	
	void onLessCoinPopupOpenMall(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			// Opens Mall_Panel on tab 2 and marks the Mall entry in the top menu.
			PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
			PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(2);
			Panel_TopUI.Instance.SetTab((int)(GameEnum.TopMenu.Mall));
		}
	}
	
	void onLessGoldPopupOpenCharge(PopupEndResult res)
	{
		if (res == PopupEndResult.OK)
		{
			PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);
			Panel_TopUI.Instance.SetTab((int)(GameEnum.TopMenu.Mall));
		}
	}
	#endregion
	#endregion
}
