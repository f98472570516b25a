/*
 * Event screen that lists area buttons, shows the selected area in a Panel_Activity_Info, and
 * reacts to server events for event data, rank and combat start. Start sends a rank request and
 * subscribes four MenuObject handlers, which OnDestroy removes. The rank reply then refreshes the
 * info panel's points and rank. Area selection goes through AreaClickDelegate, and ShowBigArea
 * picks the first area from the player's event progress. The static eventRewardData is read by
 * Panel_Activity_Info.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_Activity : MonoBehaviour
{
    public static bool isValid = false;
    public static SEventData eventData = new SEventData();
    public static vectorEventPointReward eventRewardData = new vectorEventPointReward();
    [SerializeField] private Panel_Activity_Info m_InfoPanel;
    public static bool isInActivity;
    [SerializeField] List<QuestArea> m_AreaBtn;
    private int m_CurrentMapID = 0;
    [SerializeField] NGUITexture m_ImageEvent;
    [SerializeField] XUIButton m_Leaderboard;

    void Start()
    {
        // Forces normal mode, so Panel_Activity_Info.StartClickDelegate charges Hope instead of
        // HardHope.
        Panel_Quest.Model = false;
        Panel_TopUI.Instance.SetBackPanel("Quest_Panel");
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestEventRank());
        foreach(QuestArea item in m_AreaBtn)
        {
            item.GetComponent<XUIButton>().AddClickDelegate(AreaClickDelegate);
        }

        MenuObject.Instance.onGetEventData += OnGetEventData;
        MenuObject.Instance.onCombatStartFailed += On_CreateMissionGameFailed;
        MenuObject.Instance.onGetEventRank += OnGetEventRank;
        MenuObject.Instance.onCombatStart += On_CombatStart;

        ShowBigArea(PlayerInfomation.Instance.EventMapID);
        isInActivity = true;

        ResourceManager.LoadTexture(m_ImageEvent, "EventPost");
        m_Leaderboard.AddClickDelegate(LeaderboardClickDelegate);
    }

    /// <summary>
    /// Opens the event page at most once per day of the year, tracked under the EVENT_TIME
    /// preference.
    /// </summary>
    private void OnStart()
    {
        if (PlayerPrefs.HasKey("EVENT_TIME"))
        {
            if(PlayerPrefs.GetInt("EVENT_TIME") == SyncTime.Now.DayOfYear)
                return;

        }
        Browser.Open(GameEnum.PROMO_URL + "event_main.html");
        PlayerPrefs.SetInt("EVENT_TIME", SyncTime.Now.DayOfYear);
        PlayerPrefs.Save();
    }

    void OnDestroy()
    {
        MenuObject.Instance.onGetEventData -= OnGetEventData;
        MenuObject.Instance.onCombatStartFailed -= On_CreateMissionGameFailed;
        MenuObject.Instance.onGetEventRank -= OnGetEventRank;
        MenuObject.Instance.onCombatStart -= On_CombatStart;
    }

    /// <summary>
    /// Panel_Activity_Info.StartClickDelegate hides the top UI and deactivates an ancestor object
    /// before friend selection. After a failed start, this object and the top UI are shown again.
    /// </summary>
    void On_CreateMissionGameFailed()
    {
        gameObject.SetActive(true);
        Panel_TopUI.Instance.Show(0f);
    }

    void On_CombatStart(int mapID)
    {
        PanelManagerCtrl.BringIn("Ingame_Panel", SwitchType.Fade);
        Panel_TopUI.Instance.Hide(0.5f);
    }

    void OnGetEventRank(int rank)
    {
        m_InfoPanel.UpdatePlayerInfo();
        m_InfoPanel.UpdateRank(rank);
    }

    void LeaderboardClickDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("EventRanking_Dlg");
    }

    void AreaClickDelegate(GameObject obj)
    {
        QuestArea area = obj.GetComponent<QuestArea>();
        // Repeated clicks on the current area skip re-initialising the info panel. m_CurrentMapID
        // starts at 0, so any nonzero first selection initialises it.
        if(m_CurrentMapID != area.mapID)
        {
            m_CurrentMapID = area.mapID;
            m_InfoPanel.Init(area.mapID);
        }
    }

    /// <summary>
    /// Only isValid is used. The parameters shadow the static fields of the same names, and this
    /// handler leaves those fields unchanged.
    /// </summary>
    void OnGetEventData(SEventData data, vectorEventPointReward eventRewardData, bool isValid)
    {
        if(!isValid)
        {
            PanelManagerCtrl.ShowPopup("Event is Over", OnEventOver);
        }
    }
    /// <summary>
    /// bigAreaID is not read; progress comes from PlayerInfomation.Instance.EventMapID. If that is
    /// 0, every button is locked and then slot 0 is reopened. Otherwise buttons whose mapID is at
    /// most the event level's BaseID are enabled. For example, BaseID 2 over mapIDs 1, 2, 3 enables
    /// the first two and selects slot 1.
    /// </summary>
    void ShowBigArea(int bigAreaID)
    {
        int index = 0;
        for (int i = 0; i < m_AreaBtn.Count; i++)
        {
            if(PlayerInfomation.Instance.EventMapID == 0)
            {
                m_AreaBtn[i].Set(false, false);
                continue;
            }

            int lastBaseID = DataManager.Instance.LevelData[PlayerInfomation.Instance.EventMapID].BaseID;
            if(m_AreaBtn[i].mapID <= lastBaseID)
            {
                m_AreaBtn[i].Set(true, false);
                index = i;
            }
            else
            {
                m_AreaBtn[i].Set(false, false);
            }

        }

        if(PlayerInfomation.Instance.EventMapID == 0)
        {
            m_AreaBtn[0].Set(true, false);
        }

        // If no button qualifies, index stays 0 and slot 0 is selected even though it was set
        // locked.
        AreaClickDelegate(m_AreaBtn[index].gameObject);
        m_AreaBtn[index].gameObject.GetComponent<NGUICheckbox>().isChecked = true;
    }

    void OnEventOver(PopupEndResult res)
    {
        if(res == PopupEndResult.OK)
            PanelManagerCtrl.MoveBack();
    }
}
