/*
 * Detail panel for event areas. It lists one area's levels, shows the event points and cost of the
 * selected level, summarises the player's points, rank and next reward, and starts a mission. Init
 * fills the buttons and selects a slot through ListItemClickDelegate, which sets SelectMapID via
 * ShowDetail. StartClickDelegate later reads that ID. Starting checks energy, may open friend
 * selection, and ends in On_SelectFriend, which sends the mission request whose reply
 * Panel_Activity handles.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_Activity_Info : MonoBehaviour
{
    [SerializeField] XUIButton m_StartBtn;
    [SerializeField] List<XUIButton> m_ListButton;
    [SerializeField] NGUILabel m_TitleText;
    [SerializeField] NGUILabel m_EPText;
    [SerializeField] NGUILabel m_RankText;
    [SerializeField] NGUILabel m_Require;
    [SerializeField] NGUILabel m_GetNextEP;
    [SerializeField] NGUILabel m_Hope;

    [SerializeField] BagItem    m_bagItem;

    public int SelectMapID;

    /// <summary>
    /// Static, so the rank last stored by UpdateRank stays readable after this panel is destroyed.
    /// </summary>
    public static int m_CurrentRank = 0;

    void Start()
    {
        foreach (XUIButton item in m_ListButton)
        {
            item.AddClickDelegate(ListItemClickDelegate);
        }
        m_StartBtn.AddClickDelegate(StartClickDelegate);

        UpdatePlayerInfo();
    }

    void ListItemClickDelegate(GameObject _Object)
    {
        QuestArea area = _Object.GetComponent<QuestArea>();
        ShowDetail(area.mapID);
    }

    void ShowDetail(int mapID)
    {
        SelectMapID = mapID;

        LevelData data = DataManager.Instance.LevelData[mapID];
        m_GetNextEP.text = string.Format(StringLoc.Loc("tEarnOfEP"), data.EventPoint);
        m_Hope.text = DataManager.Instance.LevelData[mapID].Hope.ToString();
    }

    public void UpdatePlayerInfo()
    {
        m_EPText.text = PlayerInfomation.Instance.EventPoint.ToString();
        // Picks the first reward tier whose eventPoint is strictly above the player's points. With
        // tiers 100, 300 and 600 and 300 points, it picks 600. If the player is past every tier,
        // nextIndex stays 0 and the first tier is shown. eventRewardData needs at least one entry.
        int nextIndex = 0;
        for (int i = 0; i < Panel_Activity.eventRewardData.Count; i++)
        {
            SEventPointReward temp = (SEventPointReward)Panel_Activity.eventRewardData[i];
            if (temp.eventPoint > PlayerInfomation.Instance.EventPoint)
            {
                nextIndex = i;
                break;
            }
        }

        SEventPointReward data = (SEventPointReward)Panel_Activity.eventRewardData[nextIndex];
        m_Require.text = string.Format(StringLoc.Loc("tEarnNextEp"), data.eventPoint);

        // Item rewards take precedence, then gold, coin and crystal. Each currency is shown as a
        // bag item with a fixed item ID. If none is set, m_bagItem keeps its previous content.
        if (data.RewardItems.Count > 0)
        {
            SRewardItem sRewardI = (SRewardItem)data.RewardItems[0];
            m_bagItem.Set(sRewardI.itemID, sRewardI.count);
        }
        else if (data.gold != 0)
        {            
            m_bagItem.Set(100000, data.gold);
        }
        else if (data.coin != 0)
        {
            m_bagItem.Set(99999, data.coin);
        }
        else if (data.crystal != 0)
        {
            m_bagItem.Set(100002, data.crystal);
        }
    }

    public void UpdateRank(int rand)
    {
        m_CurrentRank = rand;
        m_RankText.text = rand.ToString();
    }

    void PrizeClickDelegate(GameObject obj)
    {
    }

    void StartClickDelegate(GameObject obj)
    {
        // The cost follows Panel_Quest.Model, which Panel_Activity.Start sets to false.
        int thispar = Panel_Quest.Model? DataManager.Instance.LevelData[SelectMapID].HardHope: DataManager.Instance.LevelData[SelectMapID].Hope;

        if (PlayerInfomation.Instance.Energy < thispar)
        {
            BrabevikInit.ShowFrame("HopeEmpty");
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tInsufficienthope"), GoToEnergyAdd_Dlg);
            return;
        }

        // With friends, the send waits until Panel_FriendSelect calls On_SelectFriend. Otherwise
        // it is sent at once with no friend.
        if (PlayerInfomation.Instance.FriendDict.Count > 0)
        {
            PanelManagerCtrl.ShowDialog("FriendSelect_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_FriendSelect>("FriendSelect_Dlg").onSelectFinish = On_SelectFriend;
            Panel_TopUI.Instance.Hide(0);
            transform.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            On_SelectFriend(null);
        }
    }

    void On_SelectFriend(PlayerInfo info)
    {
        // An empty ID is sent when no friend was chosen.
        string id = string.Empty;
        if(info != null)
            id = info.ID;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.CreateMissionGame(SelectMapID, 0, id));
        PanelManagerCtrl.ShowWait();
    }



    /// <summary>
    /// Only the OK result opens the energy dialog; any other result does nothing.
    /// </summary>
    void GoToEnergyAdd_Dlg(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowDialog("EnergyAdd_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg").Set(30001);            
        }
    }
    
	/// <summary>
	/// A level counts as unlocked when its ID is at most EventMapID, and as new when the two are
	/// equal.
	/// </summary>
	public void Init(int baseID)
    {
        List<LevelData> _Datas = new List<LevelData>();
        foreach (KeyValuePair<int, LevelData> item in DataManager.Instance.LevelData)
        {
            if (item.Value.BaseID == baseID)
                _Datas.Add(item.Value);
        }

        int index = 0;
        int selectMapID = 0;
        for (int i = 0; i < m_ListButton.Count; i++)
        {
            QuestArea area = m_ListButton[i].GetComponent<QuestArea>();
            if (i < _Datas.Count)
            {
                area.SetID(_Datas[i].Id);
                bool compareUnLock = PlayerInfomation.Instance.EventMapID >= _Datas[i].Id;
                bool compareNew = PlayerInfomation.Instance.EventMapID == _Datas[i].Id;
                // With EventMapID 0, no level compares as unlocked, so slot 0 is forced to be
                // unlocked and new.
                if(PlayerInfomation.Instance.EventMapID == 0 && i==0)
                    compareUnLock = true;
                if(PlayerInfomation.Instance.EventMapID == 0 && i==0)
                    compareNew = true;
                area.Set(true, compareNew);
                m_ListButton[i].GetComponent<XUIButton>().isEnabled = compareUnLock;

                // index ends at the last slot whose ID is at most EventMapID. For example,
                // EventMapID 1003 over IDs 1001, 1002, 1004 enables and selects slot 1. If no slot
                // qualifies, slot 0 is selected.
                if (_Datas[i].Id <= PlayerInfomation.Instance.EventMapID)
                {
                    index = i;
                    selectMapID = _Datas[i].Id;
                }
            }
            else
            {
                area.Set(false, false);
            }
        }

        m_ListButton[index].GetComponent<NGUICheckbox>().isChecked = true;
        ListItemClickDelegate(m_ListButton[index].gameObject);
	}

    /// <summary>
    /// Clears Panel_Quest.ShowLevel in both branches. It opens the level-up reward dialog only when
    /// reward data exists for the player's current level.
    /// </summary>
    void OnStart()
    {
        if(Panel_Quest.ShowLevel)
        {
            if (DataManager.Instance.LevelupRewardData.ContainsKey(PlayerInfomation.Instance.Level))
            {
                PanelManagerCtrl.ShowDialog("LevelUpReward_Dlg");
                Panel_Quest.ShowLevel = false;
            }
            else
            {
                Panel_Quest.ShowLevel = false;
            }
        }
    }
}
