/*
 * Runs a quest map screen: a zoomable big map of areas, a small map per area whose buttons pick a
 * map, and a normal/hard mode toggle kept in the static Model flag. Start registers combat
 * callbacks on MenuObject, loads both backgrounds, wires every button, and may skip straight to
 * the small map of the last played area. Clicking a big area tweens m_MapPic to that area's zoom
 * point. The tween's finish handler then opens the small map, where area buttons set the info
 * panel's selected map. The start button runs a chain of checks, then friend selection, then a
 * create-mission request; a success callback switches to the in-game panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Panel_Quest : MonoBehaviour
{
    /// <summary>
    /// False selects normal mode and true hard mode: GetModelType turns it into 0 or 1, and the
    /// background alphas follow it. It is static, so the mode outlives this panel instance and the
    /// static last-map and mission-state helpers can read it.
    /// </summary>
    static public bool Model = false;
    static public int ShowMapID = 0;
    /// <summary>
    /// True while the whole big map is shown, false once zoomed into an area; OnTweenFinish and
    /// OnTweenFinish1 read it to choose which panel to show after a zoom tween ends.
    /// </summary>
    bool m_IsGlobal = true;

    /// <summary>
    /// Set from outside; OnStart uses it once to offer the level-up reward dialog, then clears it
    /// whether or not reward data exists.
    /// </summary>
    static public bool ShowLevel = false;

    [SerializeField] NGUILabel m_SystemTime;
    [SerializeField] Panel_AreaInfo m_InfoPanel;
    [SerializeField] List<QuestArea> m_AreaBtn;
    [SerializeField] List<QuestBigArea> m_BigArea;
    [SerializeField] List<Transform> m_SmallAreaGroup;
    int m_CurrentMapID = 0;
    /// <summary>
    /// 1-based ID of the zoomed area; m_BigArea and m_SmallAreaGroup are indexed with m_BigAreaID -
    /// 1, so both lists must be ordered by area ID starting at 1.
    /// </summary>
    int m_BigAreaID = 0;
    /// <summary>
    /// Friendship points to announce once combat starts: On_SelectFriend sets 30 when a friend was
    /// picked and 0 when none was.
    /// </summary>
    int m_GetFriendPoint = 0;

    [SerializeField] Transform m_BossVFX;
    [SerializeField] Transform m_VFXHolder;

    /// <summary>
    /// m_MapPic is the map art that gets tweened; m_MapSmallPic is snapped to the same transform,
    /// and the start and goal transforms are the tween endpoints.
    /// </summary>
    [SerializeField] Transform m_MapPic;
    [SerializeField] Transform m_MapSmallPic;
    [SerializeField] Transform m_MapStartPosition;
    [SerializeField] Transform m_MapGoalPosition;

    [SerializeField] XUIButton m_BackBtn;//返回按钮btn
    [SerializeField] XUIButton m_StartBtn;//开始按钮

    [SerializeField] NGUITexture m_NewTexture;
    [SerializeField] MissionModelShowItem m_MissionModelShow;//卡牌挑战

    [SerializeField] GameObject m_BigMapPanel;
    [SerializeField] GameObject m_SmallMapPanel;

    [SerializeField] NGUITexture m_MapTexture;
    [SerializeField] NGUITexture m_MapHardTexture;
    [SerializeField] NGUITexture m_MapTexture1;
    [SerializeField] NGUITexture m_MapHardTexture1;

    [SerializeField] XUIButton m_ModelTypeHard;//转换bigMap类型按钮
    [SerializeField] NGUITexture m_ModelTypeHardTexture;//按钮中的文字贴图
    [SerializeField] NGUITexture m_ModelTypeNormalexture;//按钮中的文字贴图
    [SerializeField] XUIButton m_SmallModelTypeHard;//转换bigMap类型按钮
    [SerializeField] NGUITexture m_SmallModelTypeHardTexture;//按钮中的文字贴图
    [SerializeField] NGUITexture m_SmallModelTypeNormalexture;//按钮中的文字贴图

    [SerializeField] GameObject m_ShowMission;
    [SerializeField] GameObject m_Ponit;
    [SerializeField] GameObject m_ShowVIP;
    [SerializeField] GameObject m_VIPPonit;

    [SerializeField] List<GameObject> m_QuestCardguide;
    [SerializeField] List<GameObject> m_QuestCardguidePoint;

    /// <summary>
    /// InitMap shows the big map and wires buttons before ShwoNextSmallMap runs, because
    /// ShwoNextSmallMap may replace that view at once with the last area's small map and relies on
    /// the area buttons' delegates.
    /// </summary>
    void Start()
    {
        
        Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");

        AddCallBackServerToClient();
        LoadMapBG();
        InitMap();

        ShwoNextSmallMap();

        DoRate();

        ResourceManager.LoadTexture(m_NewTexture, "LobbyButton04");
    }

    /// <summary>
    /// Unsubscribes from the MenuObject singleton so its events stop calling into this destroyed
    /// panel.
    /// </summary>
    private void OnDestroy()
    {
        RemoveCallBackServerToClient();
    }

    private void Update()
    {
        // Refreshes the clock every frame from the synced time with two-digit fields, so 9:05:03
        // is shown as "Time:09:05:03(UTC)".
        System.DateTime nowTime = SyncTime.GetSystemTime();
        m_SystemTime.text = string.Format("Time:{0:00}:{1:00}:{2:00}(UTC)",nowTime.Hour,nowTime.Minute,nowTime.Second);
    }

    /// <summary>
    /// Shows at most one follow-up popup, and only when all client tutorials are closed. The order
    /// is the level-up reward dialog, then the boss reveal, then the new-friend dialog.
    /// </summary>
    private void OnStart()
    {
        if (TutorialManager.Instance.StateFlag != TutorialManager.ClientTutorialState.eClient_CloseAll)
        {
            return;
        }

        if (ShowLevel)
        {
            if (DataManager.Instance.LevelupRewardData.ContainsKey(PlayerInfomation.Instance.Level))
            {
                PanelManagerCtrl.ShowDialog("LevelUpReward_Dlg");
                // The close handler continues to the boss or friend popup afterwards, so those
                // popups wait until the reward dialog is closed instead of stacking on it.
                PanelManagerCtrl.GetDialogComponent<Panel_LevelUpReward>("LevelUpReward_Dlg").OnLevelUpRewardClose += OnLevelUpRewardClose;
                ShowLevel = false;
                return;
            }
            else
            {
                ShowLevel = false;
            }
        }

        if (PlayerInfomation.Instance.NewBoss != null)
        {
            StartCoroutine(ShowBossCoroutine());
        }
        else
        {
            if (PlayerInfomation.Instance.NewFriend != null)
            {
                PanelManagerCtrl.ShowDialog("NewFriend_Dlg");
            }
        }
    }

    /// <summary>
    /// Resolves each map ID to its area by following BaseID, plus one more step when that BaseID is
    /// itself a LevelData key; 0 is treated as 101. It returns true when the first ID's area is
    /// strictly lower, so an area of 2 against an area of 3 gives true, and equal areas give false.
    /// An ID missing from LevelData throws on the first lookup.
    /// </summary>
    bool ComporeMapID(int tarMapID, int DesMapID)
    {
        if (tarMapID == 0)
            tarMapID = 101;
        if (DesMapID == 0)
            DesMapID = 101;

        int tarBID = DataManager.Instance.LevelData[tarMapID].BaseID;
        if (DataManager.Instance.LevelData.ContainsKey(tarBID))
        {
            tarBID = DataManager.Instance.LevelData[tarBID].BaseID;
        }
        int DesBID = DataManager.Instance.LevelData[DesMapID].BaseID;
        if (DataManager.Instance.LevelData.ContainsKey(DesBID))
        {
            DesBID = DataManager.Instance.LevelData[DesBID].BaseID;
        }

        if (tarBID < DesBID)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Big-area buttons zoom in and area buttons select a map. UpdateBigMapData then sets which big
    /// areas can be clicked.
    /// </summary>
    void InitAddDeletage()
    {
        foreach (QuestBigArea area in m_BigArea)
        {
            area.GetComponent<XUIButton>().AddClickDelegate(MapClickDelegate);
        }
        foreach (QuestArea area in m_AreaBtn)
        {
            area.GetComponent<XUIButton>().AddClickDelegate(AreaClickDelegate);
        }
        UpdateBigMapData();
        m_BackBtn.AddClickDelegate(BackClickDelegate);
        m_StartBtn.AddClickDelegate(StartClickDelegate);
        InitSwitchMapBtn();
    }

    /// <summary>
    /// The mode buttons are shown and given click delegates only once MissionState reaches
    /// GameEnum.StartHardMission; below that they are hidden and get no delegate, so hard mode
    /// cannot be entered from this panel.
    /// </summary>
    void InitSwitchMapBtn()
    {
        if (PlayerInfomation.Instance.MissionState >= GameEnum.StartHardMission)
        {
            ResourceManager.LoadTexture(m_ModelTypeHardTexture, "Normal_Mode");
            ResourceManager.LoadTexture(m_ModelTypeNormalexture, "Hard_Mode");

            ResourceManager.LoadTexture(m_SmallModelTypeHardTexture, "Normal_Mode");
            ResourceManager.LoadTexture(m_SmallModelTypeNormalexture, "Hard_Mode");

            NGUITools.SetActive(m_ModelTypeHard.gameObject, true);
            NGUITools.SetActive(m_SmallModelTypeHard.gameObject, true);

            m_ModelTypeHard.AddClickDelegate(HardTypeClickDelegate);
            m_SmallModelTypeHard.AddClickDelegate(SmallHardTypeClickDelegate);
        }
        else
        {
            NGUITools.SetActive(m_ModelTypeHard.gameObject, false);
            NGUITools.SetActive(m_SmallModelTypeHard.gameObject, false);
        }
    }

    /// <summary>
    /// Enables each big-area button exactly when its area ID is unlocked; it runs again after every
    /// mode toggle so the enabled states are recomputed.
    /// </summary>
    void UpdateBigMapData()
    {
        foreach (QuestBigArea area in m_BigArea)
        {
            if (!PlayerInfomation.Instance.IsUnlock(area.ID))
            {
                area.GetComponent<XUIButton>().isEnabled = false;
            }
            else
            {
                area.GetComponent<XUIButton>().isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Both normal and hard backgrounds are loaded up front, and only their alphas change with the
    /// mode. That lets SwitchMapCoroutine cross-fade them without reloading.
    /// </summary>
    void LoadMapBG()
    {
        m_MapTexture.mainTexture = ResourceManager.GetMapTexture();
        m_MapHardTexture.mainTexture = ResourceManager.GetHardMapTexture();

        SetMapBgState();
        SetMapSwitchBtnState();
    }

    #region server to client
    void AddCallBackServerToClient()
    {
        MenuObject.Instance.onCombatStart += On_CombatStart;
        MenuObject.Instance.onCombatStartFailed += On_CreateMissionGameFailed;
    }

    void RemoveCallBackServerToClient()
    {
        MenuObject.Instance.onCombatStart -= On_CombatStart;
        MenuObject.Instance.onCombatStartFailed -= On_CreateMissionGameFailed;
    }
    #endregion

    void InitMap()
    {
        NGUITools.SetActive(m_SmallMapPanel.gameObject, false);
        NGUITools.SetActive(m_BigMapPanel.gameObject, true);

        InitAddDeletage();
    }

    /// <summary>
    /// Jumps to the small map only when a last map is recorded for the current mode, the tutorial
    /// allows quests, and IsEventMap is true. The big area is found through two BaseID steps: last
    /// map to small area to area ID. The map is placed at that area's zoom point with scale 1.5,
    /// the same pose MapClickDelegate tweens to, so a later Back tween starts from the right place.
    /// </summary>
    void ShwoNextSmallMap()
    {
        if (GetLastMapID() > 0 && TutorialManager.Instance.ShowQuest() && IsEventMap())
        {
            m_IsGlobal = false;
            int tMapID = DataManager.Instance.LevelData[GetLastMapID()].BaseID;
            m_BigAreaID = DataManager.Instance.LevelData[tMapID].BaseID;
            m_MapGoalPosition.localPosition = m_BigArea[m_BigAreaID - 1].ZoomPosition.localPosition;
            m_MapGoalPosition.localScale = Vector3.one * 1.5f;
            m_MapPic.localPosition = m_BigArea[m_BigAreaID - 1].ZoomPosition.localPosition;
            m_MapSmallPic.localPosition = new Vector3(m_MapPic.localPosition.x, m_MapPic.localPosition.y, m_MapPic.localPosition.z);
            m_MapPic.localScale = Vector3.one * 1.5f;
            m_MapSmallPic.localScale = Vector3.one * 1.5f;
            ShowSmallMap(m_BigAreaID);
        }
    }

    /// <summary>
    /// Returns false, which blocks the auto-zoom, when the last normal-mode quest's BaseID lies in
    /// 440–443 or 650–662. It returns true otherwise, including when LastQuestID is 0.
    /// </summary>
    bool IsEventMap()
    {
        bool isShow = true;
        if (PlayerInfomation.Instance.LastQuestID != 0)
        {
            // && binds tighter than ||, so each pair of bounds forms one range test.
            if (DataManager.Instance.LevelData[PlayerInfomation.Instance.LastQuestID].BaseID >= 440 && DataManager.Instance.LevelData[PlayerInfomation.Instance.LastQuestID].BaseID <= 443 ||
                DataManager.Instance.LevelData[PlayerInfomation.Instance.LastQuestID].BaseID >= 650 && DataManager.Instance.LevelData[PlayerInfomation.Instance.LastQuestID].BaseID <= 662)
            {
                isShow = false;
            }
        }
        return isShow;
    }

    /// <summary>
    /// Calls iRate.DoRate only once MissionState is above 115.
    /// </summary>
    void DoRate()
    {
        if (PlayerInfomation.Instance.MissionState > 115)
        {
            iRate.DoRate();
        }
    }

    /// <summary>
    /// Shows only the small-area group for bigAreaID (1-based) and marks each of its area buttons
    /// as unlocked/new. It then picks one button to select. The first unlocked button is the
    /// default. With no last map, each new button overrides it, so the last new one in list order
    /// wins. A button matching the last map overrides both.
    /// </summary>
    void ShowSmallMap(int bigAreaID)
    {
        Debug.Log("bigAreaID:" + bigAreaID);
        NGUITools.SetActive(m_SmallMapPanel, true);
        NGUITools.SetActive(m_BigMapPanel, false);
        SetMapSwitchBtnState();

        // -1 means no button has been chosen yet.
        int iToCheckArea = -1;

        foreach (Transform t in m_SmallAreaGroup)
        {
            t.gameObject.SetActive(false);
        }
        m_SmallAreaGroup[bigAreaID - 1].gameObject.SetActive(true);

        for (int i = 0; i < m_AreaBtn.Count; i++)
        {
            // Only buttons whose map's BaseID equals the area ID belong to this area; the others
            // are left as they are.
            if (DataManager.Instance.LevelData[m_AreaBtn[i].mapID].BaseID == bigAreaID)
            {
                if (PlayerInfomation.Instance.IsUnlock(m_AreaBtn[i].mapID))
                {
                    if (iToCheckArea == -1)
                        iToCheckArea = i;

                    if (PlayerInfomation.Instance.IsNew(m_AreaBtn[i].mapID))
                    {
                        m_AreaBtn[i].Set(true, true);
                        if (GetLastMapID() == 0)
                        {
                            iToCheckArea = i;
                        }
                    }
                    else
                    {
                        m_AreaBtn[i].Set(true, false);
                    }
                }
                else
                {
                    m_AreaBtn[i].Set(false, false);
                }

                // This compares the last map's BaseID with the button's own mapID, and it checks
                // the field m_BigAreaID rather than the parameter, so the match only counts when
                // both name the same area.
                if (GetLastMapID() > 0 && DataManager.Instance.LevelData[GetLastMapID()].BaseID == m_AreaBtn[i].mapID && DataManager.Instance.LevelData[m_AreaBtn[i].mapID].BaseID == m_BigAreaID)
                {
                    iToCheckArea = i;
                }
            }
        }
        // If nothing was found, it logs an error and still selects button 0, even when that button
        // belongs to another area.
        if (iToCheckArea == -1)
        {
            iToCheckArea = 0;
            LogManager.Log_Error("cannot find map!");
        }
        // Calling the click handler directly loads the info panel the same way a tap would; the
        // checkbox is then set so the button also looks selected.
        AreaClickDelegate(m_AreaBtn[iToCheckArea].gameObject);
        m_AreaBtn[iToCheckArea].gameObject.GetComponent<NGUICheckbox>().isChecked = true;
    }

    /// <summary>
    /// Clears the last map for the current mode so the next Start does not auto-zoom into an area.
    /// </summary>
    void SetStateBigMap()
    {
        NGUITools.SetActive(m_SmallMapPanel, false);
        NGUITools.SetActive(m_BigMapPanel, true);
        SetMapSwitchBtnState();
        SetLastMapID(0);
    }

    #region mission
    /// <summary>
    /// The info panel keeps the chosen map as SelectMapID, which the start and mode-switch handlers
    /// read later.
    /// </summary>
    void AreaClickDelegate(GameObject obj)
    {
        QuestArea tmpQA = obj.GetComponent<QuestArea>();
        m_CurrentMapID = tmpQA.mapID;
        m_InfoPanel.Init(tmpQA.mapID);

        m_MissionModelShow.UpdateModelType();
    }

    /// <summary>
    /// The camera stays locked until SwitchMapCoroutine unlocks it after the fades.
    /// </summary>
    void SwitchMap()
    {
        CameraTool.Lock(true);
        StartCoroutine(SwitchMapCoroutine());
    }

    /// <summary>
    /// Called on server success: it switches to the in-game panel and announces friendship points
    /// only when a friend helped.
    /// </summary>
    void On_CombatStart(int mapID)
    {
        SwitchPanel();

        if (m_GetFriendPoint > 0)
        {//add friendship
            Notification.Push(NotifyType.GetFriendPoint, new object[] { m_GetFriendPoint });
        }
    }

    /// <summary>
    /// Undoes what the friend-selection step hid, so the player is back on the quest screen after a
    /// failed start.
    /// </summary>
    void On_CreateMissionGameFailed()
    {
        this.gameObject.SetActive(true);
        Panel_TopUI.Instance.Show();
    }

    void GoToEnergyAdd_Dlg(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowDialog("EnergyAdd_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg").Set(30001);
        }
    }

    /// <summary>
    /// Writes the last map for the mode currently in Model; callers set Model first when they
    /// switch modes.
    /// </summary>
    public static void SetLastMapID(int ID)
    {
        if (Model)
        {
            PlayerInfomation.Instance.LastQuestID_Hard = ID;
        }
        else
        {
            PlayerInfomation.Instance.LastQuestID = ID;
        }
    }

    /// <summary>
    /// Requires the BossQuest VIP function. At the VIP limit it closes the popup and shows the
    /// over-limit notice. Otherwise the price index is clamped to the last entry: with 4 buys, a
    /// limit of 5 and three prices, it asks BuyMapMoney[2] and shows 5 - 4 = 1 remaining.
    /// </summary>
    void GoToMapNumAttack(PopupEndResult res)
    {
        if (!Panel_TopUI.Instance.IsVipFunction(VIPType.BossQuest))
        {
            return;
        }
        int tBuyNum = MapAttackNum.GetBuyCount(m_InfoPanel.SelectMapID);
        if (tBuyNum >= Panel_TopUI.Instance.GetCurrentVIPNumber(VIPType.BossQuest))
        {//达到上限

            PanelManagerCtrl.DestroyDialog("PopupS_Dlg");
            Panel_TopUI.Instance.OverVip(VIPType.BossQuest);
        }
        else
        {
            if (tBuyNum >= GameEnum.BuyMapMoney.Length)
                tBuyNum = GameEnum.BuyMapMoney.Length - 1;

            string tNeedMoney = GameEnum.BuyMapMoney[tBuyNum].ToString();
            int tDeNumber = tBuyNum;
            float tMaxNumber = Panel_TopUI.Instance.GetCurrentVIPNumber(VIPType.BossQuest);
            string tMessage = string.Format(StringLoc.Loc("tBuyMapAttackNum"), tNeedMoney, (tMaxNumber - tDeNumber));
            PanelManagerCtrl.ShowConfirm(tMessage, BuyMapAttack);
        }
    }

    /// <summary>
    /// On OK, it asks the server to reset the selected map's attack count for the current mode (0
    /// normal, 1 hard) and shows a wait overlay.
    /// </summary>
    void BuyMapAttack(PopupEndResult Result)
    {
        if (Result == PopupEndResult.OK)
        {
            EMissionMode tmpMode;
            if (Model == false)
                tmpMode = new EMissionMode(0);
            else
                tmpMode = new EMissionMode(1);

            PanelManagerCtrl.ShowWait();
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.ResetPveMapCount(m_InfoPanel.SelectMapID, tmpMode));
        }
    }

    /// <summary>
    /// 0 for normal and 1 for hard; this is the mode value sent with CreateMissionGame.
    /// </summary>
    public static int GetModelType()
    {
        return Model == false ? 0 : 1;
    }

    void SwitchPanel()
    {
        PanelManagerCtrl.BringIn("Ingame_Panel", SwitchType.Fade);
        Panel_TopUI.Instance.Hide(.5f);
    }

    /// <summary>
    /// Flips the mode, refreshes the model display and area buttons, returns to the big map
    /// (clearing the new mode's last map), and fades the backgrounds.
    /// </summary>
    void HardTypeClickDelegate(GameObject obj)
    {
        if (Model == false)
        {
	        Model = true;
	        m_MissionModelShow.UpdateModelType();
            UpdateBigMapData();
            SetStateBigMap();
            SwitchMap();
        }
        else
        {
	        Model = false;
	        m_MissionModelShow.UpdateModelType();
            UpdateBigMapData();
            SetStateBigMap();
            SwitchMap();
        }
    }

    /// <summary>
    /// From the small map: entering hard mode is refused when ComporeMapID finds the hard progress
    /// area lower than the selected map's area. For example, hard progress in area 2 with a map
    /// selected in area 3 shows the lock popup. Leaving hard mode has no check. Both ways stay on
    /// the small map of the selected map's area.
    /// </summary>
    void SmallHardTypeClickDelegate(GameObject obj)
    {
        if (Model == false)
        {
            Debug.Log("Switch Map ID:" + m_InfoPanel.SelectMapID);
            int tHardStateID = PlayerInfomation.Instance.MissionState_Hard;
            // 0 means no hard progress yet; it is treated as map 101, the same default
            // ComporeMapID applies.
            if (tHardStateID == 0)
                tHardStateID = 101;
            Debug.Log("tHardStateID:" + tHardStateID + "BaseID:" + DataManager.Instance.LevelData[tHardStateID].BaseID);
            Debug.Log("tHardStateID:" + m_InfoPanel.SelectMapID + "BaseID:" + DataManager.Instance.LevelData[m_InfoPanel.SelectMapID].BaseID);
            if (ComporeMapID(tHardStateID, m_InfoPanel.SelectMapID))
            {//hard node is too big,can not switch
                PanelManagerCtrl.ShowPopup(StringLoc.Loc("tBigMapLock"), null);
                return;
            }
            else
            {
                Model = true;
                UpdateBigMapData();
                SetMapSwitchBtnState();
                SwitchMap();
                int tAreaID = DataManager.Instance.LevelData[m_InfoPanel.SelectMapID].BaseID;
                if (DataManager.Instance.LevelData.ContainsKey(tAreaID))
                {
                    tAreaID = DataManager.Instance.LevelData[tAreaID].BaseID;
                }

                // ShowSmallMap reselects an area button, which reloads the info panel for the new
                // mode.
                ShowSmallMap(tAreaID);
            }
        }
        else
        {
            Model = false;
            UpdateBigMapData();
            SetMapSwitchBtnState();
            SwitchMap();
            int tAreaID = DataManager.Instance.LevelData[m_InfoPanel.SelectMapID].BaseID;
            if (DataManager.Instance.LevelData.ContainsKey(tAreaID))
            {
                tAreaID = DataManager.Instance.LevelData[tAreaID].BaseID;
            }

            ShowSmallMap(tAreaID);
        }
    }

    /// <summary>
    /// Checks run in order, and each failing one shows its UI and returns. The first two can start
    /// a tutorial step, but only when their level and bag or map conditions hold, because
    /// &amp;&amp; stops before StartClientTutorial otherwise.
    /// </summary>
    void StartClickDelegate(GameObject obj)
    {
        if (PlayerInfomation.Instance.Level < 3 && PlayerInfomation.Instance.BagData.Count >= 10 && TutorialManager.Instance.StartClientTutorial(105, 5))
        {
            return;
        }
        if (PlayerInfomation.Instance.Level < 4 && m_InfoPanel.SelectMapID == 105 && TutorialManager.Instance.StartClientTutorial(109, 5))
        {
            return;
        }

        // In hard mode, the map that is NextID of the normal MissionState is refused with a lock
        // popup.
        if (Model == true && m_InfoPanel.SelectMapID == DataManager.Instance.LevelData[PlayerInfomation.Instance.MissionState].NextID)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tLockMap"), null);
            return;
        }

        // The energy cost is Hope in normal mode and HardHope in hard mode; tutorial states 40 and
        // 42 skip the energy check.
        int neddPoint = (Model == false ? DataManager.Instance.LevelData[m_InfoPanel.SelectMapID].Hope : DataManager.Instance.LevelData[m_InfoPanel.SelectMapID].HardHope);
        if (PlayerInfomation.Instance.Energy < neddPoint && PlayerInfomation.Instance.TutorialState != 40 && PlayerInfomation.Instance.TutorialState != 42)
        {
            BrabevikInit.ShowFrame("HopeEmpty");
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tInsufficienthope"), GoToEnergyAdd_Dlg);
            return;
        }

        // Today's attack count comes from MapAttackNum and is 0 when there is no record for this
        // map.
        int tDayAttackCount = 0;
        if (MapAttackNum.GetDayPve() != null && MapAttackNum.GetDayPve().dayPveMap != null && MapAttackNum.GetDayPve().dayPveMap.ContainsKey(m_InfoPanel.SelectMapID))
        {
            tDayAttackCount = MapAttackNum.GetDayPve().dayPveMap[m_InfoPanel.SelectMapID].attackCount;
        }
        int tAttackCount = DataManager.Instance.LevelData[m_InfoPanel.SelectMapID].HardAttackCount - tDayAttackCount;
        // A HardAttackCount of 0 means no daily limit. Otherwise, with a limit of 3 and 3 attacks
        // today, 3 - 3 = 0 and the buy-more popup opens.
        if (tAttackCount <= 0 && DataManager.Instance.LevelData[m_InfoPanel.SelectMapID].HardAttackCount != 0)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tInsufficientMapNumAttack"), GoToMapNumAttack);
            return;
        }

        // Normal mode checks the card bag and hard mode the equipment bag, each against its own
        // capacity and with its own follow-up handler.
        if (!Model)
        {
            if (PlayerInfomation.Instance.BagData.Count >= PlayerInfomation.Instance.BagCapacity)
            {
                PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBagIsFullInQuest"), StringLoc.Loc("tBagFullInQuest_Increase"), StringLoc.Loc("tBagFullInQuest_Disciples"), GoToDisciples);
                return;
            }
        }
        else
        {
            if (PlayerInfomation.Instance.EquipmentBagData.Count >= PlayerInfomation.Instance.BagRealEquipCapacity)
            {
                PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tEquipmentBagIsFullInQuest"), StringLoc.Loc("tBagFullInQuest_Equipmenet"), StringLoc.Loc("Cancel"), GoToDisciples1);
                return;
            }
        }

        // With friends, it hides this panel and the top bar and opens friend selection.
        // onSelectFinish is assigned rather than added, so only On_SelectFriend receives the
        // choice. Without friends, it starts alone.
        if (PlayerInfomation.Instance.FriendDict.Count > 0)
        {
            this.gameObject.SetActive(false);
            PanelManagerCtrl.ShowDialog("FriendSelect_Dlg");
            (PanelManagerCtrl.GetDialogComponent<Panel_FriendSelect>("FriendSelect_Dlg")).onSelectFinish = On_SelectFriend;
            Panel_TopUI.Instance.Hide(0);
        }
        else
        {
            On_SelectFriend(null);
        }
    }

    /// <summary>
    /// Sends an empty player ID when no friend was chosen. m_GetFriendPoint is stored here so
    /// On_CombatStart can announce it after the server replies.
    /// </summary>
    void On_SelectFriend(PlayerInfo info)
    {
        string tPlayerID = string.Empty;
        if (info != null)
        {
            tPlayerID = info.ID;
            m_GetFriendPoint = 30;
        }
        else
        {
            m_GetFriendPoint = 0;
        }

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.CreateMissionGame(m_InfoPanel.SelectMapID, GetModelType(), tPlayerID));
        PanelManagerCtrl.ShowWait();
    }

    /// <summary>
    /// Reads the last-played map for the current mode; 0 means none is recorded.
    /// </summary>
    public static int GetLastMapID()
    {
        if (Model == false)
        {
            return PlayerInfomation.Instance.LastQuestID;
        }
        else
        {
            return PlayerInfomation.Instance.LastQuestID_Hard;
        }
    }

    /// <summary>
    /// Mission progress for the current mode; normal and hard mode are tracked separately.
    /// </summary>
    public static int GetMissionStateID()
    {
        if (Model == false)
        {
            return PlayerInfomation.Instance.MissionState;
        }
        else
        {
            return PlayerInfomation.Instance.MissionState_Hard;
        }
    }
    #endregion

    /// <summary>
    /// Zooms out: the goal is snapped to the map's current world position, then tweened back to the
    /// start in 0.6 s. m_IsGlobal is set first so OnTweenFinish ends on the big map.
    /// </summary>
    void BackClickDelegate(GameObject obj)
    {
        m_IsGlobal = true;
        m_MapGoalPosition.position = m_MapPic.position;
        NGUITools.SetActive(m_SmallMapPanel.gameObject, false);
        SetMapSwitchBtnState();
        TweenTransform.Begin(m_MapPic.gameObject, 0.6f, m_MapGoalPosition, m_MapStartPosition);
        SetPosition(m_MapSmallPic, m_MapGoalPosition);
        m_MapPic.GetComponent<TweenTransform>().onFinished += OnTweenFinish;
        m_MapPic.GetComponent<TweenTransform>().method = NGUITweener.Method.CubicOut;
        CameraTool.Lock(true);
        SetLastMapID(0);
    }

    /// <summary>
    /// Unlocks the camera that the zoom locked, then shows either the zoomed area's small map or
    /// the big map.
    /// </summary>
    void OnTweenFinish(NGUITweener tween)
    {
        CameraTool.Lock(false);
        if (!m_IsGlobal)
        {
            ShowSmallMap(m_BigAreaID);
        }
        else
        {
            SetStateBigMap();
        }
    }

    /// <summary>
    /// Used by IntoMap: after zooming out, it clicks the big area stored in m_BigAreaID, which
    /// starts a new zoom into that area.
    /// </summary>
    void OnTweenFinish1(NGUITweener tween)
    {
        CameraTool.Lock(false);
        if (!m_IsGlobal)
        {
            ShowSmallMap(m_BigAreaID);
        }
        else
        {
            SetStateBigMap();
            foreach (QuestBigArea area in m_BigArea)
            {
                if (m_BigAreaID == area.ID)
                {
                    MapClickDelegate(area.gameObject);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// On OK, it goes to the card home and keeps the quest screen as its back target.
    /// </summary>
    void GoToDisciples1(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
            Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Quest);
        }
    }

    /// <summary>
    /// OK opens the mall on tab 4; any other result goes to the card home with the quest screen as
    /// the back target.
    /// </summary>
    void GoToDisciples(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
            (PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel")).SetTab(4);
            Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Mall);
        }
        else
        {
            PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
            Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Quest);
        }
    }

    /// <summary>
    /// OK runs the same friend-selection start as StartClickDelegate; any other result goes to the
    /// card home.
    /// </summary>
    void SureIntoGame(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            if (PlayerInfomation.Instance.FriendDict.Count > 0)
            {
                this.gameObject.SetActive(false);
                PanelManagerCtrl.ShowDialog("FriendSelect_Dlg");
                (PanelManagerCtrl.GetDialogComponent<Panel_FriendSelect>("FriendSelect_Dlg")).onSelectFinish = On_SelectFriend;
                Panel_TopUI.Instance.Hide(0);
            }
            else
            {
                On_SelectFriend(null);
            }
        }
        else
        {
            PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
            Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Quest);
        }
    }

    /// <summary>
    /// Ignored while zoomed in. The big panel is hidden at once, and the map tweens from start to
    /// the area's zoom point at 1.5× scale. The small-map art is snapped to the goal at once, so it
    /// is already in place when OnTweenFinish calls ShowSmallMap.
    /// </summary>
    void MapClickDelegate(GameObject obj)
    {
        if (m_IsGlobal)
        {
            m_MapGoalPosition.localPosition = obj.GetComponent<QuestBigArea>().ZoomPosition.localPosition;

            CameraTool.Lock(true);
            m_MapGoalPosition.localScale = Vector3.one * 1.5f;
            m_IsGlobal = false;
            m_BigAreaID = obj.GetComponent<QuestBigArea>().ID;
            NGUITools.SetActive(m_BigMapPanel.gameObject, false);
            TweenTransform.Begin(m_MapPic.gameObject, 0.6f, m_MapStartPosition, m_MapGoalPosition);
            SetPosition(m_MapSmallPic, m_MapGoalPosition);
            m_MapPic.GetComponent<TweenTransform>().onFinished += OnTweenFinish;
            m_MapPic.GetComponent<TweenTransform>().method = NGUITweener.Method.CubicOut;
        }
    }

    /// <summary>
    /// Copies local position and scale only; rotation is left unchanged.
    /// </summary>
    void SetPosition(Transform tar, Transform des)
    {
        tar.localPosition = new Vector3(des.localPosition.x, des.localPosition.y, des.localPosition.z);
        tar.localScale = new Vector3(des.localScale.x, des.localScale.y, des.localScale.z);
    }

    /// <summary>
    /// Shows the hard-mode label when Model is true and the normal one otherwise, on both the
    /// big-map and small-map buttons, by setting alpha.
    /// </summary>
    void SetMapSwitchBtnState()
    {
        if (Model)
        {
            m_ModelTypeHardTexture.gameObject.GetComponent<NGUIWidget>().alpha = 1;
            m_ModelTypeNormalexture.gameObject.GetComponent<NGUIWidget>().alpha = 0;

            m_SmallModelTypeHardTexture.gameObject.GetComponent<NGUIWidget>().alpha = 1;
            m_SmallModelTypeNormalexture.gameObject.GetComponent<NGUIWidget>().alpha = 0;
        }
        else
        {
            m_ModelTypeHardTexture.gameObject.GetComponent<NGUIWidget>().alpha = 0;
            m_ModelTypeNormalexture.gameObject.GetComponent<NGUIWidget>().alpha = 1;

            m_SmallModelTypeHardTexture.gameObject.GetComponent<NGUIWidget>().alpha = 0;
            m_SmallModelTypeNormalexture.gameObject.GetComponent<NGUIWidget>().alpha = 1;
        }
    }

    /// <summary>
    /// Shows one background pair by mode through alpha, with no tween; SwitchMapCoroutine fades the
    /// same widgets.
    /// </summary>
    void SetMapBgState()
    {
        if (Model)
        {
            m_MapTexture.gameObject.GetComponent<NGUIWidget>().alpha = 0;
            m_MapTexture1.gameObject.GetComponent<NGUIWidget>().alpha = 0;
            m_MapHardTexture.gameObject.GetComponent<NGUIWidget>().alpha = 1;
            m_MapHardTexture1.gameObject.GetComponent<NGUIWidget>().alpha = 1;
        }
        else
        {
            m_MapTexture.gameObject.GetComponent<NGUIWidget>().alpha = 1;
            m_MapTexture1.gameObject.GetComponent<NGUIWidget>().alpha = 1;
            m_MapHardTexture.gameObject.GetComponent<NGUIWidget>().alpha = 0;
            m_MapHardTexture1.gameObject.GetComponent<NGUIWidget>().alpha = 0;
        }
    }

    /// <summary>
    /// Plays the boss effect for 1.5 s with the camera locked, then hides this panel and opens the
    /// boss dialog. NewBoss is cleared so the reveal happens once. The effect is destroyed and the
    /// camera is unlocked.
    /// </summary>
    IEnumerator ShowBossCoroutine()
    {
        CameraTool.Lock(true);
        Transform vfx2 = GameObject.Instantiate(m_BossVFX) as Transform;
        vfx2.parent = m_VFXHolder;
        vfx2.localPosition = Vector3.zero;
        vfx2.localScale = Vector3.one;
        yield return new WaitForSeconds(1.5f);
        this.gameObject.SetActive(false);
        PanelManagerCtrl.ShowDialog("BossInfo_Dlg");
        (PanelManagerCtrl.GetDialogComponent<Panel_BossInfo>("BossInfo_Dlg")).Set(PlayerInfomation.Instance.NewBoss);
        PlayerInfomation.Instance.NewBoss = null;
        GameObject.Destroy(vfx2.gameObject);
        CameraTool.Lock(false);
    }

    /// <summary>
    /// Continues the OnStart chain after the reward dialog closes: the boss reveal first, otherwise
    /// the new-friend dialog.
    /// </summary>
    void OnLevelUpRewardClose()
    {
        if (PlayerInfomation.Instance.NewBoss != null)
        {
            StartCoroutine(ShowBossCoroutine());
        }
        else
        {
            if (PlayerInfomation.Instance.NewFriend != null)
            {
                PanelManagerCtrl.ShowDialog("NewFriend_Dlg");
            }
        }
    }

    /// <summary>
    /// Waits one frame, fades the backgrounds over 0.6 s and the big-map mode labels over 0.2 s,
    /// then unlocks the camera after 0.9 s, once both fades are done.
    /// </summary>
    IEnumerator SwitchMapCoroutine()
    {
        yield return null;
        if (Model)
        {
            TweenAlpha.Begin(m_MapTexture.gameObject, 0.6f, 0);
            TweenAlpha.Begin(m_MapTexture1.gameObject, 0.6f, 0);
            TweenAlpha.Begin(m_MapHardTexture.gameObject, 0.6f, 1);
            TweenAlpha.Begin(m_MapHardTexture1.gameObject, 0.6f, 1);
            TweenAlpha.Begin(m_ModelTypeHardTexture.gameObject, 0.2f, 1);
            TweenAlpha.Begin(m_ModelTypeNormalexture.gameObject, 0.2f, 0);
        }
        else
        {
            TweenAlpha.Begin(m_MapTexture.gameObject, 0.6f, 1);
            TweenAlpha.Begin(m_MapTexture1.gameObject, 0.6f, 1);
            TweenAlpha.Begin(m_MapHardTexture.gameObject, 0.6f, 0);
            TweenAlpha.Begin(m_MapHardTexture1.gameObject, 0.6f, 0);
            TweenAlpha.Begin(m_ModelTypeHardTexture.gameObject, 0.2f, 0);
            TweenAlpha.Begin(m_ModelTypeNormalexture.gameObject, 0.2f, 1);
        }
        yield return new WaitForSeconds(0.9f);
        CameraTool.Lock(false);
    }

    /// <summary>
    /// The area ID is contentID / 10 in integer division, so 23 gives area 2. When zoomed in, it
    /// zooms out, hides the small areas and info panel, and OnTweenFinish1 then zooms into that
    /// area. On the big map, it clicks the matching area directly; if none matches, nothing
    /// happens.
    /// </summary>
    public void IntoMap(int contentID)
    {
        if (!m_IsGlobal)
        {
            m_MapGoalPosition.position = m_MapPic.position;
            TweenTransform.Begin(m_MapPic.gameObject, 0.6f, m_MapGoalPosition, m_MapStartPosition);
            SetPosition(m_MapSmallPic, m_MapGoalPosition);
            m_MapPic.GetComponent<TweenTransform>().onFinished += OnTweenFinish1;
            m_BigAreaID = contentID / 10;
            m_MapPic.GetComponent<TweenTransform>().method = NGUITweener.Method.CubicOut;
            m_IsGlobal = true;
            foreach (Transform t in m_SmallAreaGroup)
            {
                t.gameObject.SetActive(false);
            }
            m_InfoPanel.gameObject.SetActive(false);
            CameraTool.Lock(true);
            SetLastMapID(0);
        }
        else
        {
            foreach (QuestBigArea area in m_BigArea)
            {
                if (area.ID == contentID / 10)
                {
                    MapClickDelegate(area.gameObject);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Shows the mission hint, pulses its pointer between the current scale and 1.5× in ping-pong,
    /// and hides the hint after one frame plus 3 s.
    /// </summary>
    public void ShowMission()
    {
        if (m_ShowMission != null)
        {
            NGUITools.SetActive(m_ShowMission, true);
            TweenScale.Begin(m_Ponit, 0.4f, m_Ponit.transform.localScale * 1.5f);
            NGUITweener tweener = m_Ponit.GetComponent<NGUITweener>();
            tweener.method = NGUITweener.Method.EaseOut;
            tweener.style = NGUITweener.Style.PingPong;
            StartCoroutine(DelayfiveXiaoshi());
        }
    }

    IEnumerator DelayfiveXiaoshi()
    {
        yield return null;
        yield return new WaitForSeconds(3f);
        NGUITools.SetActive(m_ShowMission, false);
    }

    /// <summary>
    /// Same as ShowMission for the VIP hint, but it hides after one frame plus 1.5 s.
    /// </summary>
    public void ShowVipYingdao()
    {
        if (m_ShowVIP != null)
        {
            NGUITools.SetActive(m_ShowVIP, true);
            TweenScale.Begin(m_VIPPonit, 0.4f, m_VIPPonit.transform.localScale * 1.5f);
            NGUITweener tweener = m_VIPPonit.GetComponent<NGUITweener>();
            tweener.method = NGUITweener.Method.EaseOut;
            tweener.style = NGUITweener.Style.PingPong;
            StartCoroutine(DelayfiveShowVIP());
        }
    }

    IEnumerator DelayfiveShowVIP()
    {
        yield return null;
        yield return new WaitForSeconds(1.5f);
        NGUITools.SetActive(m_ShowVIP, false);
    }

    /// <summary>
    /// pID indexes both guide lists, so their entries must line up and pID must be in range for
    /// both.
    /// </summary>
    public void ShowSelectMap(int pID)
    {
        NGUITools.SetActive(m_QuestCardguide[pID], true);
        TweenScale.Begin(m_QuestCardguidePoint[pID], 0.4f, m_QuestCardguidePoint[pID].transform.localScale * 1.5f);
        NGUITweener tweener = m_QuestCardguidePoint[pID].GetComponent<NGUITweener>();
        tweener.method = NGUITweener.Method.EaseOut;
        tweener.style = NGUITweener.Style.PingPong;
        StartCoroutine(DelayQuest(pID));
    }

    IEnumerator DelayQuest(int pID)
    {
        yield return null;
        yield return new WaitForSeconds(1.5f);
        NGUITools.SetActive(m_QuestCardguide[pID], false);
    }
}
