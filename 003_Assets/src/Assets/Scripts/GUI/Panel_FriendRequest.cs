/*
 * Shows the player's pending friend applications as a scrollable grid and keeps the friend-point
 * and friend-count labels current. Start wires the buttons, builds the grid once from the
 * applicant dictionary, subscribes to MenuObject events and then fills the labels; OnDestroy
 * removes the same handlers. The add-friend and remove-applicant events both go to one handler,
 * which removes the item with the matching ID. The extend button moves to the mall panel on a
 * fixed tab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Panel_FriendRequest : MonoBehaviour
{
	[SerializeField] private XUIButton	m_AcceptAllBtn;			//一键接受按钮
	[SerializeField] private XUIButton	m_RejectAllBtn;			//一键拒绝按钮
	[SerializeField] private NGUILabel	m_FriendPointText;		//友情点文本
	[SerializeField] private NGUILabel	m_FriendNumText;		//好友数目文本
	
	[SerializeField] private XUIButton	m_ExtendBtn;			//扩展按钮
	
	[SerializeField] private GameObject	m_FriendItemPrefab;		//好友单元预制物
	[SerializeField] private GameObject	m_NoRequest;			//没有邀请提示
	[SerializeField] private NGUIGrid	m_Grid;					//表格
	[SerializeField] private NGUIDraggablePanel	m_Panel;		//拖动面板

	/// <summary>
	/// Holds one entry per item created by Init, in creation order; On_RemoveApplicant searches it
	/// by player ID.
	/// </summary>
	private List<FriendRequestItem>		m_Items		= new List<FriendRequestItem>();

	private void Start()
	{
		m_AcceptAllBtn.AddClickDelegate (AcceptAllDelegate);
		m_RejectAllBtn.AddClickDelegate (RejectAllDelegate);
		m_ExtendBtn.AddClickDelegate (ExtendDelegate);

		Panel_TopUI.Instance.SetBackPanel("FriendHome_Panel");

		// init items
		Init(new List<PlayerInfo>(PlayerInfomation.Instance.FriendApplicantDict.Values));

		//－－－－－－－－－－－－－－注册消息－－－－－－－－－－－－－－－－－－－
		MenuObject.Instance.onUpdateFriend += new MenuObject.voidDelegate(On_UpdateFriend);
		MenuObject.Instance.onUpdateFriendPoint += new MenuObject.voidDelegate(On_UpdateFriendPoint);
		// Once an applicant becomes a friend, their item is removed here just as for a rejected
		// applicant.
		MenuObject.Instance.onAddFriend += new MenuObject.on_FriendUpdate(On_RemoveApplicant);
		MenuObject.Instance.onRemoveApplicant += new MenuObject.on_FriendUpdate(On_RemoveApplicant);

		// Both handlers are called once directly so the labels show current values before any
		// event fires.
		On_UpdateFriend();
		On_UpdateFriendPoint();
		//－－－－－－－－－－－－－－－初始化－－－－－－－－－－－－－－－－－－－－
	}

	/// <summary>
	/// Removal works with new delegate instances because delegate removal matches on target and
	/// method.
	/// </summary>
	private void OnDestroy()
	{
		//－－－－－－－－－－－－－－注销消息－－－－－－－－－－－－－－－－－－－
		MenuObject.Instance.onUpdateFriend -= new MenuObject.voidDelegate(On_UpdateFriend);
		MenuObject.Instance.onUpdateFriendPoint -= new MenuObject.voidDelegate(On_UpdateFriendPoint);
		MenuObject.Instance.onAddFriend -= new MenuObject.on_FriendUpdate(On_RemoveApplicant);
		MenuObject.Instance.onRemoveApplicant -= new MenuObject.on_FriendUpdate(On_RemoveApplicant);
	}
	
	/// <summary>
	/// Creates one item per entry, named by input position, so the third entry (i = 2) becomes
	/// "Item002"; the grid is repositioned once after all items are added.
	/// </summary>
	public void Init(List<PlayerInfo> friendList)
	{
		// clear data
		m_Items.Clear();

		// instance items
		int i = 0;
		foreach(var tInfo in friendList)
		{
			GameObject tItemObject = Instantiate(m_FriendItemPrefab) as GameObject;
			FriendRequestItem tFriendItem = tItemObject.GetComponent<FriendRequestItem>();
			tItemObject.transform.parent = m_Grid.transform;
			tItemObject.transform.localScale = Vector3.one;
			tItemObject.transform.localPosition = Vector3.zero;
			tItemObject.name = string.Format("Item{0:000}", i);
			// Linking each item to the draggable panel lets a drag that starts on an item scroll
			// the list.
			tItemObject.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;
			
			tFriendItem.Set(tInfo);

			m_Items.Add(tFriendItem);

			i++;
		}
		
		// reposition
		m_Grid.Reposition();
	}

	private void AcceptAllDelegate(GameObject obj)
	{
	}

	private void RejectAllDelegate(GameObject obj)
	{
	}

	private void ExtendDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
		PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
		Panel_TopUI.Instance.SetTab(7);
	}

	// update friend list
	private void On_UpdateFriendPoint()
	{
		m_FriendPointText.text = PlayerInfomation.Instance.FriendPoint.ToString();
	}
	/// <summary>
	/// The empty-list hint follows the applicant dictionary's count, not m_Items; for 12 friends
	/// and a maximum of 30 the label reads "12/30".
	/// </summary>
	private void On_UpdateFriend()
	{
		m_FriendNumText.text = string.Format("{0}/{1}", PlayerInfomation.Instance.FriendDict.Count, PlayerInfomation.Instance.FriendMaxNum);
		//（申请）是否显示空列表提示
		NGUITools.SetActive (m_NoRequest, PlayerInfomation.Instance.FriendApplicantDict.Values.Count == 0);
	}

	/// <summary>
	/// An ID that matches no item changes nothing. The break is required: going on with the foreach
	/// after Remove would throw, because the list was changed during enumeration.
	/// </summary>
	private void On_RemoveApplicant(string charaID)
	{
		foreach (var item in m_Items) 
		{
			if (item.Info.ID == charaID)
			{
				m_Items.Remove(item);
				
				Destroy(item.gameObject);
				item.gameObject.transform.parent = null;
				
				m_Grid.Reposition();

				break;
			}
		}
	}
}
