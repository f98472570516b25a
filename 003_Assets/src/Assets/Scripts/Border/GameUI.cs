/*
 * Drives the in-battle HUD: skill slots, the pause, auto-play, fast-forward, aim and fast-end
 * controls, the wave counter, boss and last-wave effects, and the match-end sequence. Awake hooks
 * match start, match end and VIP purchase events on MenuObject, and Start wires the button
 * callbacks, so both must run before those events or clicks are handled. Pausing saves
 * Time.timeScale in m_TimeScaleCache and OnPauseEnd restores it, which every pause, fast-end and
 * VIP prompt relies on. At match end, a win plays effects and then opens the result dialog or
 * returns to the quest panel, a loss opens the result dialog at once, and a replay offers a return
 * to battle history.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TheGate;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null whenever no HUD exists.
    /// </summary>
    public static GameUI Instance = null;

    [SerializeField]
    GameObject m_UIGroup;

    [SerializeField]
    List<IngameSkillItem> m_SkillItems;

    [SerializeField]
    GameObject m_SkillGroup;
    
    [SerializeField]
    XUIButton m_PauseBtn;

    [SerializeField]
    XUIButton m_FastEndBtn;

    [SerializeField]
    NGUICheckbox m_AutoPlayBtn;

    [SerializeField]
    NGUICheckbox m_ForwardBtn;

    [SerializeField]
    NGUICheckbox m_AimBtn;

    [SerializeField]
    IngameElement m_ElementGage;

    [SerializeField]
    NGUILabel m_SkillHint;
    [SerializeField]
    NGUILabel m_AimHint;

    [SerializeField]
    NGUITweener m_NewWaveHint;

    [SerializeField]
    NGUITweener m_NewWaveBg;

    [SerializeField]
    NGUILabel m_BossHint;

    [SerializeField]
    NGUITweener[] m_BlackBorder;

    [SerializeField]
    GameObject m_BossGroup;

    [SerializeField]
    Transform m_LastWaveVFX;

    [SerializeField]
    Transform m_BossWaveVFX;

    [SerializeField]
    Transform[] m_WinVFX;

    [SerializeField]
    Transform m_VFXHolder;

    [SerializeField]
    Transform m_Flame;

    [SerializeField]
    Transform m_flicker;

    bool m_isControllerOn = false;
    bool m_is3DSelected = false;

    public bool isControllerOn
    {
        get
        {
            // Reduces to m_isControllerOn || m_is3DSelected, so it is true while the object is
            // pressed or hovered, or while it is selected.
            return m_isControllerOn || !m_isControllerOn && (m_is3DSelected == true);
        }
    }
    public int m_GameID {
        get;
        set;
    }
    [SerializeField]
    GameTimer m_GameTimer;

    [SerializeField]
    private CountdownTime m_GameBossStartTimer;

    [SerializeField]
    GameObject m_WaveTextGroup;

    [SerializeField]
    NGUILabel m_WaveText;

    int m_CurrentWave = 1;
    int m_WaveCount;
    float m_BossStartTimeNum;

    /// <summary>
    /// Time scale to restore when a pause ends; On_MatchEnd resets it to 1 and On_BuyVIPResult sets
    /// it to 3 so the next OnPauseEnd applies that value.
    /// </summary>
    float m_TimeScaleCache = 1f;

    void OnApplicationPause(bool paused)
    {
        // Opens the pause menu when the app is sent to the background, but only if play is
        // running, the HUD is visible and no tutorial is active.
        if (paused && Time.timeScale != 0f && m_UIGroup.activeSelf && !MainGameUnity.Instance.inTutorial)
        {
            m_PauseBtn.OnClick();
        }
    }

    void On_BackButton()
    {
        // A back press first closes the element selector if it is open, and only otherwise opens
        // the pause menu, under the same conditions as an app pause.
        if (m_ElementGage.ShowSelect)
            m_ElementGage.ShowSelect = false;
        else if (Time.timeScale != 0f && m_UIGroup.activeSelf && !MainGameUnity.Instance.inTutorial)
            m_PauseBtn.OnClick();
    }

    void Awake()
    {
        Instance = this;

        // These subscriptions are removed in OnDestroy; without that, MenuObject would keep
        // calling into a destroyed HUD.
        MenuObject.Instance.onMatchEnd += new MenuObject.on_MatchEnd(On_MatchEnd);
        MenuObject.Instance.onBuyVIPResult += new MenuObject.on_BuyVIPResult(On_BuyVIPResult);
        MenuObject.Instance.onMatchStart += new MenuObject.on_MatchStart(On_GameStart);
    }

    void OnDestroy()
    {
        Instance = null;

        MenuObject.Instance.onMatchEnd -= On_MatchEnd;
        MenuObject.Instance.onBuyVIPResult -= On_BuyVIPResult;
        MenuObject.Instance.onMatchStart -= On_GameStart;
        // Undoes the Register call made in Start.
        InputManager.Instance.UnRegister(On_BackButton);

    }



    void OnPress(bool isOn)
    {
        m_isControllerOn = isOn;

    }

    void OnSelect(bool isOn)
    {
        m_is3DSelected = isOn;
    }

    void OnHover(bool isOn)
    {
        m_isControllerOn = isOn;

    }
   
   
    public NGUICheckbox GetAutoButton()
    {
        return m_AutoPlayBtn;
    }

    void Start()
    {
        // Registration happens here rather than in Awake, so a back press before Start is not
        // handled.
        if (PlayerInfomation.Instance.TutorialState > 0) BrabevikInit.ShowFrame("GameLoad");
        InputManager.Instance.Register(On_BackButton);
        m_PauseBtn.AddClickDelegate(PauseDelegate);
        m_FastEndBtn.AddClickDelegate(FastEndDelegate);
        m_ForwardBtn.onStateChange += ForwardDelegate;
        // The pre-responder runs before the click toggles the checkbox, which lets
        // PreClickForwardDelegate cancel it when VIP time has run out.
        m_ForwardBtn.GetComponent<XUIButton>().AddPreResponder(PreClickForwardDelegate);
        m_AutoPlayBtn.onStateChange += AutoDelegate;
        m_AimBtn.onStateChange += AimDelegate;

        Init();

        NGUITools.SetActive(m_GameBossStartTimer.gameObject, false);
        // The boss countdown starts hidden; when it ends, OnGameBossStart hands over to the main
        // game timer.
        m_GameBossStartTimer.onTimeEnd += OnGameBossStart;

    }

    public void Init()
    {
        // Clears all four skill groups, which hides every slot until On_GameStart fills them.
        for (int i = 0; i < 4; ++i)
            SetSkills(null, i);

        m_ForwardBtn.gameObject.SetActive(false);
        if (PlayerInfomation.Instance.GameType == 3 || PlayerInfomation.Instance.GameType == 5)
        {
            ShowElementGage(false);
        }

        m_SkillHint.enabled = false;
    }

    public void SwitchAgent(AgentUnity ag)
    {
    }

    public void SetSkills(AgentUnity ag, int index)
    {
        // Skills fill slots from index*4 onward; for example, index 1 with two active skills fills
        // slots 4 and 5, and slots 6 and 7 are emptied and hidden.
        int j = index * 4;
        if (ag != null)
        {
            for (int i = 0; i < ag.agent.skills.Count; ++i)
            {
                // Passive skills and the SKL_BASEMAGE01 skill get no slot, so only the remaining
                // skills count toward the four in a group.
                if (ag.agent.skills[i].UseType != GameSkill.SKL_USE_TYPE.SKU_PASSIVE && ag.agent.skills[i].skillType != GameSkill.SKL_TYPE.SKL_BASEMAGE01)
                {
                    NGUITools.SetActive(m_SkillItems[j].gameObject, true);
                    m_SkillItems[j].Set(ag.agent.skills[i]);
                    ++j;
                }
            }
            // Empties and hides whatever slots in the group were not filled above.
            for (int i = j; i < index * 4 + 4; ++i)
            {
                
                m_SkillItems[i].MakeEmpty();
                NGUITools.SetActive(m_SkillItems[i].gameObject, false);
            }
        }
        else
        {
            // A null agent clears the whole group of four.
            for (int i = j; i < index * 4 + 4; ++i)
            {
                m_SkillItems[i].MakeEmpty();
                NGUITools.SetActive(m_SkillItems[i].gameObject, false);
            }
        }

    }

    public void UpdateAgentSkill(int agentID, AgentUnity newAg)
    {
        for (int i = 0; i < 4; ++i)
        {
            // Only the first slot of each group is checked for the owner, so an agent whose group
            // starts with an empty slot is never matched and nothing changes.
            GameSkill gs = m_SkillItems[i * 4].GetSkillInfo();
            if (gs != null && gs.owner.id == agentID)
            {
                SetSkills(newAg, i);
                return;
            }
        }
    }

    public void HideMenu()
    {
        m_UIGroup.SetActive(false);
    }

    public void ShowMenu()
    {
        m_UIGroup.SetActive(true);
    }

    public void ShowAuto(bool _active)
    {
        m_AutoPlayBtn.gameObject.SetActive(_active);
    }

    public void ShowConfig(bool _active)
    {
        m_PauseBtn.gameObject.SetActive(_active);
    }

    public void ShowForward(bool _active)
    {
        m_ForwardBtn.gameObject.SetActive(_active);
    }

    public void ShowFastEnd(bool _active)
    {
        m_FastEndBtn.gameObject.SetActive(_active);
    }

    public void ShowElementGage(bool _active)
    {
        m_ElementGage.gameObject.SetActive(_active);
        // Flags the gauge as enabled or disabled along with hiding or showing it.
        m_ElementGage.IsEnabled = _active;
    }
    public void ShowAim(bool _active)
    {
        // When TutorialState is 0 the aim button is hidden and _active is ignored.
        if (PlayerInfomation.Instance.TutorialState == 0)
        {
            m_AimBtn.gameObject.SetActive(false);
            return;
        }
        m_AimBtn.isChecked = _active;
        m_AimHint.enabled = _active;
    }

    public IngameElement GetElementGage()
    {
        return m_ElementGage;
    }

    public void ShowSkillHint(bool _active)
    {
        m_SkillHint.enabled = _active;
    }

    public void ShowBossEffect(int bossid, float time)
    {
        StartCoroutine(BossCoroutine(bossid, time));
    }

    /// <summary>
    /// The total boss intro lasts time seconds, and the name label appears after the first second;
    /// for time = 3 the label stays up for 2 seconds.
    /// </summary>
    IEnumerator BossCoroutine(int bossid, float time)
    {
        SoundManager.Instance.StopMusic();

        ComeoutHintArrow arr = GetComponent<ComeoutHintArrow>();

        GameObject bossGroup = m_BossHint.transform.parent.gameObject;
        // Player input stays locked for the whole intro and is released only at the end of the
        // coroutine.
        MainGameUnity.Instance.LockControl = true;

        if (arr != null)
        {
            arr.enabled = false;
        }

        // The boss name label's parent group is hidden until the name text has been filled in.
        bossGroup.SetActive(false);
        HideMenu();
        m_BossGroup.SetActive(true);

        // Resetting before Play restarts the black-border tweens from their start even if they ran
        // earlier.
        m_BlackBorder[0].Reset();
        m_BlackBorder[1].Reset();
        m_BlackBorder[0].Play(true);
        m_BlackBorder[1].Play(true);

        SoundManager.Instance.uiSounds.Play("Stingers_Boss", gameObject);

        yield return new WaitForSeconds(1f);

        m_BossHint.text = string.Format(StringLoc.Loc("gBossAppear"), DataManager.Instance.CardData[bossid].Name);
        bossGroup.SetActive(true);

        yield return new WaitForSeconds(time - 1f);

        bossGroup.SetActive(false);
        m_BossGroup.SetActive(false);
        ShowMenu();

        if (arr != null)
        {
            arr.enabled = true;
        }

        MainGameUnity.Instance.LockControl = false;

        SoundManager.Instance.PlayeMusic("MW-MX-BossFight-Loop", true, 2f);
    }
   
    void PauseDelegate(GameObject obj)
    {
        // Ignores the button after the game has ended or while it is already paused, so the time
        // scale saved by an earlier pause is not overwritten with 0.
        if (MainGameUnity.Instance.game != null)
            if (MainGameUnity.Instance.game.GameEnd || MainGameUnity.Instance.IsGamePaused())
                return;

        OnPauseStart();
        PanelManagerCtrl.ShowDialog("IngameMenu_Dlg");
        // Closing the in-game menu resumes play at the saved speed.
        PanelManagerCtrl.GetDialogComponent<DialogBase>("IngameMenu_Dlg").onClose += OnPauseEnd;
    }

    public void OnPauseStart()
    {
        // The current scale is saved before zeroing it, so resuming brings back fast-forward speed
        // as well as normal speed.
        m_TimeScaleCache = Time.timeScale;
        Time.timeScale = 0f;
        GetComponent<ComeoutHintArrow>().enabled = false;
    }

    public void OnPauseEnd()
    {
        Time.timeScale = m_TimeScaleCache;
        GetComponent<ComeoutHintArrow>().enabled = true;
    }

    void AutoDelegate(bool value)
    {
        if (MainGameUnity.Instance != null)
        {
            // Switches AI control on or off for every player agent at once.
            foreach (var agent in MainGameUnity.Instance.agentList)
            {
                if (agent.Value.IsPlayerAgent())
                {
                    agent.Value.SetPlayerAI(value);
                }
            }
            if (value)
            {
                // Turning auto-play on picks up every tagged drop that has a PickObject component,
                // so items left on the field are collected.
                GameObject[] dropObjects = GameObject.FindGameObjectsWithTag("PickObject");
                foreach (GameObject dropObject in dropObjects)
                {
                    if (dropObject.GetComponent<PickObject>())
                        dropObject.GetComponent<PickObject>().PickUp();
                }

                TutorialManager.Instance.StartClientTutorial(107, 5);
                // The manual skill buttons stay hidden while auto-play is on.
                m_SkillGroup.SetActive(false);
            }
            else
            {
                m_SkillGroup.SetActive(true);
            }
        }
    }

    void AimDelegate(bool value)
    {
        if (MainGameUnity.Instance == null)
            return;

        if (value)
        {
            // Aim mode sets controlState to 2 and turning it off sets it to 0; the aim hint
            // follows the same state.
            MainGameUnity.Instance.controlState = 2;
            m_AimHint.enabled = true;

        }
        else
        {
            MainGameUnity.Instance.controlState = 0;
            m_AimHint.enabled = false;
        }
    }

    void PreClickForwardDelegate(GameObject tObject)
    {
        // vip time check
        if (SyncTime.GetLeftTime(PlayerInfomation.Instance.VIPTime).TotalSeconds < 0)
        {
            OnPauseStart();
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tOpenVipTitle"), OnOpenVIPPanel);
            tObject.GetComponent<XUIButton>().PreClickValid = false;
        }
    }

    void ForwardDelegate(bool value)
    {
        if (value)
        {
            // Forward doubles game speed and also turns auto-play on; turning it off returns the
            // speed to 1.
            Time.timeScale = 2f;
            m_AutoPlayBtn.isChecked = true;
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    void FastEndDelegate(GameObject obj)
    {
        if (MainGameUnity.Instance.game.GameEnd)
            return;
        // Pauses before any prompt; every popup callback below ends with OnPauseEnd, so the game
        // resumes whatever the answer.
        OnPauseStart();

        int FastEndCount = PlayerInfomation.Instance.BankBagData.GetNum(GameEnum.FastEndTicket);
        // Only players with a VIP level above 0 and at least one fast-end ticket get the confirm
        // prompt; all others get an explanation popup.
        if (PlayerInfomation.Instance.VIPLevel > 0)
        {
            if (FastEndCount > 0)
            {
                PanelManagerCtrl.ShowConfirm(string.Format(StringLoc.Loc("cFastEndGame"), FastEndCount), onFastEndPopup);
            }
            else
            {
                PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoFastEndChance1"), onNoFastEndPopup);
            }
        }
        else
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoFastEndChance"), onNoFastEndPopup);
        }
    }

    void onNoFastEndPopup(PopupEndResult res)
    {
        OnPauseEnd();
    }

    void onFastEndPopup(PopupEndResult res)
    {
        // Speed is restored before the fast end so the result screen does not run at 0 time scale.
        OnPauseEnd();
        if (res == PopupEndResult.OK)
        {
            MainGameUnity.Instance.FastEndGame();
            // Marking the game ended makes later presses of the pause and fast-end buttons return
            // early.
            MainGameUnity.Instance.game.GameEnd = true;
        }
    }

    void OnOpenVIPPanel(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowDialog("VipPackageM_Dlg");
            // On OK the VIP dialog opens and the game resumes when it closes; any other answer
            // resumes at once, so every path restores the time scale.
            PanelManagerCtrl.GetDialogComponent<DialogBase>("VipPackageM_Dlg").onClose += OnPauseEnd;
        }
        else
        {
            OnPauseEnd();
        }
    }

    //Tutorial段要偵測倒數用
    public bool IsCountDown()
    {
        // Returns whether the main game timer's object is currently active.
        return m_GameTimer.gameObject.active;
    }

    public int IsStartBossCountDown()
    {
        return m_GameBossStartTimer.GetState();
    }

    private void OnGameBossStart()
    {
        m_GameBossStartTimer.gameObject.SetActive(false);
        StartCoroutine(DelayStartBoss());
    }

    IEnumerator DelayStartBoss()
    {
        // Waits one frame plus 0.1 seconds after the boss countdown hides before the main timer
        // starts.
        yield return null;
        yield return new WaitForSeconds(0.1f);

        StartCountDown(m_BossStartTimeNum);
    }

    public void StartCountDownForBoss(float time , float _GameTime)
    {
        // Saves the game time left once the boss countdown finishes; for example, _GameTime 180
        // and time 30 start the main timer at 150.
        m_BossStartTimeNum = _GameTime - time;
        m_GameBossStartTimer.gameObject.SetActive(true);
        m_GameBossStartTimer.SetTimelong(time);
        m_GameBossStartTimer.StartTimer();
    }

    public void StartCountDown(float time)
    {
        m_GameTimer.gameObject.SetActive(true);
        m_GameTimer.SetTimelong(time);
        m_GameTimer.StartTimer();
    }
    void On_GameStart(int id, int difficult)
    {
        // Hides the main timer at match start; it is shown again only through StartCountDown.
        m_GameID = id;
        m_GameTimer.gameObject.SetActive(false);

        if (PlayerInfomation.Instance.MissionState >= GameEnum.ForwardMission)
        {
            ShowForward(true);
        }
        else
        {
            ShowForward(false);
        }

        if (PlayerInfomation.Instance.MissionState <= 106)
        {
            ShowAuto(false);
        }

        if (PlayerInfomation.Instance.TutorialState <= 28) // 前面的都可以
        {
            m_AimBtn.gameObject.SetActive(false);
        }

        if (PlayerInfomation.Instance.GameType == 2 && 
			PlayerInfomation.Instance.Level >= 4)
        {
            // Fast end is offered only when the player's progress for the chosen difficulty has
            // reached this id, or when id is at least 4400 and EventMapID has reached it.
            if (difficult == 0 && PlayerInfomation.Instance.MissionState >= id || 
                difficult == 1 && PlayerInfomation.Instance.MissionState_Hard >= id ||
                id >= 4400 && PlayerInfomation.Instance.EventMapID >= id)
                ShowFastEnd(true);
            else
                ShowFastEnd(false);
        }
        else
        {
            ShowFastEnd(false);
        }

        if (id > 0)
        {
            // The displayed wave total is one more than the big wave count; with 3 big waves, play
            // starts showing wave 1 of 4.
            m_WaveCount = MainGameUnity.Instance.game.GetBigWaveCount() + 1;
            m_CurrentWave = 1;
            m_WaveText.text = string.Format(StringLoc.Loc("fWave"), m_CurrentWave, m_WaveCount);
        }
        else
        {
            m_WaveTextGroup.SetActive(false);
        }

        // Restores the saved auto-play setting, except during a tutorial, and calls AutoDelegate
        // directly so agents and the skill group update at once.
        if (GameConfig.GetConfigInt(GameConfig.KEY_AutoOnOff) == 1 && !MainGameUnity.Instance.inTutorial)
        {
            m_AutoPlayBtn.isChecked = true;
            AutoDelegate(true);
        }


        // Skill groups are given out in agentList order to player agents on team 0, so the first
        // such agent gets group 0, the next group 1, and so on.
        int ff = 0;
        foreach( var agent in MainGameUnity.Instance.agentList)
        {
            AgentUnity ag = agent.Value;
            Agent ag2 = ag.agent;

            if (ag2.teamID == 0 && ag2.isPlayerAgent == true)
            {
                SetSkills(ag, ff);
                ff++;
            }
        }
    }

    void On_MatchEnd(bool win,
        Dictionary<int, int> reward,
        List<EquipmentInfo> equipList,
        List<CardInfo> cardlist,
        int exp
        )
    {
        GetComponent<ComeoutHintArrow>().enabled = false;
        // Resets the saved speed so a later pause and resume does not bring back fast-forward
        // after the match.
        m_TimeScaleCache = 1f;

        ShowConfig(false);
        ShowAuto(false);
        ShowForward(false);
        ShowFastEnd(false);


        if (MainGameUnity.Instance.PlayingReplay)
        {
            StartCoroutine(MatchEndCoroutineOfReplay());
        }
        else
        {
            if (MainGameUnity.Instance.game != null)
            {
                if (MainGameUnity.Instance.game.resultData.ContainsKey(MainGame.RESULT_TYPE.eResult_WinTeam))
                {
                    int winteam = MainGameUnity.Instance.game.resultData[MainGame.RESULT_TYPE.eResult_WinTeam];
                    // Saves the replay to a randomly named file in the temporary cache when the
                    // recorded winning team disagrees with win: team 0 winning with win false, or
                    // team 1 winning with win true.
                    if ((winteam == 0 && !win) || (winteam == 1 && win == true))
                    {
                        Debug.LogWarning(Application.temporaryCachePath);
                        MainGameUnity.Instance.game.replay.SaveFile(Application.temporaryCachePath + "/TheGateReplay_" + System.IO.Path.GetRandomFileName() + ".replay");
                    }
                    else
                    {
                        LogManager.Log_Debug("Rep check pass");
                    }
                }
            }
            if (win)
            {
                BrabevikInit.ShowFrame("QuestCompletedWon");
                StartCoroutine(MatchEndCoroutine(reward, equipList, cardlist, exp));
            }
            else
            {
                SoundManager.Instance.StopMusic();
                Time.timeScale = 1;
                HideMenu();
                string dlg = "MatchEnd_Dlg";
                // For GameType 2 or 5 the loss is shown in MatchEndLose_Dlg instead of
                // MatchEnd_Dlg.
                if (PlayerInfomation.Instance.GameType == 2 || PlayerInfomation.Instance.GameType == 5)
                    dlg = "MatchEndLose_Dlg";
                PanelManagerCtrl.ShowDialog(dlg);
                PanelManagerCtrl.GetDialogComponent<Panel_MatchEnd>(dlg).Set(false, reward, equipList, cardlist, exp);
            }

        }

    }

    public void On_NewWave()
    {
        StartCoroutine(NewWaveCoroutine());
    }

    IEnumerator NewWaveCoroutine()
    {

        // The banner and the wave counter change only after a 4 second delay; On_LastWave, by
        // contrast, increases the counter at once.
        yield return new WaitForSeconds(4f);

        m_NewWaveHint.Reset();
        m_NewWaveHint.Play(true);
        m_NewWaveBg.Reset();
        m_NewWaveBg.Play(true);

        m_CurrentWave++;
        m_WaveText.text = string.Format(StringLoc.Loc("fWave"), m_CurrentWave, m_WaveCount);

        SoundManager.Instance.uiSounds.Play("UI_NewWave", gameObject);
    }

    public void On_LastWave(bool isBoss)
    {
        Transform vfx;
        if (isBoss)
        {
            vfx = Instantiate(m_BossWaveVFX) as Transform;
            SoundManager.Instance.StopMusic();
        }
        else
        {
            vfx = Instantiate(m_LastWaveVFX) as Transform;
        }
        // Parents the effect under the holder at its origin with unit scale and the holder's
        // layer, so it shows with the HUD camera.
        vfx.parent = m_VFXHolder;
        vfx.localPosition = Vector3.zero;
        vfx.localScale = Vector3.one;
        vfx.gameObject.layer = m_VFXHolder.gameObject.layer;

        SoundManager.Instance.uiSounds.Play("MW-VO-LastWave", gameObject);
        m_CurrentWave++;
        m_WaveText.text = string.Format(StringLoc.Loc("fWave"), m_CurrentWave, m_WaveCount);
    }

    IEnumerator MatchEndCoroutine(Dictionary<int, int> reward,
        List<EquipmentInfo> equiplist,
        List<CardInfo> cardlist,
        int exp)
    {

        yield return null;
        // Locks the camera for about two seconds while the time scale goes back to normal.
        CameraTool.Lock(true);
        yield return new WaitForSeconds(1);
        Time.timeScale = 1;
        yield return new WaitForSeconds(1);
        CameraTool.Lock(false);
        SoundManager.Instance.StopMusic();
        HideMenu();
        SwitchAgent(null);
        SoundManager.Instance.uiSounds.Play("MW_SFX_UI-You_Win", gameObject);
        // Spawns every win effect except the last, then adds the last one 0.3 seconds later.
        for (int i = 0; i < m_WinVFX.Length - 1; i++)
        {
            Transform vfx = Instantiate(m_WinVFX[i]) as Transform;
            vfx.parent = m_VFXHolder;
            vfx.localPosition = Vector3.zero;
            vfx.localScale = Vector3.one;
            vfx.gameObject.layer = m_VFXHolder.gameObject.layer;
        }
        yield return new WaitForSeconds(0.3f);
        Transform vfx2 = Instantiate(m_WinVFX[m_WinVFX.Length - 1]) as Transform;
        vfx2.parent = m_VFXHolder;
        vfx2.localPosition = Vector3.zero;
        vfx2.localScale = Vector3.one;
        yield return new WaitForSeconds(0.7f);
        Transform vfx3 = Instantiate(m_Flame) as Transform;
        vfx3.parent = m_VFXHolder;
        vfx3.localPosition = new Vector3(0,-163,0);
        vfx3.localScale = Vector3.one;
        yield return new WaitForSeconds(1.5f);
        Transform vfx4 = Instantiate(m_flicker) as Transform;
        vfx4.parent = m_VFXHolder;
        vfx4.localPosition = Vector3.zero;
        vfx4.localScale = Vector3.one;
        yield return new WaitForSeconds(0.6f);
        // Clears every effect under the holder except the flame and the flicker, which stay on
        // screen.
        foreach (Transform child in m_VFXHolder)
        {
            if (child != vfx4 && child != vfx3)
            GameObject.Destroy(child.gameObject);
        }
        yield return new WaitForSeconds(0.1f);

        // On the first win while TutorialState is 0, the result dialog is skipped: the tutorial
        // state advances, the battle level is unloaded and the quest panel fades in.
        if (PlayerInfomation.Instance.TutorialState == 0)
        {
			yield return new WaitForSeconds(1f);
            PlayerInfomation.Instance.SetTutorialState(1);
            TutorialManager.Instance.SetTutorialState(0);
            TutorialManager.Instance.StartTutorial(1, 10, 1f);
            SoundManager.Instance.BattleEnd();
            ResourceManager.UnloadLevel();

            PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Fade);
            Panel_TopUI.Instance.Show(0.5f);
            NGUITools.SetActive(PanelManagerCtrl.Instance.m_BGObject, true);
        }
        else
        {
        PanelManagerCtrl.ShowDialog("MatchEnd_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_MatchEnd>("MatchEnd_Dlg").Set(true, reward, equiplist, cardlist, exp);
        }
    }

    //総紀錄查看播放完畢時用
    void ShowReplayPop(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            GUI_PopUp cPopUp = PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("PopupS_Dlg");
            // Moves the popup off to x = -3000 before returning to the battle history panel.
            cPopUp.gameObject.transform.localPosition = new Vector3(-3000, 0, 0);
            SoundManager.Instance.StopMusic();
            Time.timeScale = 1;
            HideMenu();
            SoundManager.Instance.BattleEnd();
            ResourceManager.UnloadLevel();
            NGUITools.SetActive(PanelManagerCtrl.Instance.m_BGObject, true);
            PanelManagerCtrl.BringIn("BattleHistory_Panel", SwitchType.Fade);
            Panel_TopUI.Instance.Show(0.5f);
        }
    }

    public bool isAutoChecked()
    {
        return m_AutoPlayBtn.isChecked;
    }

    void On_BuyVIPResult(int month, EServerErrorType result)
    {
        if (result.Get() == 0)
        {
            // After a successful purchase the saved speed becomes 3, which OnPauseEnd applies when
            // the VIP dialog closes; the forward checkbox is also set on.
            m_TimeScaleCache = 3f;
            m_ForwardBtn.isChecked = true;
        }
    }


    /// <summary>
    /// Waits a frame plus 1.5 seconds after a replay ends before asking to leave.
    /// </summary>
    IEnumerator MatchEndCoroutineOfReplay()
    {
        yield return null;
        yield return new WaitForSeconds(1.5f);
        // pop
        PanelManagerCtrl.ShowPopup(StringLoc.Loc("tEndofReplay"), ShowReplayPop);
    }

}
