/*
 * One row of the mission dialog, bound to an SMissionControlInfo through Set. Set looks up the
 * mission's DayMissionData by id and the player's track record by dbID. init then refreshes the
 * description, reward, progress, totals, button state and search button. The action button accepts
 * a mission that has no track record and commits one waiting for commit. Update ticks a countdown
 * to the mission's end time every frame.
 */
using UnityEngine;
using System;

public class MissionItem : MonoBehaviour
{
    [SerializeField]
    private XUIButton m_Search;   
    [SerializeField]
    private NGUILabel m_BtnLabel;
    [SerializeField]
    private NGUILabel m_Complete;
    [SerializeField]
    private BagItem m_Bagitem;
    [SerializeField]
    private NGUILabel m_RamainTime;
    [SerializeField]
    private NGUILabel m_State;
    [SerializeField]
    private NGUILabel m_MissionName;
    [SerializeField]
    private NGUILabel m_MissionTotal;
    [SerializeField]
    private XUIButton m_GetBtn;

    public SMissionControlInfo m_SMissionControlInfo;
    /// <summary>
    /// Stays null until the player has a track record for this mission. Set never clears it, which
    /// is why Updata resets it before calling Set.
    /// </summary>
    public SMissionTrackInfo m_SMissionTrackInfo;
    public DayMissionData m_DayMissionData;
    /// <summary>
    /// Copied from the control info's endTime in init; a value of 0 turns off the countdown in
    /// Update.
    /// </summary>
    private long m_Onlinetime;

    void Start()
    {
        m_GetBtn.AddClickDelegate(GetReward);
        m_Search.AddClickDelegate(SearchInfo);

    }


    /// <summary>
    /// Hours are shown as total hours, so 26h 5m left reads "26:05:00"; zero or negative time shows
    /// "00:00:00".
    /// </summary>
    void Update()
    {
        if(m_SMissionControlInfo != null && m_Onlinetime != 0)
        {
            TimeSpan left = SyncTime.GetLeftTime(m_Onlinetime);
            if(left.TotalSeconds > 0)
            {
                m_RamainTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds); 
            }
            else
            {
                m_RamainTime.text = string.Format("{0:00}:{1:00}:{2:00}", "00", "00", "00"); 
            }
            
        }
    }

    /// <summary>
    /// Sends a commit only when the tracked state is WAITCOMMIT; DOING and COMMITTED do nothing.
    /// Without a track record it sends an accept, and only while left is above 0. Set must have run
    /// first, because both branches read m_SMissionControlInfo.
    /// </summary>
    void GetReward(GameObject tObject)
    {
        if (m_SMissionTrackInfo != null && PlayerInfomation.Instance.MissionInfo.ContainsKey(m_SMissionControlInfo.dbID))
        {
            if (m_SMissionTrackInfo.state.Get() == Protocol.MISSIONTTEACK_DOING)
            {

            }
            else if (m_SMissionTrackInfo.state.Get() == Protocol.MISSIONTTEACK_WAITCOMMIT)
            {
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.CommitMissionRequest(m_SMissionTrackInfo.dbID));
            }
            else if (m_SMissionTrackInfo.state.Get() == Protocol.MISSIONTTEACK_COMMITTED)
            {

            }


        }
        else
        {
            if (m_SMissionControlInfo.left > 0)
            {
                PanelManagerCtrl.ShowWait();
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.AcceptMissionRequest(m_SMissionControlInfo.dbID));
            }
        }

    }

    /// <summary>
    /// Acts only on descriptions with a %s placeholder. A card mission opens the card detail and
    /// focuses its area when Area is not 0. A map mission turns contentID into a level ID by
    /// multiplying by 10 (contentID 12 gives 120). It opens that level only if the player's current
    /// BaseID has reached it; otherwise it shows a popup.
    /// </summary>
    void SearchInfo(GameObject tObject)
    {
        if(!m_DayMissionData.Description.Contains("%s"))
        {
            return;
        }
        if (m_DayMissionData.MissionType == (byte)MissionType.DKT_MISSIONTYPE_GETCARD)
        {
            PanelManagerCtrl.ShowDialog("CardDetailMap_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_CardInMap>("CardDetailMap_Dlg").Set(new CardInfo(m_SMissionControlInfo.contentID));
            if (DataManager.Instance.CardData[m_SMissionControlInfo.contentID].Area != 0)
            {
                PanelManagerCtrl.GetDialogComponent<Panel_CardInMap>("CardDetailMap_Dlg").UpdateContent(DataManager.Instance.CardData[m_SMissionControlInfo.contentID].Area);
            }
            
        }
        else if (m_DayMissionData.MissionType == (byte)MissionType.DKT_MISSIONTYPE_PVEMAP)
        {
            int BaseID = DataManager.Instance.LevelData[PlayerInfomation.Instance.MissionState].BaseID;

            if (BaseID >= m_SMissionControlInfo.contentID * 10)
            {
                if (!DataManager.Instance.LevelData.ContainsKey(m_SMissionControlInfo.contentID * 10))
                {
                    PanelManagerCtrl.ShowPopup(" not have this map ID:" + m_SMissionControlInfo.contentID * 10, null);
                }
                else
                {
                    // The mission dialog is destroyed before entering the map, so it is gone when
                    // the quest panel opens the level.
                    PanelManagerCtrl.DestroyDialog("Mission_Dlg");
                    PanelManagerCtrl.GetPanelComponent<Panel_Quest>("Quest_Panel").IntoMap(m_SMissionControlInfo.contentID * 10);
                }

            }
            else
            {
                PanelManagerCtrl.ShowPopup("the map id close", null);
            }
        }

    }

    /// <summary>
    /// DayMissionData must contain the control info's id; init relies on m_DayMissionData being
    /// set.
    /// </summary>
    public void Set(SMissionControlInfo info)
    {
        m_SMissionControlInfo = info;
        m_DayMissionData = DataManager.Instance.DayMissionData[m_SMissionControlInfo.id];
        if(PlayerInfomation.Instance.MissionInfo.ContainsKey(m_SMissionControlInfo.dbID))
        {
            m_SMissionTrackInfo = PlayerInfomation.Instance.MissionInfo[m_SMissionControlInfo.dbID];
        }
        init();
    }

    /// <summary>
    /// m_Onlinetime is set first so that the next Update already counts down to the new end time.
    /// </summary>
    private void init()
    {
        m_Onlinetime = m_SMissionControlInfo.endTime;
        PraseDes();
        m_Bagitem.Set(m_DayMissionData.MissionReward, m_DayMissionData.MissionRewardNum);
        UpdateTotalNum();
        UpdateStateNum();
        UpdateState();
        UpdateSearch();
    }


    /// <summary>
    /// The search button is shown only for card-collection missions.
    /// </summary>
    private void UpdateSearch()
    {
        NGUITools.SetActive(m_Search.gameObject, false);
        if(m_DayMissionData.MissionType == (byte)MissionType.DKT_MISSIONTYPE_GETCARD)
        {
            NGUITools.SetActive(m_Search.gameObject, true);
        }
    }

    /// <summary>
    /// The plain description is set first, so mission types other than the two handled keep their
    /// text unchanged, placeholder included.
    /// </summary>
    private void PraseDes()
    {
        m_MissionName.text = m_DayMissionData.Description;
        if (m_DayMissionData.Description.Contains("%s"))
        {
            if (m_DayMissionData.MissionType == (byte)MissionType.DKT_MISSIONTYPE_GETCARD)
            {
              ParseCardName();
            }
            else if (m_DayMissionData.MissionType == (byte)MissionType.DKT_MISSIONTYPE_PVEMAP)
            {
                ParseMapName();
            }
        }
    }

    /// <summary>
    /// A known card's name replaces %s in orange; an unknown ID falls back to "Monster ID" followed
    /// by the number.
    /// </summary>
    private void ParseCardName()
    {
        int iID = m_SMissionControlInfo.contentID;
        string info = iID.ToString();
        if(DataManager.Instance.CardData.ContainsKey(iID))
        {
            info = DataManager.Instance.CardData[iID].Name;
            m_MissionName.text = m_DayMissionData.Description.Replace("%s", "[ff7B00]" + info + "[-]");
        }
        else
        {
            m_MissionName.text = m_DayMissionData.Description.Replace("%s", "Monster ID" + info);
        }
    }

    /// <summary>
    /// Uses the same ×10 level mapping as SearchInfo: contentID 7 looks up level 70. An unknown
    /// level shows the raw number with no colour.
    /// </summary>
    private void ParseMapName()
    {
        int iID = m_SMissionControlInfo.contentID;
        iID = iID * 10;
        string info = iID.ToString();
        if (DataManager.Instance.LevelData.ContainsKey(iID))
        {
            info = DataManager.Instance.LevelData[iID].Name;
            m_MissionName.text = m_DayMissionData.Description.Replace("%s","[ff7B00]" + info + "[-]");
        }
        else
        {
            m_MissionName.text = m_DayMissionData.Description.Replace("%s", info);
        }
    }

    /// <summary>
    /// The argument is not used; the record is read again from MissionInfo by dbID, which must
    /// already contain that key.
    /// </summary>
    public void SetSMissionTrackInfo(SMissionTrackInfo SMissionTrackInfo)
    {
        m_SMissionTrackInfo = PlayerInfomation.Instance.MissionInfo[m_SMissionControlInfo.dbID];
        init();
    }

    /// <summary>
    /// Clearing the cached data makes Set look everything up again, so a track record that has left
    /// MissionInfo is not kept.
    /// </summary>
    public void Updata()
    {
        m_SMissionTrackInfo = null;
        m_DayMissionData = null;
        Set(m_SMissionControlInfo);
    }

    /// <summary>
    /// For example, nowCount 3 and MissionNumber 5 show "3/5"; an untracked mission shows "0/5".
    /// </summary>
    private void UpdateStateNum()
    {
        if(m_SMissionTrackInfo != null && PlayerInfomation.Instance.MissionInfo.ContainsKey(m_SMissionControlInfo.dbID))
        {
            m_State.text = string.Format("{0}/{1}",m_SMissionTrackInfo.nowCount.ToString(), m_DayMissionData.MissionNumber.ToString());
        }
        else
        {
            m_State.text = string.Format("{0}/{1}", "0", m_DayMissionData.MissionNumber.ToString());
        }
    }
    private void UpdateTotalNum()
    {
        m_MissionTotal.text = string.Format(StringLoc.Loc("tTotalMissionState"), m_SMissionControlInfo.left.ToString(), m_SMissionControlInfo.maxNum.ToString());
    }
    /// <summary>
    /// The button is shown and "completed" hidden first, then each state adjusts them. DOING shows
    /// a disabled button, WAITCOMMIT an enabled one, and COMMITTED swaps in the completed label. An
    /// untracked mission's button is enabled only while left is above 0.
    /// </summary>
    public void UpdateState()
    {
        NGUITools.SetActive(m_GetBtn.gameObject, true);
        NGUITools.SetActive(m_Complete.gameObject,false);
        if(m_SMissionTrackInfo!=null && PlayerInfomation.Instance.MissionInfo.ContainsKey(m_SMissionControlInfo.dbID))
        {
            m_BtnLabel.text = StringLoc.Loc("tShenqing"); 
            if (m_SMissionTrackInfo.state.Get() == Protocol.MISSIONTTEACK_DOING)
            {
                 m_BtnLabel.text = StringLoc.Loc("tJingxing");
                 m_GetBtn.isEnabled = false;
            }
            else if (m_SMissionTrackInfo.state.Get() == Protocol.MISSIONTTEACK_WAITCOMMIT)
            {
                m_BtnLabel.text = StringLoc.Loc("tWancheng");
                m_GetBtn.isEnabled = true;
            }
            else if (m_SMissionTrackInfo.state.Get() == Protocol.MISSIONTTEACK_COMMITTED)
            {
                NGUITools.SetActive(m_GetBtn.gameObject, false);
                NGUITools.SetActive(m_Complete.gameObject,true);
            }
        }
        else
        {
            NGUITools.SetActive(m_GetBtn.gameObject, true);
            NGUITools.SetActive(m_Complete.gameObject,false);
            m_BtnLabel.text = StringLoc.Loc("tShenqing");
            if (m_SMissionControlInfo.left > 0)
            {
                m_GetBtn.isEnabled = true;
            }
            else
            {
                m_GetBtn.isEnabled = false;
            }
        }
       
    }

}
