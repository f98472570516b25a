/*
 * Shows the end-of-match result. Set fills in the win/lose visuals, one grid tile per positive
 * reward plus one tile each for the card and equipment lists, the gained experience and the boss
 * damage. Start picks which of the PVP, boss and PVE groups stay visible by GameType. Outside
 * types 3 and 4 it also runs a coroutine that animates the experience bar and may open the
 * level-up dialog. While that runs, the close button only speeds it up; afterwards closing calls
 * SwitchPanel, which for GameType 4 first requests the boss list and resumes from On_GetBossList,
 * then routes to the next panel and destroys this dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_MatchEnd : MonoBehaviour
{
    [SerializeField]
    private XUIButton m_CloseBtn;
    [SerializeField]
    private NGUILabel m_TitleText;
    [SerializeField]
    private NGUIGrid m_Grid;
    [SerializeField]
    private NGUIDraggablePanel m_Panel;
    [SerializeField]
    private GameObject m_ItemPrefab;
    [SerializeField]
    private NGUILabel m_ExpText;
    [SerializeField]
    private NGUILabel m_TargetLevelText;
    [SerializeField]
    private NGUISlider m_ExpBar;
    [SerializeField]
    private NGUILabel m_WinChainText;
    [SerializeField]
    private NGUILabel m_PVPScoreText;
    [SerializeField]
    private NGUILabel m_BossDamageText;
    [SerializeField]
    private NGUILabel m_BossAllDamageText;
    [SerializeField]
    private Transform LevelEffect;
    [SerializeField]
	private Transform LevelEffectPanel;
	[SerializeField]
	private GameObject m_BossGroup;
	[SerializeField]
	private GameObject m_PVPGroup;
	[SerializeField]
	private GameObject m_PVEGroup;
	
	[SerializeField]
	private GameObject m_WinGroup;
	[SerializeField]
	private GameObject m_LoseGroup;

    [SerializeField]
    private Transform m_Vfx_YouWin;
    [SerializeField]
    private Transform m_VFXHolder;

    private bool m_Win = false;
    /// <summary>
    /// Both lists are filled by Set, and their counts decide which gacha panel SwitchPanel opens,
    /// with equipment taking precedence over cards.
    /// </summary>
    private List<CardInfo> m_CardList = new List<CardInfo>();
    private List<EquipmentInfo> m_EquipList = new List<EquipmentInfo>();

    private int m_GainExp;

    /// <summary>
    /// True while the experience bar coroutine runs; CloseDelegate then sets m_Skip instead of
    /// leaving, and the coroutine adds all the remaining gain in its next step.
    /// </summary>
    private bool m_InWaiting = false;
    private bool m_Skip = false;

    /// <summary>
    /// Set while the level-up dialog is open so the close button is ignored; it is cleared in
    /// onLevelUpClose.
    /// </summary>
    private bool m_ShowLevelUp = false;

    [SerializeField]
    private GameObject m_YouWin;
    [SerializeField]
    private GameObject m_YouLost;

    void Start()
    {
        m_CloseBtn.AddClickDelegate(CloseDelegate);
		// GameType 3 keeps only the PVP group and GameType 4 only the boss group; every other type
		// keeps the PVE group and animates experience.
		if(PlayerInfomation.Instance.GameType == 3)
		{
			m_PVEGroup.SetActive(false);
			
			m_BossGroup.SetActive(false);
			
		}
		else if(PlayerInfomation.Instance.GameType == 4)
		{
			m_PVEGroup.SetActive(false);
			
			m_PVPGroup.SetActive(false);
			
		}
		else {
            m_PVPGroup.SetActive(false);
            m_BossGroup.SetActive(false);
            // The coroutine reads m_GainExp on its first step, so Set has to run before Start for
            // the bar to animate the gained amount.
            StartCoroutine(EXPBarCouroutine());
            m_InWaiting = true;
        }

        // SwitchPanel waits for this reply in GameType 4; the handler is removed in OnDestroy so
        // the singleton's event does not call into a destroyed panel.
        MenuObject.Instance.onGetBossList += On_GetBossList;
        
	}

    void OnDestroy()
    {
        MenuObject.Instance.onGetBossList -= On_GetBossList;
    }
	
    public void Set(
        bool win, 
        Dictionary<int, int> reward, 
        List<EquipmentInfo> equilList, 
        List<CardInfo> cardlist, 
        int exp)
    {
        m_Win = win;

        if (win)
        {
            m_TitleText.text = StringLoc.Loc("tWin");
            m_LoseGroup.SetActive(false);
			m_WinChainText.text = PlayerInfomation.Instance.PVPValue.ToString();
			m_WinChainText.color = Color.green;
            SoundManager.Instance.uiSounds.Play("Stinger_YouWin", gameObject);
            // boss_killed is posted only for GameType 2 wins on map IDs divisible by 5, e.g. map
            // 10 posts it and map 11 does not.
            if (PlayerInfomation.Instance.GameType == 2)
            {
                if (MainGameUnity.Instance.game.cur_mapID % 5 == 0)
                {
                    ChargeManager.Instance.PostMessage("boss_killed", MainGameUnity.Instance.game.cur_mapID.ToString());
                }
            }
        }
        else
        {
            m_TitleText.text = StringLoc.Loc("tLose");
            m_WinGroup.SetActive(false);
			m_WinChainText.text = PlayerInfomation.Instance.PVPValue.ToString();

			SoundManager.Instance.uiSounds.Play("Stingers_YouLose", gameObject);

            // A loss at level 1 or 2 with at least ten bag entries starts client tutorial 105.
            if (PlayerInfomation.Instance.Level < 3 && PlayerInfomation.Instance.BagData.Count >= 10)
            {
                TutorialManager.Instance.StartClientTutorial(105, 5, 0);
            }

        }
        SetYinLost(m_Win);

        // tCnt counts grid tiles: one per reward with a positive value and at most one each for
        // the card and equipment lists, which show the list length rather than a tile per entry.
        int tCnt = 0;
        // Kept for SwitchPanel, which passes it to the item show dialog and counts it in
        // GetRewardCount.
        m_Reward = reward;
        foreach (var item in reward)
        {
            int v = item.Value;
            if (v > 0)
            {
                CreateItem(item.Key, v);
                tCnt++;
            }
        }
        if (cardlist != null)
        {
			foreach(var item in cardlist)
			{
				m_CardList.Add(item);
			}
        	if(m_CardList.Count>0)
			{
				CreateItemOfCard(m_CardList.Count);
				tCnt++;
			}
        }
		if(equilList != null)
		{
			foreach(var item in equilList)
			{
				m_EquipList.Add(item);
			}
			if(m_EquipList.Count>0)
			{
				CreateItemOfCard(m_EquipList.Count);
				tCnt++;
			}
		}
        // Up to three tiles are centred by shifting the grid left by half the span from the first
        // to the last cell: with cellWidth 100, three tiles give x = -100 and one tile gives 0.
        // More tiles start at a fixed x of -330.
        if (tCnt <= 3)
        {
            Vector3 temp = m_Grid.transform.localPosition;
            temp.x = -m_Grid.cellWidth * (tCnt - 1) / 2;
            m_Grid.transform.localPosition = temp;
        }
        else
        {
            Vector3 temp = m_Grid.transform.localPosition;
            temp.x = -330f;
            m_Grid.transform.localPosition = temp;
        }

        // Stored for EXPBarCouroutine; the same number is also shown as the PVP score.
        m_GainExp = exp;
        m_ExpText.text = string.Format(StringLoc.Loc("fExpGain"), exp);
		
		m_PVPScoreText.text = exp.ToString();
		
		// Total damage adds the damage already recorded in BossDamage for this boss (0 when
		// absent) to this fight's start health minus end health. The "#,#" format groups
		// thousands, so 1234567 prints as 1,234,567, and it prints 0 as an empty string.
		if(MainGameUnity.Instance.BossDBId > 0)
		{
			long tBossHealth = 0;
			long tbossHealth = 0;
			if(PlayerInfomation.Instance.BossDamage.ContainsKey(MainGameUnity.Instance.BossDBId))
			{
				tBossHealth = PlayerInfomation.Instance.BossDamage[MainGameUnity.Instance.BossDBId];
			}
			tbossHealth = MainGameUnity.Instance.game.BossStartHealth - MainGameUnity.Instance.game.BossEndHealth;
			
			m_BossAllDamageText.text = (tBossHealth + tbossHealth).ToString("#,#");
			m_BossDamageText.text = tbossHealth.ToString("#,#");
		}

        if (win)
        {
            OnPlayYouWin();
        }
    }

    /// <summary>
    /// Hides both banners first, then shows only the one that matches the result.
    /// </summary>
    void SetYinLost(bool twin)
    {
        NGUITools.SetActive(m_YouLost, false);
        NGUITools.SetActive(m_YouWin, false);
        if (!twin)
        {
            NGUITools.SetActive(m_YouLost, true);
        }
        else
        {
            NGUITools.SetActive(m_YouWin, true);
        }
    }

    /// <summary>
    /// Adds one reward tile under the grid and resets it to unit scale and zero local position
    /// after parenting. The name pads the id to at least three digits, e.g. id 7 gives Item007.
    /// </summary>
    void CreateItem(int id, int val)
    {
        if (val == 0)
            return;
        GameObject g = Instantiate(m_ItemPrefab) as GameObject;
        BagItem item = g.GetComponent<BagItem>();
		g.AddComponent<NGUIDragPanelContents>();
        g.transform.parent = m_Grid.transform;
        g.transform.localScale = Vector3.one;
        g.transform.localPosition = Vector3.zero;
        g.name = string.Format("Item{0:000}", id);
        item.Set(id, val);
    }
	
	/// <summary>
	/// Adds a tile that shows a count with the card slot icon instead of an item id; Set uses it
	/// for both the card list and the equipment list.
	/// </summary>
	void CreateItemOfCard(int val)
    {
        GameObject g = Instantiate(m_ItemPrefab) as GameObject;
		g.AddComponent<NGUIDragPanelContents>();
        BagItem item = g.GetComponent<BagItem>();
        g.transform.parent = m_Grid.transform;
        g.transform.localScale = Vector3.one;
        g.transform.localPosition = Vector3.zero;
        g.name = string.Format("Item{0:000}", "999999");
        item.SetOther(val,"Icon_cardslot");
    }

    /// <summary>
    /// Animates the bar from the previous level and experience through the gained amount, with all
    /// values multiplied by 10 and held as uint. Each frame adds ceil(gain*10*deltaTime/3), so the
    /// whole gain takes about three seconds: with a gain of 50 and a 0.02 s frame, 500*0.02/3 =
    /// 3.33 adds 4 units. The last step is clamped to what is left, or taken whole once m_Skip is
    /// set.
    /// </summary>
    IEnumerator EXPBarCouroutine()
    {
        float needTime = 3f;

        uint curExp = PlayerInfomation.Instance.PrevEXP * 10;
        int curLv = PlayerInfomation.Instance.PrevLevel;
        uint needExp = PlayerInfomation.Instance.PrevNeedExp * 10;
        uint leftExp = (uint)m_GainExp * 10;

        m_TargetLevelText.text = string.Format(StringLoc.Loc("fLv"), curLv);
        m_ExpBar.sliderValue = (float)curExp / (float)needExp;

        // Waits one frame so the starting bar is drawn before it begins to move.
        yield return null;
        while (leftExp > 0)
        {
            uint delta = (uint)Mathf.CeilToInt(m_GainExp * 10 * Time.deltaTime / needTime);
            if (delta > leftExp || m_Skip) delta = leftExp;
            curExp += delta;
            // On reaching the requirement, the bar fills and the level label turns green. The next
            // level's need is taken from PlayerInfomation.NeedExp, and the level effect plays
            // before the panel shrinks and the level-up dialog opens. The loop keeps running
            // afterwards until the gain is used up.
            if (curExp >= needExp)
            {
                m_ExpBar.sliderValue = 1f;
                curLv++;
                m_TargetLevelText.text = string.Format(StringLoc.Loc("fLv"), curLv);
                m_TargetLevelText.color = Color.green;
                yield return new WaitForSeconds(0.1f);
                // Overflow carries over: with needExp 1000 and curExp 1030, the next level starts
                // at 30.
                curExp -= needExp;
                needExp = PlayerInfomation.Instance.NeedExp * 10;

                Transform levelFF = Instantiate(LevelEffect) as Transform;
                levelFF.parent = LevelEffectPanel.transform;
                levelFF.localScale = Vector3.one;
                levelFF.localPosition = Vector3.zero;
                yield return new WaitForSeconds(2f);
                TweenScale.Begin(gameObject, 0.2f, new Vector3(0.01f, 0.01f, 0.01f));

                yield return new WaitForSeconds(0.2f);


                m_ShowLevelUp = true;
                PanelManagerCtrl.ShowDialog("LevelUp_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_LevelUp> ("LevelUp_Dlg").Init (curLv);
                // onLevelUpClose continues to SwitchPanel once the dialog closes, because the
                // close button is ignored while m_ShowLevelUp is set.
                PanelManagerCtrl.GetDialogComponent<Panel_LevelUp> ("LevelUp_Dlg").onClose += new Panel_LevelUp.OnClose (onLevelUpClose);
                ChargeManager.Instance.PostMessage("level_up");
            }

            leftExp -= delta;
            m_ExpBar.sliderValue = (float)curExp / (float)needExp;

            yield return null;
        }
        // Copies the current values into the Prev fields so the next match-end bar starts from
        // where this one ends.
        PlayerInfomation.Instance.PrevEXP = PlayerInfomation.Instance.EXP;
        PlayerInfomation.Instance.PrevNeedExp = PlayerInfomation.Instance.NeedExp;
        PlayerInfomation.Instance.PrevLevel = PlayerInfomation.Instance.Level;
		
        // Cleared only after the whole gain is shown; with a gain of 0 the loop is skipped and
        // this runs on the second step.
        m_InWaiting = false;
    }

    public void onLevelUpClose()
    {
		SoundManager.Instance.BattleEnd();
        m_ShowLevelUp = false;
        SwitchPanel();
    }

    /// <summary>
    /// Order matters: a running bar is skipped first, an open level-up dialog then blocks closing,
    /// and only after both does the panel switch.
    /// </summary>
    void CloseDelegate(GameObject obj)
    {
        if (m_InWaiting)
        {
            m_Skip = true;
            return;
        }
        if (m_ShowLevelUp)
        {
            return;
        }
		
        // In tutorial states 21 and 28, SwitchPanel shows the rewards in the item show dialog
        // instead of routing to another panel, provided GetRewardCount finds at least one.
        if (PlayerInfomation.Instance.TutorialState == 21 || PlayerInfomation.Instance.TutorialState == 28)
        {
            m_IsShowItem = true;
        }

        SwitchPanel();
    }
    private bool m_IsShowItem = false;

    private Dictionary<int, int> m_Reward;
    /// <summary>
    /// Counts reward entries except keys 99999 through 100008, and returns 0 when Set has not run.
    /// </summary>
    private int GetRewardCount()
    {
        int count = 0;
        if (m_Reward == null)
            return 0;
        foreach (var item in m_Reward)
        {
            if (item.Key > 99998 && item.Key < 100009)
            {
                continue;
            }
            else
                count++;
        }

        return count;
    }

    /// <summary>
    /// isBossBattle marks that the boss list request for GameType 4 has been sent. The second
    /// SwitchPanel call, from On_GetBossList, then routes onward instead of asking again, and
    /// resets the flag.
    /// </summary>
    private bool isBossBattle = false;
    public mapBossInfo mbossMap;
    private void SwitchPanel()
    {
		if(PlayerInfomation.Instance.GameType == 4 && !isBossBattle)
		{
            isBossBattle = true;
			// request boss list
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GetBossList());
			PanelManagerCtrl.ShowWait();
			return;
		}

        isBossBattle = false;
        SoundManager.Instance.BattleEnd();
        // The item show dialog replaces all the routing below. Otherwise equipment rewards win
        // over card rewards, and then the top tab, the game type and the last quest ID pick the
        // panel, checked in that order.
        if (m_IsShowItem && GetRewardCount() >= 1)
        {
            PanelManagerCtrl.ShowDialog("ItemShow_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_ItemShow>("ItemShow_Dlg").Set(m_Reward,m_CardList);
            PanelManagerCtrl.DestroyDialog(gameObject.name);
        }
        else
        {
            ResourceManager.UnloadLevel();
			NGUITools.SetActive(PanelManagerCtrl.Instance.m_BGObject, true);
            if (m_EquipList.Count > 0) {
				PanelManagerCtrl.BringIn("EquipGacha_Panel", SwitchType.None);
                PanelManagerCtrl.GetPanelComponent<Panel_EquipGacha>("EquipGacha_Panel").Set(m_EquipList, StringLoc.Loc("tRewardCollected"));

                PanelManagerCtrl.GetPanelComponent<Panel_EquipGacha> ("EquipGacha_Panel").BackPanel = "Quest_Panel";
                PanelManagerCtrl.DestroyDialog(gameObject.name);
            } else if(m_CardList.Count>0)
			{
                PanelManagerCtrl.BringIn("CardGacha_Panel", SwitchType.None);
                PanelManagerCtrl.GetPanelComponent<Panel_CardGacha> ("CardGacha_Panel").Set (m_CardList, StringLoc.Loc("tRewardCollected"));
                PanelManagerCtrl.GetPanelComponent<Panel_CardGacha> ("CardGacha_Panel").BackPanel = "Quest_Panel";
                PanelManagerCtrl.DestroyDialog(gameObject.name);
			}
            else if(Panel_TopUI.Instance.GetTab() == 2)
			{
				PanelManagerCtrl.BringIn("Arena_Panel", SwitchType.Fade);
			}
            else if (PlayerInfomation.Instance.GameType == 5)
            {
                PanelManagerCtrl.BringIn("HomeLostIsland_Panel", SwitchType.Fade);
            }
			else if(PlayerInfomation.Instance.GameType == 4)
			{
                // With no boss list received, or an empty one, the player goes to Quest_Panel;
                // otherwise isValid chooses between the two boss list panels, and either is
                // initialised with the map's values.
                if(mbossMap == null)
                {
                    PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Fade);
                }
                else
                {
                    List<SBossInfo> tlist=new List<SBossInfo>();
            		foreach(var it in mbossMap)
            		{
            			tlist.Add(it.Value);
            		}
                    if(tlist.Count>0)
                    {
                        if(!PlayerInfomation.Instance.isValid)
                        {
                            PanelManagerCtrl.BringIn("BossList_Panel", SwitchType.Move);
                            PanelManagerCtrl.GetPanelComponent<Panel_BossList>("BossList_Panel").Init(tlist);
                        }
                        else
                        {
                            PanelManagerCtrl.BringIn("BossList2_Panel", SwitchType.Move);
                            PanelManagerCtrl.GetPanelComponent<Panel_BossList>("BossList2_Panel").Init(tlist);
                        }
                    }
                        else
                    {
                        PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Fade);
                    }
                }
			}

            else if(PlayerInfomation.Instance.LastQuestID >= 4400 && PlayerInfomation.Instance.LastQuestID <= 4420)
            {
                PanelManagerCtrl.BringIn("Activity_Panel", SwitchType.Fade);
            }
            else if(PlayerInfomation.Instance.LastQuestID >= 650 && PlayerInfomation.Instance.LastQuestID <= 665)
            {
                if(PlayerInfomation.Instance.Clan != null)
                {
                    PanelManagerCtrl.BringIn("ClanQuest_Panel", SwitchType.Fade);
                }
                else
                {
                    PanelManagerCtrl.BringIn("ClanHomeEmpty_Panel", SwitchType.Fade);
                }
            }
            else
            {
                PanelManagerCtrl.BringIn("Quest_Panel", SwitchType.Fade);
            }
            PanelManagerCtrl.DestroyDialog(gameObject.name);
            Panel_TopUI.Instance.Show(0.5f);
        }
    }

    void OnPlayYouWin ()
    {
    }

    /// <summary>
    /// Waits 0.1 s, then places the win effect under m_VFXHolder. The layer is copied because an
    /// instantiated object keeps its prefab's layer rather than taking its parent's.
    /// </summary>
    IEnumerator OnYouWinVFX ()
    {
        yield return new WaitForSeconds(0.1f);
        Transform vfx = Instantiate(m_Vfx_YouWin) as Transform;
        vfx.parent = m_VFXHolder;
        vfx.localPosition = Vector3.zero;
        vfx.localScale = Vector3.one;
        
        vfx.gameObject.layer = m_VFXHolder.gameObject.layer;
    }
	
	/// <summary>
	/// This is the reply to the request sent from SwitchPanel: it stores the map, hides the wait
	/// indicator and calls SwitchPanel again, which now routes because isBossBattle is set.
	/// </summary>
	void On_GetBossList(mapBossInfo bossMap)
	{
		mbossMap=bossMap;
        PanelManagerCtrl.HideWait();
        SwitchPanel();
	}
}
