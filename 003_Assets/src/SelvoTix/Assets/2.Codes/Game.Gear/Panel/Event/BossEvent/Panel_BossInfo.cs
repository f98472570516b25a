using System;
using UnityEngine;

public class Panel_BossInfo : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_BossRate;
    [SerializeField]
    GameObject[] m_TopAndBottom;
    [SerializeField]
    private CardHolder m_CardHolder;
    [SerializeField]
    private ModelHolder m_ModelHolder;
    [SerializeField]
    private NGUILabel m_BossName;
    [SerializeField]
    private NGUILabel m_RemainHp;
    [SerializeField]
    private NGUISlider m_RemainHpBar;
    [SerializeField]
    private NGUILabel m_RemainTime;
    [SerializeField]
    private NGUISprite m_ElementIcon;
    [SerializeField]
    private NGUILabel m_MyPointText;
    [SerializeField]
    private XUIButton m_CloseButton;
    [SerializeField]
    private XUIButton m_EngageBtn1;
    [SerializeField]
    private XUIButton m_EngageBtn2;
    [SerializeField]
    private XUIButton m_EngageBtn3;

    private SBossInfo m_BossInfo = null;
    private EBossAttackType m_eBossAttackType;

    [SerializeField]
    private GameObject m_NormalBossobj;

    [SerializeField]
    private GameObject m_WorldBossObj;

    [SerializeField]
    private NGUILabel m_DamageWorldBoss;

    [SerializeField]
    private NGUILabel m_RankWorldBoss;

    [SerializeField]
    private XUIButton m_LeaderBtn;
    public SBossInfo BossInfo
    {
        get { return m_BossInfo; }
    }

    void Start()
    {
        MenuObject.Instance.onCombatStart += On_CombatStart;
        MenuObject.Instance.OnKillBossResultIsFailed += On_KillBossResultIsFailed;
        MenuObject.Instance.onRequestWorldBossRankResult += On_RequestWorldBossRankResult;
        MenuObject.Instance.onClosePanel += On_ClosePanel;
        m_CloseButton.AddClickDelegate(ClickCloseDelegate);


        Panel_TopUI.Instance.Hide(0.0f);
        int randMyPointText = (int)(UnityEngine.Random.value * 5);
        m_MyPointText.text = StringLoc.Loc(string.Format("tBosstip{0}", randMyPointText));
        if (PlayerInfomation.Instance.Level <= 3)
        {
            TutorialManager.Instance.StartClientTutorial(104, 5, 0f);
        }

        m_EngageBtn1.AddClickDelegate(EngageDelegate1);
        m_EngageBtn2.AddClickDelegate(EngageDelegate2);
        m_EngageBtn3.AddClickDelegate(EngageDelegate3);
        m_eBossAttackType = new EBossAttackType(EBossAttackType.eBossAttackType_One);
        UpdateRate();
        if (m_LeaderBtn != null)
        {
            m_LeaderBtn.AddClickDelegate(LeaderCick);
        }
    }

    void On_RequestWorldBossRankResult(long bossDBID, int rank)
    {
        if (bossDBID == m_BossInfo.dbID)
        {
            m_RankWorldBoss.text = string.Format(StringLoc.Loc("tWorldBossRank"), rank);
        }
        else
        {
            m_RankWorldBoss.text = string.Format(StringLoc.Loc("tWorldBossRank"), 0);
        }
    }

    void LeaderCick(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog(GameEnum.PANEL.WorldBoss_Dlg);
        PanelManagerCtrl.GetDialogComponent<Panel_WorldBossRank>(GameEnum.PANEL.WorldBoss_Dlg).Set(m_BossInfo.dbID);
    }
    void TestBossType()
    {
        if (m_BossInfo == null) { return; }
        NGUITools.SetActive(m_WorldBossObj.gameObject, false);
        if (m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World)
        {
            NGUITools.SetActive(m_WorldBossObj.gameObject, true);
            NGUITools.SetActive(m_NormalBossobj.gameObject, false);
            long damage = 0l;
            if (PlayerInfomation.Instance.BossDamage.ContainsKey(m_BossInfo.bossID))//为了处理玩家在任意页面切换后伤害累计问题。
            {
                damage = PlayerInfomation.Instance.BossDamage[m_BossInfo.bossID];
            }
            m_DamageWorldBoss.text = string.Format(StringLoc.Loc("tWorldBossDamage"), damage);
        }
    }
    void UpdateRate()
    {
        float rate = (PlayerInfomation.Instance.bossRandNum + DataManager.Instance.BossData[m_BossInfo.bossID].Chance) / 10f;
        if (rate >= 100)
            rate = 100;
        if (DataManager.Instance.CardData.ContainsKey(m_BossInfo.bossID) && DataManager.Instance.CardData[m_BossInfo.bossID].IsEvent)
        {
            m_BossRate.text = string.Format(StringLoc.Loc("tBossRateForEvent"), rate, "%");
        }
        else
        {
            m_BossRate.text = string.Format(StringLoc.Loc("tBossRate"), rate, "%");
        }
    }
    void OnDestroy()
    {
        MenuObject.Instance.onCombatStart -= On_CombatStart;
        MenuObject.Instance.OnKillBossResultIsFailed -= On_KillBossResultIsFailed;
        MenuObject.Instance.onRequestWorldBossRankResult -= On_RequestWorldBossRankResult;
        MenuObject.Instance.onClosePanel -= On_ClosePanel;
    }

    void Update()
    {
        if (m_BossInfo != null)
        {
            TimeSpan ts = SyncTime.GetLeftTime(m_BossInfo.targetTime);
            m_RemainTime.text = string.Format(StringLoc.Loc("fRemainTimeBoss"), ts.Hours, ts.Minutes, ts.Seconds);
        }
    }

    public void Set(SBossInfo bossInfo)
    {
        m_BossInfo = bossInfo;
        CardData cardDetail = DataManager.Instance.CardData[bossInfo.bossID];
        float bossRate = (float)DataManager.Instance.BossData[bossInfo.bossID].Chance / 1000 + (float)PlayerInfomation.Instance.bossRandNum / 1000;
        float rate = (float)bossInfo.leftHP / cardDetail.HP;
        if (rate < 0.2f)
        {
            m_RemainHp.text = string.Format("[ff0000]{0:#,#}[-]/{1:#,#}", bossInfo.leftHP, cardDetail.HP);
        }
        else
        {
            m_RemainHp.text = string.Format("[ffcc33]{0:#,#}[-]/{1:#,#}", bossInfo.leftHP, cardDetail.HP);
        }
        m_RemainHpBar.sliderValue = (float)bossInfo.leftHP / cardDetail.HP;

        m_CardHolder.Set(m_BossInfo.bossID);
        m_ModelHolder.Set(m_BossInfo.bossID);

        int tColorID = (int)GameEnum.BossColor.E_Default;
        switch (cardDetail.MonsterType)
        {
            case (int)EnumMonsterType.E_BOSS:
                tColorID = (int)GameEnum.BossColor.E_Red;
                break;
            case (int)EnumMonsterType.E_HOLY_GHOST:
                tColorID = (int)GameEnum.BossColor.E_Killer;
                break;
            case (int)EnumMonsterType.E_RAID_BOSS:
                tColorID = (int)GameEnum.BossColor.E_Legend;
                break;
            case (int)EnumMonsterType.E_WORLD_BOSS:
                tColorID = (int)GameEnum.BossColor.E_WorldBoss;
                break;
            case (int)EnumMonsterType.E_GATE_BOSS:
                tColorID = (int)GameEnum.BossColor.E_Portal;
                break;
            case (int)EnumMonsterType.E_SUPER_BOSS:
                tColorID = (int)GameEnum.BossColor.E_Super;
                break;
        }
        m_BossName.text = string.Format("{1}{0}[-]", cardDetail.Name, GameEnum.BossColorString[tColorID]);
        if (m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World)
        {
            m_BossName.text = string.Format("{1}{0}[-]", cardDetail.Name, GameEnum.worldBossColor);
        }
        m_ElementIcon.spriteName = "E" + cardDetail.Element;

        TestBossType();

        if (m_BossInfo.bossType.Get() == (int)EBossType.EBossType_World)
        {
            m_RankWorldBoss.text = string.Format(StringLoc.Loc("tWorldBossRank"), 0);
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestWorldBossRank(m_BossInfo.dbID));
        }
    }

    private void ClickRankDelegate(GameObject obj)
    {
    }

    private void ClickStartDelegate(GameObject obj)
    {
        if (PlayerInfomation.Instance.BagData.Count >= PlayerInfomation.Instance.BagCapacity)
        {
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBagIsFullInQuest"), StringLoc.Loc("tBagFullInQuest_Increase"), StringLoc.Loc("tBagFullInQuest_Disciples"), GoToDisciples);
            return;
        }
        if (PlayerInfomation.Instance.BossEnergyergy <= 0)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tInsufficientBosshope1"), null);
            return;
        }
        if (m_eBossAttackType.Get() == EBossAttackType.eBossAttackType_One && PlayerInfomation.Instance.BossEnergyergy < 1)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tInsufficientBosshope1"), GoToEnergyAdd_Dlg);
            return;
        }
        if (m_eBossAttackType.Get() == EBossAttackType.eBossAttackType_Two && PlayerInfomation.Instance.BossEnergyergy < 2)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tInsufficientBosshope1"), GoToEnergyAdd_Dlg);
            return;
        }
        if (m_eBossAttackType.Get() == EBossAttackType.eBossAttackType_Three&& PlayerInfomation.Instance.BossEnergyergy < 3)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tInsufficientBosshope1"), GoToEnergyAdd_Dlg);
            return;
        }

        if (PlayerInfomation.Instance.FriendDict.Count > 0)
        {
            this.gameObject.transform.localPosition = new Vector3(0, 3000, 0);
            PanelManagerCtrl.ShowDialog(GameEnum.PANEL.FriendSelect_Dlg);
            PanelManagerCtrl.GetDialogComponent<Panel_FriendSelect>(GameEnum.PANEL.FriendSelect_Dlg).onSelectFinish = On_SelectFriend;
            Panel_TopUI.Instance.Hide(0f);
        }
        else
        {
            On_SelectFriend(null);
        }
    }

    void GoToEnergyAdd_Dlg(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowDialog(GameEnum.PANEL.EnergyAdd_Dlg);
            PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>(GameEnum.PANEL.EnergyAdd_Dlg).Set((int)ItemTable.eType.COIN);
        }
    }

    private void On_CombatStart(int mapID)
    {
        PanelManagerCtrl.DestroyDialog(GameEnum.PANEL.BossInfo_Dlg);
    }

    private void On_KillBossResultIsFailed(EServerErrorType result)
    {
        if (result.Get() == EServerErrorType.eGS_LessBossEnergy)
        {
            this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            PanelManagerCtrl.DestroyDialog(GameEnum.PANEL.BossInfo_Dlg);
            Panel_TopUI.Instance.Show(0.0f);
            PanelManagerCtrl.CurrentPanel.gameObject.SetActive(true);
            PanelManagerCtrl.BringIn(GameEnum.PANEL.Quest_Panel, SwitchType.Move);
            Panel_TopUI.Instance.SetBackPanel(GameEnum.PANEL.StartNew_Panel);
        }
    }

    private void ClickCloseDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog(GameEnum.PANEL.BossInfo_Dlg);
        Panel_TopUI.Instance.Show(0.0f);
        PanelManagerCtrl.CurrentPanel.gameObject.SetActive(true);
    }
    void On_ClosePanel()
    {
        PanelManagerCtrl.DestroyDialog(GameEnum.PANEL.BossInfo_Dlg);
        Panel_TopUI.Instance.Show(0.0f);
    }
    void On_SelectFriend(PlayerInfo info)
    {
        string id = string.Empty;
        if (info != null) { id = info.ID; }

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.KillBoss(m_BossInfo.dbID, id, m_eBossAttackType));
        PanelManagerCtrl.ShowWait();
    }

    private void OnBossEngageModel(EBossAttackType feBossAttackType)
    {
        m_eBossAttackType = feBossAttackType;
        if (PlayerInfomation.Instance.FriendDict.Count > 0)
        {
            this.gameObject.SetActive(false);
            PanelManagerCtrl.ShowDialog(GameEnum.PANEL.FriendSelect_Dlg);
            PanelManagerCtrl.GetDialogComponent<Panel_FriendSelect>(GameEnum.PANEL.FriendSelect_Dlg).onSelectFinish = On_SelectFriend;
            Panel_TopUI.Instance.Hide(0f);
        }
        else
        {
            On_SelectFriend(null);
        }
    }

    void GoToDisciples(PopupEndResult res)
    {
        PanelManagerCtrl.DestroyDialog(GameEnum.PANEL.BossInfo_Dlg);
        Panel_TopUI.Instance.Show(0.0f);
        PanelManagerCtrl.CurrentPanel.gameObject.SetActive(true);
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn(GameEnum.PANEL.Mall_Panel, SwitchType.Move);
            PanelManagerCtrl.GetPanelComponent<Panel_Mall>(GameEnum.PANEL.Mall_Panel).SetTab(GameEnum.MallTab.Disciple);
            Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Mall);
        }
        else
        {
            PanelManagerCtrl.BringIn(GameEnum.PANEL.CardHome_Panel, SwitchType.Move);
            Panel_TopUI.Instance.SetBackPanel(GameEnum.PANEL.StartNew_Panel);
            Panel_TopUI.Instance.SetTab((int)GameEnum.TopMenu.Disciples);
        }
    }

    void EngageDelegate1(GameObject fObject)
    {
        m_eBossAttackType.Set(EBossAttackType.eBossAttackType_One);
        ClickStartDelegate(fObject);
    }

    void EngageDelegate2(GameObject fObject)
    {
        m_eBossAttackType.Set(EBossAttackType.eBossAttackType_Two);
        ClickStartDelegate(fObject);
    }

    void EngageDelegate3(GameObject fObject)
    {
        m_eBossAttackType.Set(EBossAttackType.eBossAttackType_Three);
        ClickStartDelegate(fObject);
    }


}
