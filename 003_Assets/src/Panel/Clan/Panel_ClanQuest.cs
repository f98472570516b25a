/*
 * Drives the clan quest map: a world map of big areas that zooms into one area's small map, where
 * reached stages can be selected, started, or their leaderboard opened. OnEnable subscribes to
 * MenuObject events and requests PVE progress. On_ClanQuestUpdate stores the progress stage and
 * disables big areas beyond it. Clicking a big area tweens the map picture in, and back tweens it
 * out. onTweenFinish reads m_IsGlobal to show either the world map or the small map with its
 * stages marked against the progress. The camera stays locked for the whole of each tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanQuest : MonoBehaviour {

    [SerializeField]
    private NGUILabel m_CurrentMapID;

    [SerializeField]
    private XUIButton m_StartBtn;

    [SerializeField]
    private XUIButton m_LeaderBoardBtn;

    [SerializeField]
    private NGUILabel m_ProgressText;

    [SerializeField]
    private NGUILabel m_AttackCount;    

    [SerializeField]
    private NGUITexture m_MapTexture;

    [SerializeField]
    private List<QuestBigArea> m_BigArea;

    [SerializeField]
    private List<Transform> m_SmallAreaGroup;

    [SerializeField]
    private List<QuestArea> m_AreaBtn;

    [SerializeField]
    private GameObject m_BigMapPanel;

    [SerializeField]
    private GameObject m_SmallMapPanel;

    [SerializeField]
    private Transform m_MapPic;

    [SerializeField]
    private Transform m_MapSmallPic;

    [SerializeField]
    private Panel_ClanQuestAreaInfo m_InfoPanel;

    [SerializeField]
    private XUIButton m_BackBtn;

    [SerializeField]
    private Transform m_MapStartPosition;

    [SerializeField]
    private Transform m_MapGoalPosition;

    /// <summary>
    /// Stage reached by the clan, copied from the clan's CurrentMapID. Stages with a higher mapID
    /// are shown as locked.
    /// </summary>
    private int m_ProgressMapID;

    /// <summary>
    /// Big area being zoomed into. onTweenFinish reads it to build the small map.
    /// </summary>
    private int m_BigAreaID;

    /// <summary>
    /// Selected stage, still 0 until a stage is clicked or auto-selected. StartDelegate and the
    /// leaderboard send it as it is.
    /// </summary>
    private int m_SelectID;

    /// <summary>
    /// True while the world map is shown. Each click handler flips it before starting its tween, so
    /// onTweenFinish sees the state being entered. Clicks that don't match the current state are
    /// ignored.
    /// </summary>
    private bool m_IsGlobal = true;

    void Start () {
        Panel_TopUI.Instance.SetBackPanel("ClanHome_Panel");

        m_StartBtn.AddClickDelegate(StartDelegate);

        m_LeaderBoardBtn.AddClickDelegate(LeaderBoardBtnDelegate);

        m_MapTexture.mainTexture = ResourceManager.GetMapTexture();

        m_SmallMapPanel.SetActive(false);
        m_BigMapPanel.SetActive(true);

        foreach (QuestBigArea item in m_BigArea)
            item.GetComponent<XUIButton>().AddClickDelegate(clickBigArea);

        foreach (QuestArea item in m_AreaBtn)
            item.GetComponent<XUIButton>().AddClickDelegate(clickSmallArea);

        m_BackBtn.AddClickDelegate(backDelegate);
	}

    /// <summary>
    /// Handlers live only while the panel is active, and progress is requested again on every
    /// enable.
    /// </summary>
    void OnEnable()
    {
        MenuObject.Instance.onClanQuestUpdate += On_ClanQuestUpdate;
        MenuObject.Instance.onCombatStart += On_CombatStart;
        MenuObject.Instance.onClanQuit += On_ClanQuit;  

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildGetPveProgress(0));

        PanelManagerCtrl.ShowWait();
    }

    void OnDisable() 
    {
        MenuObject.Instance.onClanQuestUpdate -= On_ClanQuestUpdate;
        MenuObject.Instance.onCombatStart -= On_CombatStart;
        MenuObject.Instance.onClanQuit -= On_ClanQuit;
    }

    void clickBigArea(GameObject obj)
    {
        if (m_IsGlobal)
        {
            // The goal takes the clicked area's zoom position at 1.5 times scale, and the picture
            // tweens from start to goal over 0.6 seconds.
            m_MapGoalPosition.localPosition = obj.GetComponent<QuestBigArea>().ZoomPosition.localPosition;
            CameraTool.Lock(true);
            m_MapGoalPosition.localScale = Vector3.one * 1.5f;
            m_IsGlobal = false;
            m_BigAreaID = obj.GetComponent<QuestBigArea>().ID;
            m_BigMapPanel.SetActive(false);
            TweenTransform.Begin(m_MapPic.gameObject, 0.6f, m_MapStartPosition, m_MapGoalPosition);
            // The small-map picture jumps straight to the goal transform, while the main picture
            // animates there.
            setPosition(m_MapSmallPic, m_MapGoalPosition);
            m_MapPic.GetComponent<TweenTransform>().onFinished += onTweenFinish;
            m_MapPic.GetComponent<TweenTransform>().method = NGUITweener.Method.CubicOut;
        }
    }

    void clickSmallArea(GameObject obj)
    {
        var target = obj.GetComponent<QuestArea>();

        m_SelectID = target.mapID;

        m_InfoPanel.Init(target.mapID);

        m_CurrentMapID.text = m_SelectID.ToString();
    }

    void backDelegate(GameObject obj)
    {
        if (!m_IsGlobal)
        {
            m_IsGlobal = true;
            // The zoom-out starts from wherever the picture currently is, so it also works if a
            // zoom-in was cut short.
            m_MapGoalPosition.position = m_MapPic.position;
            NGUITools.SetActive(m_SmallMapPanel.gameObject, false);
            TweenTransform.Begin(m_MapPic.gameObject, 0.6f, m_MapGoalPosition, m_MapStartPosition);
            setPosition(m_MapSmallPic, m_MapStartPosition);
            m_MapPic.GetComponent<TweenTransform>().onFinished += onTweenFinish;
            m_MapPic.GetComponent<TweenTransform>().method = NGUITweener.Method.CubicOut;
            CameraTool.Lock(true);
        }
    }

    void setPosition(Transform tar, Transform des)
    {
        // Copies local position and scale component by component and leaves rotation unchanged.
        tar.localPosition = new Vector3(des.localPosition.x, des.localPosition.y, des.localPosition.z);
        tar.localScale = new Vector3(des.localScale.x, des.localScale.y, des.localScale.z);
    }

    void onTweenFinish(NGUITweener tween)
    {
        CameraTool.Lock(false);
        if (!m_IsGlobal)
        {            
            showSmallMap(m_BigAreaID);
        }
        else
        {
            showGlobal();
        }
        
    }

    void showGlobal()
    {
        m_BigMapPanel.SetActive(true);
        m_SmallMapPanel.SetActive(false);
    }

    void showSmallMap(int bigAreaID)
    {
        m_BigMapPanel.SetActive(false);
        m_SmallMapPanel.SetActive(true);

        foreach (Transform item in m_SmallAreaGroup)
            item.gameObject.SetActive(false);

        // Each group covers four consecutive big-area IDs. IDs 650 to 653 give index 0 and 654
        // gives index 1, so the ID must map to an index inside the list.
        m_SmallAreaGroup[(bigAreaID - 650) / 4].gameObject.SetActive(true);

        // Ends as the index of the progress stage if it lies in this area, otherwise the first
        // reached stage in list order, or -1 if no stage is reached.
        int checkFirst = -1;
        for (int i = 0; i < m_AreaBtn.Count; i++)
        {
            // Only buttons whose level's BaseID is this big area are updated. The rest keep their
            // previous state.
            if (DataManager.Instance.LevelData[m_AreaBtn[i].mapID].BaseID == bigAreaID)
            {
                if (m_AreaBtn[i].mapID <= m_ProgressMapID)
                {
                    if (m_AreaBtn[i].mapID == m_ProgressMapID)
                    {
                        // The first argument is true for every reached stage, and the second is
                        // true only for the progress stage. Stages past the progress get false for
                        // both.
                        m_AreaBtn[i].Set(true, true);
                        checkFirst = i;
                    }
                    else
                    {
                        if (checkFirst == -1)
                            checkFirst = i;
                        m_AreaBtn[i].Set(true, false);
                    }
                }
                else
                {
                    m_AreaBtn[i].Set(false, false);
                }
            }
        }
        if (checkFirst != -1)
        {
            // Selects that stage as if it had been clicked and ticks its checkbox, so the info
            // panel and the label are filled in.
            clickSmallArea(m_AreaBtn[checkFirst].gameObject);
            m_AreaBtn[checkFirst].gameObject.GetComponent<NGUICheckbox>().isChecked = true;
        }
    }       

    void StartDelegate(GameObject obj)
    {
        // The combat-start event that follows moves the UI to Ingame_Panel.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildStartPve(m_SelectID, string.Empty));
        PanelManagerCtrl.ShowWait();
    }

    void LeaderBoardBtnDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("ClanBossRanking_Dlg");

        // The dialog must be shown before its component can be fetched and given the selected
        // stage.
        PanelManagerCtrl.GetDialogComponent<Panel_ClanBossranking>("ClanBossRanking_Dlg").Set(m_SelectID);
    }

    void On_ClanQuestUpdate()
    {
        PanelManagerCtrl.HideWait();

        m_ProgressMapID = PlayerInfomation.Instance.Clan.CurrentMapID;

        m_CurrentMapID.text = PlayerInfomation.Instance.Clan.CurrentMapID.ToString();

        // Big areas whose ID is above the current stage's BaseID are disabled. Nothing here
        // re-enables them.
        foreach (QuestBigArea item in m_BigArea)
            if (item.ID > DataManager.Instance.LevelData[PlayerInfomation.Instance.Clan.CurrentMapID].BaseID)
                item.GetComponent<XUIButton>().isEnabled = false;
        
        // Refreshes the info panel for the selection so it matches the new progress.
        if (m_SelectID > 0)
            m_InfoPanel.Init(m_SelectID);
    }

    void On_CombatStart(int mapID)
    {        
        PanelManagerCtrl.BringIn("Ingame_Panel", SwitchType.Fade);
        Panel_TopUI.Instance.Hide(0.5f);
    }

    void On_ClanQuit()
    {
        // Switches to the empty clan home only when the player no longer has a clan.
        if (PlayerInfomation.Instance.Clan == null)
        {
            PanelManagerCtrl.BringIn("ClanHomeEmpty_Panel", SwitchType.Move);
            return;
        }
    }    
}
