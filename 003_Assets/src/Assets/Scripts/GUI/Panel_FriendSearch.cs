/*
 * Finds players to befriend, either from a random list the server sends or by nickname lookup, and
 * shows them in a grid that is reused between results. Each request shows the wait indicator, and
 * On_SearchResult hides it when the list event arrives and refills the grid through Init. Init
 * reuses existing items, creates any that are missing and destroys surplus ones. Apply-friend
 * results appear as popups, and only error code 71 gets a follow-up that can open the mall.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Panel_FriendSearch : MonoBehaviour
{
	[SerializeField] private XUIButton	m_RefreshBtn;			//刷新按钮
	[SerializeField] private XUIButton	m_SearchBtn;			//搜索按钮
	[SerializeField] private NGUIInput	m_SearchField;			//搜索框
	[SerializeField] private NGUILabel	m_FriendPointText;		//友情点文本
	[SerializeField] private NGUILabel	m_FriendNumText;		//好友数目文本
	
	[SerializeField] private XUIButton	m_ExtendBtn;			//扩展按钮
	
	[SerializeField] private GameObject	m_FriendItemPrefab;		//好友单元预制物
	[SerializeField] private NGUIGrid	m_Grid;					//表格
	[SerializeField] private NGUIDraggablePanel	m_Panel;		//拖动面板

	private List<FriendSearchItem>		m_Items		= new List<FriendSearchItem>();

	private void Start()
	{
		m_RefreshBtn.AddClickDelegate (RefreshDelegate);
		m_SearchBtn.AddClickDelegate (SearchDelegate);
		m_ExtendBtn.AddClickDelegate (ExtendDelegate);

		Panel_TopUI.Instance.SetBackPanel("FriendHome_Panel");

		// request friend list
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetRandFriendList());
		// The wait indicator stays up until On_SearchResult receives the list.
		PanelManagerCtrl.ShowWait();

		//－－－－－－－－－－－－－－注册消息－－－－－－－－－－－－－－－－－－－
		MenuObject.Instance.onGetRandomFriendList += new MenuObject.on_GetPlayerList(On_SearchResult);
		MenuObject.Instance.onUpdateFriend += new MenuObject.voidDelegate(On_UpdateFriend);
		MenuObject.Instance.onUpdateFriendPoint += new MenuObject.voidDelegate(On_UpdateFriendPoint);
		MenuObject.Instance.onApplyFriendResult += new MenuObject.on_ApplyFriendResult(onApplyFriendResult);

		On_UpdateFriend();
		On_UpdateFriendPoint();
		//－－－－－－－－－－－－－－－初始化－－－－－－－－－－－－－－－－－－－－
	}

	private void OnDestroy()
	{
		//－－－－－－－－－－－－－－注销消息－－－－－－－－－－－－－－－－－－－
		MenuObject.Instance.onGetRandomFriendList -= new MenuObject.on_GetPlayerList(On_SearchResult);
		MenuObject.Instance.onUpdateFriend -= new MenuObject.voidDelegate(On_UpdateFriend);
		MenuObject.Instance.onUpdateFriendPoint -= new MenuObject.voidDelegate(On_UpdateFriendPoint);
		MenuObject.Instance.onApplyFriendResult -= new MenuObject.on_ApplyFriendResult(onApplyFriendResult);
	}
	
	/// <summary>
	/// Items are reused by position and only the shortfall is created; with 5 items and 3 results,
	/// the first 3 are re-Set and the last 2 destroyed, while 2 items and 4 results reuse both and
	/// create Item002 and Item003. An empty list destroys every item. The draggable panel's scroll
	/// position is reset afterwards so each result set starts from its reset position.
	/// </summary>
	public void Init(List<PlayerInfo> friendList)
	{
		// instance items
		int i = 0;
		FriendSearchItem tItem;
		foreach(var tInfo in friendList)
		{
			// if the item is not enough
			if (i < m_Items.Count)
			{
				tItem = m_Items[i];
			}
			else
			{
				GameObject tItemObject = Instantiate(m_FriendItemPrefab) as GameObject;
				tItem = tItemObject.GetComponent<FriendSearchItem>();
				tItemObject.transform.parent = m_Grid.transform;
				tItemObject.transform.localScale = Vector3.one;
				tItemObject.transform.localPosition = Vector3.zero;
				tItemObject.name = string.Format("Item{0:000}", i);
				tItemObject.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;

				m_Items.Add(tItem);
			}

			tItem.Set(tInfo);

			i++;
		}


		// remove more items
		while (i < m_Items.Count)
		{
			// The index stays at i because RemoveAt moves the next surplus item into that slot;
			// the loop ends once the count falls to i.
			Destroy(m_Items[i].gameObject);
			m_Items.RemoveAt(i);
		}

		// reposition
		m_Grid.Reposition();
		
		// reset panel
		m_Panel.ResetPosition();
	}
	
	private void RefreshDelegate(GameObject obj)
	{
		CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetRandFriendList());
		PanelManagerCtrl.ShowWait();
	}

	private void SearchDelegate(GameObject obj)
	{
		OnSearch();
	}

	private void ExtendDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
		PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
		Panel_TopUI.Instance.SetTab(7);
	}

	private void OnSearch()
	{
		// An empty search box sends nothing and shows no wait indicator.
		if(m_SearchField.text != string.Empty)
		{
			//发送按昵称查找。
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetCharInfoByNickname(m_SearchField.text));
			PanelManagerCtrl.ShowWait();
		}
	}

	// search result
	private void On_SearchResult(List<PlayerInfo> playerlist)
	{
		PanelManagerCtrl.HideWait();

		// show result
		Init(playerlist);
	}

	// update friend list
	private void On_UpdateFriendPoint()
	{
		m_FriendPointText.text = PlayerInfomation.Instance.FriendPoint.ToString();
	}
	private void On_UpdateFriend()
	{
		m_FriendNumText.text = string.Format("{0}/{1}", PlayerInfomation.Instance.FriendDict.Count, PlayerInfomation.Instance.FriendMaxNum);
	}

	private void onApplyFriendResult(EServerErrorType result)
	{
		// Only result code 71 attaches a callback to its popup; any other code shows a plain
		// popup.
		if(result.Get()==71){
			PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(result),onApplyFriendResultFail);
		}else{
			PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(result));
		}
	}

	/// <summary>
	/// Only the OK result opens the mall, with the same navigation as the extend button.
	/// </summary>
	private void onApplyFriendResultFail(PopupEndResult result){
		if(result == PopupEndResult.OK){
			PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
			PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
			Panel_TopUI.Instance.SetTab(7);
		}
	}
}
