/*
 * Drives the detail pop-up for one owned card and routes the player from it to the card's skill,
 * upgrade, evolve, enhance, devil-blood and equipment panels. Set fills the shared base display,
 * then decides which buttons stay enabled and which hint effects show, from the card's level,
 * rarity, evolve level and the player's bag and deck. Each button handler follows the same order:
 * store the panel to return to in PanelManagerCtrl.cachedPanel, bring in the target panel, hand it
 * the card held in m_Holder, then Close this pop-up. The Equip button instead sends deck/bag swap
 * requests to the server or opens the swap dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_CardDetailManage : Panel_CardDetail
{
    #region SerializeField
    [SerializeField]
    private GameObject m_JokeInfo;
    [SerializeField]
    private NGUILabel m_Evolvelabel;
    [SerializeField]
    private XUIButton m_SkillBtn;
    [SerializeField]
    private XUIButton m_UpgradeBtn;
    [SerializeField]
    private XUIButton m_EvolveBtn;
    [SerializeField]
    private XUIButton m_DemonFruitBtn;
    [SerializeField]
    private XUIButton m_EquipSwichEquipBtn;
    [SerializeField]
    private XUIButton m_DevilBloodBtn;
    [SerializeField]
    private XUIButton m_BackBtn;
    [SerializeField]
    private XUIButton m_EquipBtn;
    [SerializeField]
    private NGUILabel m_EquipText;
    [SerializeField]
    private Panel_CardInfo m_InfoPanel;
    [SerializeField]
    private GameObject m_IsFullLevel;
    [SerializeField]
    private GameObject m_EvolveVFX;
    [SerializeField]
    private GameObject m_EquipmentVFX;
    private string m_CachePanel;
    public bool isShow = false;
    [SerializeField]
    private GameObject m_UpgradeObj;
    [SerializeField]
    private SmFindCardItem m_SmFindCardItem;
    #endregion SerializeField
    // Use this for initialization
    protected override void Start()
    {
        // The base Start runs first. InitBtn then reads isShow, so isShow must be set before Start
        // runs if the buttons are to be locked.
        base.Start();
        InitBtn();
        m_SkillBtn.AddClickDelegate(SkillClickDelegate);
        m_UpgradeBtn.AddClickDelegate(UpgradeClickDelegate);
        m_EvolveBtn.AddClickDelegate(EvolveClickDelegate);
        m_DemonFruitBtn.AddClickDelegate(DemonFruitClickDelegate);
        m_EquipBtn.AddClickDelegate(EquipDelegate);
        // The swap-equipment and devil-blood buttons are optional in the prefab, so they are
        // null-checked. The swap-equipment button stays clickable only once MissionState has
        // reached StartHardMission.
        if (m_EquipSwichEquipBtn != null)
        {
            m_EquipSwichEquipBtn.AddClickDelegate(EquipSwichEquipDelegate);
            if (PlayerInfomation.Instance.MissionState < GameEnum.StartHardMission)
            {
                m_EquipSwichEquipBtn.isEnabled = false;
            }
        }

        if (m_DevilBloodBtn != null)
        {
            m_DevilBloodBtn.AddClickDelegate(DevilBloodDelegate);
        }

        m_BackBtn.AddClickDelegate(BackDelegate);
    }

    /// <summary>
    /// When the pop-up is opened only for viewing (isShow true), six action buttons are turned off:
    /// skill, upgrade, evolve, demon fruit, back and equip.
    /// </summary>
    private void InitBtn()
    {
        if (isShow)
        {
            m_SkillBtn.isEnabled = false;
            m_UpgradeBtn.isEnabled = false;
            m_EvolveBtn.isEnabled = false;
            m_DemonFruitBtn.isEnabled = false;
            m_BackBtn.isEnabled = false;
            m_EquipBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// Set never turns the upgrade or evolve buttons back on. It only disables them, so their state
    /// comes from the prefab plus these checks.
    /// </summary>
    public override void Set(CardInfo info)
    {
        base.Set(info);
        if (m_SmFindCardItem != null)
        {
            m_SmFindCardItem.Set(info, gameObject);
        }

        // The equip button's caption follows the same three cases that EquipDelegate acts on. A
        // card already in the deck shows Unequip. A deck holding 4 or more cards shows Swap. Any
        // other case shows Equip.
        if (info.BagID == (int)GameEnum.RowLabel.Deck)
        {
            m_EquipText.text = StringLoc.Loc("bUnequip");
        }
        else if (PlayerInfomation.Instance.DeckData.Count >= 4)
        {
            m_EquipText.text = StringLoc.Loc("bSwap");
        }
        else
        {
            m_EquipText.text = StringLoc.Loc("bEquip");
        }

        if (info.Level == info.MaxLevel)
        {
            m_UpgradeBtn.isEnabled = false;
        }

        // Normal evolving is allowed while Rarity exceeds EvolveLevel + 1. For example, rarity 5
        // at evolve level 3 gives 5 > 4, which can evolve, while rarity 4 at evolve level 3
        // cannot. At the cap, the button stays on only for the nightmare case: evolve level 3 and
        // level 25.
        if (info.Data.Rarity <= info.EvolveLevel + 1)
        {
            if (IsShowNightmare(info))
            {
            }
            else
            {
                m_EvolveBtn.isEnabled = false;
            }
        }
        else
        {
            // The evolve hint effect appears only when the bag already holds every material that
            // CanEvolve requires.
            if (CanEvolve() && m_EvolveVFX != null)
            {
                m_EvolveVFX.SetActive(true);
            }
        }

        if (m_EquipSwichEquipBtn != null && m_EquipmentVFX != null && info.EquipmentCanUpgrade)
        {
            m_EquipmentVFX.SetActive(true);
        }

        m_InfoPanel.ShowDetail(info);
        ShowFullLevelVfx();
        UpdateLabel(info);
        // The upgrade hint is refreshed only below max level. At max level m_UpgradeObj keeps
        // whatever state it had.
        if (info.Level != info.MaxLevel)
        {
            CanUpgradeCard();
        }

        // The devil-blood button is enabled exactly when DataManager has devil-blood data for this
        // card.
        if (m_DevilBloodBtn != null)
        {
            DevilBloodData tDevilBloodData = DataManager.Instance.GetDevilBloodData(info, true);
            if (tDevilBloodData == null)
            {
                m_DevilBloodBtn.isEnabled = false;
            }
            else
            {
                m_DevilBloodBtn.isEnabled = true;
            }
        }

        ShowAugmentIcon(info);
    }

    //显示增幅药icon
    private void ShowAugmentIcon(CardInfo pInfo)
    {
        // The augment icon is an optional AugmentItem component on the devil-blood button itself.
        if (m_DevilBloodBtn != null)
        {
            AugmentItem tAugmentItem = m_DevilBloodBtn.GetComponent<AugmentItem>();
            if (tAugmentItem != null)
            {
                tAugmentItem.Set(pInfo);
            }
        }
    }

    //update label
    private void UpdateLabel(CardInfo info)
    {
        // The label switches to the nightmare text at a smaller font size, 50 instead of 70, under
        // the same test that EvolveClickDelegate uses to pick the rune-evolve panel.
        if (m_Evolvelabel == null)
        {
            return;
        }
        if (IsCanNightmare(info))
        {
            m_Evolvelabel.text = StringLoc.Loc("tNightmareEvolve");
            m_Evolvelabel.fontSize = 50;
        }
        else
        {
            m_Evolvelabel.text = StringLoc.Loc("UI_CardDetail_Evolve");
            m_Evolvelabel.fontSize = 70;
        }
    }

    /// <summary>
    /// Stores the caller's panel name after the normal Set. EquipSwichEquipDelegate later uses it
    /// as the return target.
    /// </summary>
    public void Set(CardInfo info, string cachestr)
    {
        Set(info);
        m_CachePanel = cachestr;
    }

    /// <summary>
    /// Checks the bag for evolve materials, using a copy of the bag's cards without the card being
    /// shown, so the card cannot count as its own material.
    /// </summary>
    private bool CanEvolve()
    {
        List<CardInfo> tCheck = new List<CardInfo>(PlayerInfomation.Instance.BagData.Values);
        CardInfo tInfo = m_Holder.Card.Info;

        tCheck.Remove(tInfo);

        // Reads at most three material IDs and stops at the first ID of 0 or below. Each match is
        // removed from the copy, so repeated IDs need distinct cards. For example, materials {101,
        // 101, 0} need two other bag cards with ID 101.
        for (int i = 0; i < 3; i++)
        {
            int ID = tInfo.Data.EvolveMaterial[i];
            if (ID <= 0)
            {
                break;
            }

            CardInfo tCard = tCheck.Find(x => x.ID == ID);

            if (tCard == null)
            {
                return false;
            }
            else
            {
                tCheck.Remove(tCard);
            }
        }

        return true;
    }

    /// <summary>
    /// Shows the full-level skill-training hint when a learned skill can still be trained. The
    /// tutorial must be past TUTORIAL_FOLLOW, and SkillTrainingNum must be below SkillTrainingMax.
    /// </summary>
    private void ShowFullLevelVfx()
    {
        if (m_IsFullLevel == null)
        {
            return;
        }

        bool showAni = false;
        // Skill IDs of 0 are empty entries. The learn map is keyed by skillID / 100, so skill 1203
        // looks up key 12.
        foreach (int iSkillID in m_Holder.Card.Info.Data.Skill)
        {
            if (iSkillID == 0)
            {
                continue;
            }

            if (m_Holder.Card.Info.SkillLearnMap.ContainsKey(iSkillID / 100))
            {
                SkillLearnInfo tSkill = m_Holder.Card.Info.SkillLearnMap[iSkillID / 100];
                // A learned entry whose ID % 100 is not 10 turns the hint on and ends the scan.
                // For example, 1207 gives 7 and shows the hint, while 1210 does not.
                if (tSkill.ID % 100 != 10)
                {
                    showAni = true;
                    break;
                }
            }
            else
            {
                // Any skill missing from the learn map hides the hint and ends the scan, even if
                // an earlier skill had turned it on.
                showAni = false;
                break;
            }
        }

        if (PlayerInfomation.Instance.TutorialState <= (int)TutorialType.TUTORIAL_FOLLOW)
        {
            showAni = false;
        }

        NGUITools.SetActive(m_IsFullLevel, showAni && PlayerInfomation.Instance.SkillTrainingNum < PlayerInfomation.Instance.SkillTrainingMax);
    }

    /// <summary>
    /// Acts on the card according to where it sits now. A deck card goes back to the bag. With a
    /// full deck (4 or more cards) the swap dialog opens. Otherwise the card moves into the first
    /// free deck slot.
    /// </summary>
    private void EquipDelegate(GameObject obj)
    {
        if (m_Holder.Card.Info.BagID == (int)GameEnum.RowLabel.Deck)
        {
            // The card in deck Slot0 cannot be unequipped. In that case a popup is shown and the
            // method returns without closing the pop-up.
            if (PlayerInfomation.Instance.DeckData.ContainsKey((int)GameEnum.TopRowCardNumber.Slot0))
            {
                CardInfo tFirstSlotCard = PlayerInfomation.Instance.DeckData[(int)GameEnum.TopRowCardNumber.Slot0];
                if (m_Holder.Card.Info.bagSlot == tFirstSlotCard.bagSlot)
                {
                    PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoCanunEquipfirstSlot"));
                    return;
                }
            }
            // Requests a swap from this card's deck slot into the bag row. 65535u is passed as the
            // target slot.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SwapItem(
                (int)GameEnum.RowLabel.Deck,
                (uint)m_Holder.Card.Info.bagSlot,
                (int)GameEnum.RowLabel.Bag,
                65535u
                ));
        }
        else if (PlayerInfomation.Instance.DeckData.Count >= 4)
        {
            // The swap dialog receives the bag slot of the card that should enter the deck.
            PanelManagerCtrl.ShowDialog("SwapCard_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_SwapCard>("SwapCard_Dlg").Set(m_Holder.Card.Info.bagSlot);
        }
        else
        {
            // Scans deck slots from Slot0 up to 3 and sends a single request, for the first slot
            // not present in DeckData.
            for (int i = (int)GameEnum.TopRowCardNumber.Slot0; i < 4; i++)
            {
                if (PlayerInfomation.Instance.DeckData.ContainsKey(i))
                {
                    continue;
                }

                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SwapItem(
                    (int)GameEnum.RowLabel.Bag,
                    (uint)m_Holder.Card.Info.bagSlot,
                    (int)GameEnum.RowLabel.Deck,
                    (uint)i));
                break;
            }
        }
        // Every path except the Slot0 refusal ends here and closes the pop-up.
        Close();
    }
    /// <summary>
    /// 负重按钮的回调函数
    /// </summary>
    /// <param name="obj"></param>
    private void EquipSwichEquipDelegate(GameObject obj)
    {
        // The cached return panel is replaced only when a name longer than 5 characters was passed
        // to Set(info, cachestr). Otherwise the earlier cachedPanel stays.
        if (m_CachePanel != null && m_CachePanel.Length > 5)
        {
            PanelManagerCtrl.cachedPanel = m_CachePanel;
        }

        PanelManagerCtrl.BringIn("CardEquipDeck_Panel", SwitchType.Fade);
        PanelManagerCtrl.GetPanelComponent<Panel_EquipDeck>("CardEquipDeck_Panel").Set(m_Holder.Card.Info);
        Close();
    }
    /// <summary>
    ///  炼金药剂的回调函数
    /// </summary>
    /// <param name="obj"></param>
    private void DevilBloodDelegate(GameObject obj)
    {
        // The current panel's name is cached before BringIn replaces CurrentPanel, so the
        // devil-blood panel and the top bar can return here.
        PanelManagerCtrl.cachedPanel = PanelManagerCtrl.CurrentPanel.gameObject.name;
        Panel_TopUI.Instance.SetBackPanel(PanelManagerCtrl.cachedPanel);
        PanelManagerCtrl.BringIn("DevilBlood_Panel", SwitchType.Fade);
        PanelManagerCtrl.GetPanelComponent<Panel_DevilBlood>("DevilBlood_Panel").Set(m_Holder.Card.Info);
        Close();
    }
    /// <summary>
    /// 技能按钮的回调
    /// </summary>
    /// <param name="obj"></param>
    private void SkillClickDelegate(GameObject obj)
    {
        // Caching the current panel before BringIn is what lets the target panel find its way
        // back. Panel_CardEnhance, for example, reads cachedPanel in its Start.
        PanelManagerCtrl.cachedPanel = PanelManagerCtrl.CurrentPanel.gameObject.name;
        PanelManagerCtrl.BringIn("CardSkill_Panel", SwitchType.None);
        PanelManagerCtrl.GetPanelComponent<Panel_CardSkill>("CardSkill_Panel").SetCard(m_Holder.Card.Info);
        Close();
    }
    /// <summary>
    /// 升级按钮的回调
    /// </summary>
    /// <param name="obj"></param>
    private void UpgradeClickDelegate(GameObject obj)
    {
        // Upgrade opens with a Move transition. Skill uses None and devil blood uses Fade.
        PanelManagerCtrl.cachedPanel = PanelManagerCtrl.CurrentPanel.gameObject.name;
        CardInfo tInfo = m_Holder.Card.Info;
        PanelManagerCtrl.BringIn("CardUpgrade_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_CardUpgrade>("CardUpgrade_Panel").SetCard(tInfo);
        Close();
    }
    /// <summary>
    /// 进化按钮的回调
    /// </summary>
    /// <param name="obj"></param>
    private void EvolveClickDelegate(GameObject obj)
    {
        PanelManagerCtrl.cachedPanel = PanelManagerCtrl.CurrentPanel.gameObject.name;
        CardInfo tInfo = m_Holder.Card.Info;

        // Cards at evolve level 3 and level 25 go to the rune-evolve panel. All others go to the
        // rebirth panel.
        if (IsCanNightmare(tInfo))
        {
            PanelManagerCtrl.BringIn("RuneEvolve_Panel", SwitchType.Move);
            PanelManagerCtrl.GetPanelComponent<Panel_RuneEvolove>("RuneEvolve_Panel").Set(tInfo);
            
        }
        else
        {
            PanelManagerCtrl.BringIn("CardRebirth_Panel", SwitchType.Move);
            PanelManagerCtrl.GetPanelComponent<Panel_CardRebirth>("CardRebirth_Panel").SetCard(tInfo);
        }
        Close();
    }
    /// <summary>
    /// 强化药按钮的回调
    /// </summary>
    /// <param name="obj"></param>
    private void DemonFruitClickDelegate(GameObject obj)
    {
        PanelManagerCtrl.cachedPanel = PanelManagerCtrl.CurrentPanel.gameObject.name;
        PanelManagerCtrl.BringIn("CardEnhance_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_CardEnhance>("CardEnhance_Panel").SetCard(m_Holder.Card.Info);
        Close();
    }

    /// <summary>
    /// 退出按钮的回调
    /// </summary>
    /// <param name="obj"></param>
    private void BackDelegate(GameObject obj)
    {
        Close();
    }

    /// <summary>
    /// 是否可以进行噩梦强化
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private bool IsCanNightmare(CardInfo info)
    {
        // Nightmare evolving requires exactly evolve level 3 and level 25. Any other pair returns
        // false.
        if (info.EvolveLevel == 3 && info.Level == 25)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否显示噩梦强化
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    private bool IsShowNightmare(CardInfo info)
    {
        // Uses the same evolve level 3 and level 25 test. Set uses this one to keep the evolve
        // button on for capped cards.
        if (info.EvolveLevel == 3 && info.Level == 25)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 判断是否 可以升级
    /// </summary>
    private void CanUpgradeCard()
    {

        // Shows m_UpgradeObj when the card reports CardCanUpgrade and hides it otherwise. Nothing
        // happens if the object is absent.
        if (m_UpgradeObj == null)
        {
            return;
        }
        if (m_Holder.Card.Info.CardCanUpgrade)
        {
            NGUITools.SetActive(m_UpgradeObj, true);
        }
        else
        {
            NGUITools.SetActive(m_UpgradeObj, false);
        }
    }

    /// <summary>
    /// Computes the experience that feeding tCardInfo gives to _cardInfo. The local named id holds
    /// the fed card's rarity and is both the row key into CardlevelExp and a multiplier.
    /// </summary>
    public int SingleCardExp(CardInfo tCardInfo, CardInfo _cardInfo)
    {
        int id = DataManager.Instance.CardData[tCardInfo.ID].Rarity;
        int eveLvl = DataManager.Instance.CardData[tCardInfo.ID].evolve;
        int exp = 0;
        // Item-type cards return fixed values: 100, 300 or 500 for IDs 80001 to 80003. Any other
        // item falls through with exp 0 and so returns 0.
        if (tCardInfo.Data.JobType == (int)EJob.Item)
        {
            if (tCardInfo.ID == 80001)
            {
                return 100;
            }
            if (tCardInfo.ID == 80002)
            {
                return 300;
            }
            if (tCardInfo.ID == 80003)
            {
                return 500;
            }
        }
        else if (tCardInfo.ID == _cardInfo.ID)
        {
            // Base experience is the SameID value when both cards share an ID. Otherwise it is
            // SameAttr when their elements match, and DiffAttr in every other case.
            exp = DataManager.Instance.CardlevelExp[id].SameID;
        }
        else if (DataManager.Instance.CardData[tCardInfo.ID].Element == DataManager.Instance.CardData[_cardInfo.ID].Element)
        {

            exp = DataManager.Instance.CardlevelExp[id].SameAttr;
        }
        else
        {
            exp = DataManager.Instance.CardlevelExp[id].DiffAttr;
        }
        // The result is base × (rarity + (level − 1) × 0.1), truncated, then multiplied by the
        // evolve value. For example, base 100, rarity 3, level 11 and evolve 2 give (int)(100 ×
        // 4.0) × 2 = 800.
        int _exp = (int)(exp * (id + (tCardInfo.Level - 1) * 0.1f)) * eveLvl;
        return _exp;
    }

    /// <summary>
    /// Turns on the optional find-card item. It is filled by Set whenever it exists.
    /// </summary>
    public void ShowFind()
    {
        if (m_SmFindCardItem != null)
        {
            NGUITools.SetActive(m_SmFindCardItem.gameObject, true);
        }
    }

    public void ShowJokeType()
    {
        if (m_JokeInfo != null)
        {
            NGUITools.SetActive(m_JokeInfo, true);
        }
    }
}
