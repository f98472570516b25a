/*
 * Builds the friend list screen. Start creates one row per entry in the player's friend
 * dictionary, then keeps the screen in sync through menu events for friend, friend-point and
 * removal updates. Rows are tracked in m_Items, so a removal can find and destroy the matching row
 * by ID. The empty-list notice, the friend count against the maximum, the applicant badge and the
 * request button state all come from the player info singleton. The remaining buttons open
 * neighbouring panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_FriendHome : MonoBehaviour
{
    [SerializeField]
    XUIButton m_AddFriendBtn;

    [SerializeField]
    XUIButton m_InviteBtn;

    [SerializeField]
    XUIButton m_RequestBtn;

    [SerializeField]
    GameObject m_NewGroup;

    [SerializeField]
    NGUILabel m_NumText;

    [SerializeField]
    NGUILabel m_FriendNumInfo;

    [SerializeField]
    NGUILabel m_FriendPointText;

    [SerializeField]
    NGUILabel m_FriendNumText;

    [SerializeField]
    XUIButton m_ExtendBtn;

    [SerializeField]
    GameObject m_FriendItemPrefab;

    [SerializeField]
    NGUIGrid m_Grid;

    [SerializeField]
    NGUIDraggablePanel m_Panel;

    List<FriendItem> m_Items = new List<FriendItem>();

    void Start()
    {
        m_AddFriendBtn.AddClickDelegate(AddBtnDelegate);
        m_RequestBtn.AddClickDelegate(RequestBtnDelegate);
        m_ExtendBtn.AddClickDelegate(ExtendDelegate);
        m_InviteBtn.AddClickDelegate(InviteDelegate);

        Init(new List<PlayerInfo>(PlayerInfomation.Instance.FriendDict.Values));
        // Clears the top UI back target; InviteDelegate sets it to this panel before opening the
        // invite screen.
        Panel_TopUI.Instance.SetBackPanel(string.Empty);

        // The handlers run once directly, so the labels are filled before the first event arrives.
        On_UpdateFriend();
        On_UpdateFriendPoint();
        MenuObject.Instance.onUpdateFriend += On_UpdateFriend;
		MenuObject.Instance.onUpdateFriendPoint += On_UpdateFriendPoint; 
        MenuObject.Instance.onRemoveFriend += On_RemoveFriend;
    }

    void OnDestroy()
    {
        MenuObject.Instance.onUpdateFriend -= On_UpdateFriend;
        MenuObject.Instance.onUpdateFriendPoint -= On_UpdateFriendPoint;
        MenuObject.Instance.onRemoveFriend -= On_RemoveFriend;
    }
     
    public void Init(List<PlayerInfo> friendList)
    {
        m_Items.Clear();
        int i = 0;
        foreach (PlayerInfo info in friendList)
        {
            // Each row is parented under the grid with unit scale and zero position, then linked
            // to the draggable panel so that dragging a row scrolls the list.
            GameObject game = Instantiate(m_FriendItemPrefab) as GameObject;
            FriendItem item = game.GetComponent<FriendItem>();
            game.transform.parent = m_Grid.transform;
            game.transform.localScale = Vector3.one;
            game.transform.localPosition = Vector3.zero;
            // Zero-padded names such as Item007 compare in the same order as their indexes.
            game.name = string.Format("Item{0:000}", i);
            game.GetComponent<NGUIDragPanelContents>().draggablePanel = m_Panel;
            item.Set(info);
            m_Items.Add(item);
            i++;
        }

        m_Grid.Reposition();
        m_FriendNumText.text = string.Format("{0}/{1}", friendList.Count, PlayerInfomation.Instance.FriendMaxNum);
        ShowFriendsInfo();
    }

    void AddBtnDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("FriendSearch_Panel", SwitchType.Move);
    }

    void RequestBtnDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("FriendRequest_Panel", SwitchType.Move);
    }

    void InviteDelegate(GameObject obj)
    {
        Panel_TopUI.Instance.SetBackPanel("FriendHome_Panel");
        PanelManagerCtrl.BringIn("InviteHome_Panel", SwitchType.Move);
    }

    void ExtendDelegate(GameObject obj)
    {
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
        Panel_TopUI.Instance.SetTab(7);
    }

	void On_UpdateFriendPoint()
	{
		m_FriendPointText.text = PlayerInfomation.Instance.FriendPoint.ToString();
	} 

	void On_UpdateFriend()
    {
        // The applicant count drives the badge, its number and whether the request button can be
        // pressed; with 0 the badge is hidden and the button disabled.
        m_FriendNumText.text = string.Format("{0}/{1}", PlayerInfomation.Instance.FriendDict.Count, PlayerInfomation.Instance.FriendMaxNum);
        int num = PlayerInfomation.Instance.FriendApplicantDict.Count;
        m_NewGroup.SetActive(num > 0);
        m_NumText.text = num.ToString();

        m_RequestBtn.isEnabled = !(num == 0);
    }

    void On_RemoveFriend(string charaID)
    {
        foreach (FriendItem item in m_Items)
        {
            if (item.Info.ID == charaID)
            {
                // The loop breaks right after Remove, because continuing to enumerate a modified
                // List would throw.
                m_Items.Remove(item);
                Destroy(item.gameObject);
                // Destroy takes effect at the end of the frame, so the row is also unparented here
                // to keep the following Reposition from laying it out.
                item.gameObject.transform.parent = null;
                m_Grid.Reposition();
                break;
            }
        }
        ShowFriendsInfo();
    }

    void ShowFriendsInfo()
    {
        // The notice is visible only when no rows remain.
        NGUITools.SetActive(m_FriendNumInfo.gameObject, m_Items.Count == 0);
    }
}
