/*
 * Shows the player's friend code, how many times it was used, and a grid of reward entries, with a
 * button that opens the invite info panel. Start subscribes UpdateFriendCodeInfo to the menu
 * singleton's invite-count event and OnDestroy removes it, so the labels refresh on count changes
 * only while the panel exists. CreateReward builds the grid once from the reward-count table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Panel_InviteHome : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_InviteTitle;
    
    [SerializeField]
    NGUILabel m_InviteFriendNum;

    [SerializeField]
    NGUIGrid m_Grid;

    [SerializeField]
    GameObject m_PrefabFriendCode;

    [SerializeField]
    XUIButton m_InviteNow;

    private void Start()
    {
        Panel_TopUI.Instance.SetBackPanel(string.Empty);
        
        m_InviteNow.AddClickDelegate(InviteNowDelegate);
        // This subscription must be paired with the removal in OnDestroy; otherwise the long-lived
        // singleton keeps calling into a destroyed panel.
        MenuObject.Instance.onInviteCountUpdate += UpdateFriendCodeInfo;
        UpdateFriendCodeInfo();
        CreateReward();
    }
	
	private void OnDestroy()
	{
		MenuObject.Instance.onInviteCountUpdate -= UpdateFriendCodeInfo;
	}

    private void CreateReward()
    {
        foreach (KeyValuePair<int, FriendCodeRewardCountData> pair in DataManager.Instance.FriendCodeRewardCountData)
        {
            FriendCodeRewardCountData friendCode = pair.Value;
            // A RewardType from 99999 through 100008 goes to the bag-item path, 1 builds a card
            // entry, and any other type adds nothing.
            if (friendCode.RewardType > 99998 && friendCode.RewardType < 100009)
            {
                CreateRewardBagitem(friendCode);
            }
            else if (friendCode.RewardType == 1)
            {
                CreateReardCard(friendCode);
            }
        }

        // Reposition runs once, after all children are parented, so the grid lays them out
        // together.
        m_Grid.Reposition();
    }

    private void CreateReardCard(FriendCodeRewardCountData friendCode)
    {
        GameObject tNewObj = Instantiate(m_PrefabFriendCode) as GameObject;
        // Parenting first and then resetting local position and scale makes each entry start at
        // the grid origin at unit size before Reposition.
        tNewObj.transform.parent = m_Grid.transform;
        tNewObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        tNewObj.transform.localScale = Vector3.one;

        tNewObj.GetComponent<InviteItem>().Set(friendCode);
    }

    private void CreateRewardBagitem(FriendCodeRewardCountData friendCode)
    {

    }

    private void InviteNowDelegate(GameObject tObject)
    {
        PanelManagerCtrl.BringIn("InviteInfo_Panel", SwitchType.Move);
    }

    private void UpdateFriendCodeInfo()
    {
        m_InviteTitle.text = String.Format(StringLoc.Loc("UI_InviteTitle"), PlayerInfomation.Instance.Friendcode.ToString());
        m_InviteFriendNum.text = string.Format(StringLoc.Loc("UI_InviteFriendNum"), PlayerInfomation.Instance.Usedfriendcodecount);
    }
}
