/*
 * Drives the home screen: four deck slots mirror PlayerInfomation.Instance.DeckData, and its
 * buttons open the deck, equipment, collection and shard panels, fill the deck automatically, or
 * start a sell flow. Start wires every button and subscribes to three MenuObject events, which
 * OnDestroy removes again, so deck slots repaint when the server reports an equip or unequip.
 * Selling runs in steps: the SelectType dialog, then a card or equipment selection dialog, then a
 * confirm popup that sends SaleItem. m_SellSlot carries the chosen bag slots between those steps,
 * and the static SellType tells OnSellSuccess which dialog to refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_Home : MonoBehaviour {

    [SerializeField]
    List<CardHolder> m_DeckItems;

    [SerializeField]
    XUIButton m_ShardBtn;

    [SerializeField]
    XUIButton m_ManageBtn;

    [SerializeField]
    XUIButton m_ManageEquipBtn;

    [SerializeField]
    XUIButton m_AutoChooseBtn;

    [SerializeField]
    XUIButton m_CollectionBtn;

    [SerializeField]
    XUIButton m_SellBtn;

    /// <summary>
    /// Bag slots picked in the latest sell selection; filled by OnSellEndDelegate or
    /// OnSellEquipmentEndDelegate and emptied once the confirm popup answers.
    /// </summary>
    vectorInt m_SellSlot = new vectorInt();

    /// <summary>
    /// Static, so it is shared by every instance and kept after this panel is destroyed; it is set
    /// just before a SaleItem request so OnSellSuccess knows which selection dialog to refresh.
    /// </summary>
    static int SellType;

    // Use this for initialization
    void Start() {
        m_ManageBtn.AddClickDelegate(ManageButtonDelegate);
        m_ManageEquipBtn.AddClickDelegate(ManageEquipmentDelegate);
        m_AutoChooseBtn.AddClickDelegate(AutoChooseDelegate);
        m_CollectionBtn.AddClickDelegate(CollectionButtonDelegate);
        m_SellBtn.AddClickDelegate(SellButtonDelegate);
        m_ShardBtn.AddClickDelegate(ShardBtnDelegate);
        Panel_TopUI.Instance.SetBackPanel(string.Empty);
        MenuObject.Instance.onSellItemOK += OnSellSuccess;
        MenuObject.Instance.onEquipItem += On_EquipItem;
        MenuObject.Instance.onUnequipItem += On_UnequipItem;
        // Only deck positions 0 to 3 are shown; a position missing from DeckData keeps its default
        // slot view but still gets the click handler, which is what lets an empty slot open the
        // deck panel.
        for (int i = 0; i < 4; i++) {
            if (PlayerInfomation.Instance.DeckData.ContainsKey(i)) {
                m_DeckItems[i].Set(PlayerInfomation.Instance.DeckData[i]);
                m_DeckItems[i].Show();
            }
            m_DeckItems[i].GetComponent<XUIButton>().AddClickDelegate(SlotClickDelegate);
        }

        // Equipment management stays disabled until the player's mission progress reaches
        // GameEnum.StartHardMission.
        if (PlayerInfomation.Instance.MissionState < GameEnum.StartHardMission) {
            m_ManageEquipBtn.isEnabled = false;
        }
    }

    void ShardBtnDelegate(GameObject obj) 
    {
        PanelManagerCtrl.BringIn("CardShardBag_Panel", SwitchType.Fade);
    }

    void OnDestroy() {
        MenuObject.Instance.onSellItemOK -= OnSellSuccess;
        MenuObject.Instance.onEquipItem -= On_EquipItem;
        MenuObject.Instance.onUnequipItem -= On_UnequipItem;
    }

    void ManageButtonDelegate(GameObject obj) {
        PanelManagerCtrl.BringIn("CardDeck_Panel", SwitchType.Move);
    }

    void ManageEquipmentDelegate(GameObject obj) {
        // Compoundable equipment takes priority: the first one met in the dictionary's enumeration
        // opens the compound confirm dialog, and the equip deck panel is not opened at all.
        foreach (var eq in PlayerInfomation.Instance.EquipmentBagData)
        {
            EquipmentInfo equip = eq.Value;
            if (equip.CanCompound)
            {
                PanelManagerCtrl.ShowDialog("ConfirmCompound_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_ConfirmConpound>("ConfirmCompound_Dlg").Set(equip);
                return;
            }
        }
        PanelManagerCtrl.BringIn("CardEquipDeck_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_EquipDeck>("CardEquipDeck_Panel").Set(null);
    }

    void SlotClickDelegate(GameObject obj) {
        // Only an empty slot reacts; clicking a filled slot does nothing here.
        if (obj.GetComponent<CardHolder>().Card == null) {
            PanelManagerCtrl.BringIn("CardDeck_Panel", SwitchType.Move);
        }
    }

    void AutoChooseDelegate(GameObject obj) {
        // Candidates are every bag card plus every card currently in the deck, so cards already
        // equipped compete for their own places.
        List<CardInfo> cardVec = new List<CardInfo>(PlayerInfomation.Instance.BagData.Values);
        cardVec.AddRange(new List<CardInfo>(PlayerInfomation.Instance.DeckData.Values));
        List<CardInfo> magicCards = new List<CardInfo>();
        List<CardInfo> battleCards = new List<CardInfo>();
        foreach (var card in cardVec) {
            // Magic-job cards and battle cards are split into two lists; a card that is neither is
            // dropped from both.
            if (card.Data.JobType == (int)EJob.Job_Magic) {
                magicCards.Add(card);
            } else if (GameEnum.IsBattleCard(card)) {
                battleCards.Add(card);
            }
        }

        // Both lists are sorted with CardComparePower(true), and a card's list index is the rank
        // checked against the limits below.
        magicCards.Sort(new CardComparePower(true));
        battleCards.Sort(new CardComparePower(true));
        bool bSwap = false;
        int magicNum = magicCards.Count;
        int battleNum = battleCards.Count;
        int maxMagic = 0;
        int maxBattle = 0;
        // Mind the names: maxMagic caps how many battle cards are placed and maxBattle caps how
        // many magic cards are placed. Example: 1 magic card and 5 battle cards give maxMagic 3
        // and maxBattle 1; no magic card and 2 battle cards give maxMagic 4 and maxBattle 2.
        if (magicCards.Count <= 0) {
            maxMagic = 4;
        } else {
            maxMagic = 3;
        }
        if (battleCards.Count >= 3) {
            maxBattle = 1;
        } else {
            maxBattle = 4 - battleCards.Count;
        }

        int count = 0;
        int tmpSwap = 0;
        // #1 Equip battle cards first
        for (int i = 0; i < battleCards.Count; i++) {
            // count rises before the mission-bag check, so a skipped mission-bag card still uses
            // up one place of the limit.
            count++;
            if (count > maxMagic) {
                break;
            }
            CardInfo card = battleCards[i];
            // Cards sitting in the mission bag are never moved.
            if (card.BagID == GameEnum.MissionBag_ID) continue;

            // Find next card that is not the same subclass
            for (tmpSwap = tmpSwap; tmpSwap < 4; tmpSwap++) {
                if (!PlayerInfomation.Instance.DeckData.ContainsKey(tmpSwap)) {
                    break;
                }
                CardInfo deckCard = PlayerInfomation.Instance.DeckData[tmpSwap];
                if (deckCard.Data.JobType == (int)EJob.Job_Magic) {
                    int index = magicCards.FindIndex(x => x == PlayerInfomation.Instance.DeckData[tmpSwap]);
                    if (index >= maxBattle) {
                        break;
                    }
                } else {
                    int index = battleCards.FindIndex(x => x == PlayerInfomation.Instance.DeckData[tmpSwap]);
                    if (index >= maxMagic) {
                        break;
                    }
                }
            }

            // Asks the server to move the card from its bag slot into deck position tmpSwap; the
            // deck views only change later through the onEquipItem event.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SwapItem((byte)card.BagID, (uint)card.bagSlot, 1, (uint)tmpSwap));
            bSwap = true;
            // The chosen position is consumed so the next card, in either pass, searches from the
            // following one.
            tmpSwap++;
        }

        // #2 Equip magic cards
        count = 0;
        // The magic pass reuses the same slot search, starting where the battle pass stopped, with
        // count reset and capped by maxBattle.
        for (int i = 0; i < magicCards.Count; i++) {
            count++;
            if (count > maxBattle) {
                break;
            }
            CardInfo card = magicCards[i];
            if (card.BagID == GameEnum.MissionBag_ID) continue;

            // Find next card that is not the same subclass
            for (tmpSwap = tmpSwap; tmpSwap < 4; tmpSwap++) {
                if (!PlayerInfomation.Instance.DeckData.ContainsKey(tmpSwap)) {
                    break;
                }
                CardInfo deckCard = PlayerInfomation.Instance.DeckData[tmpSwap];
                if (deckCard.Data.JobType == (int)EJob.Job_Magic) {
                    int index = magicCards.FindIndex(x => x == PlayerInfomation.Instance.DeckData[tmpSwap]);
                    if (index >= maxBattle) {
                        break;
                    }
                } else {
                    int index = battleCards.FindIndex(x => x == PlayerInfomation.Instance.DeckData[tmpSwap]);
                    if (index >= maxMagic) {
                        break;
                    }
                }
            }

            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SwapItem((byte)card.BagID, (uint)card.bagSlot, 1, (uint)tmpSwap));
            bSwap = true;
            tmpSwap++;
        }

        // No request was sent, for example because there were no candidates or all were in the
        // mission bag, so the IsStrongest message is shown instead.
        if (!bSwap) {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("IsStrongest"), null);
        }
    }

    void SellButtonDelegate(GameObject obj) {
        // The two callbacks choose the card path or the equipment path.
        PanelManagerCtrl.ShowDialog("SelectType_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_SelectType>("SelectType_Dlg").Set(StringLoc.Loc("tSelectSellShopTitle"), StringLoc.Loc("tCardType1"), StringLoc.Loc("tEquipmentType"), SelectCardShop, SelectEquipmentShop);
    }

    void SelectCardShop() {
        PanelManagerCtrl.ShowDialog("CardSelect_Dlg");
        // Offers every bag card, lets the player pick up to the whole bag, orders it with
        // CardCompareLevel(false), and reports back to OnSellEndDelegate.
        PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").Init(
            new List<CardInfo>(PlayerInfomation.Instance.BagData.Values), PlayerInfomation.Instance.BagData.Count, StringLoc.Loc("tSelectSell"), StringLoc.Loc("tSelecttosell"), new CardCompareLevel(false), OnSellEndDelegate, true);
        PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").HideFilte();
        // The home panel is pushed 3000 units down and the top bar hidden while the selection
        // dialog is open; OnSellEndDelegate puts both back when the selection is cancelled.
        transform.localPosition = Vector3.down * 3000;
        Panel_TopUI.Instance.Hide(0);
    }
    void SelectEquipmentShop() {
        PanelManagerCtrl.ShowDialog("EquipmentSelect_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_EquipmentSelect>("EquipmentSelect_Dlg").Init(
            new List<EquipmentInfo>(PlayerInfomation.Instance.EquipmentBagData.Values), PlayerInfomation.Instance.EquipmentBagData.Count, StringLoc.Loc("tSelectSell"), StringLoc.Loc("tSelecttosell"), new EquipCompareLevel(false), OnSellEquipmentEndDelegate, true);
        PanelManagerCtrl.GetDialogComponent<Panel_EquipmentSelect>("EquipmentSelect_Dlg").HideFilte();
        // Same hiding as the card path; OnSellEquipmentEndDelegate restores it on cancel.
        transform.localPosition = Vector3.down * 3000;
        Panel_TopUI.Instance.Hide(0);
    }

    void CollectionButtonDelegate(GameObject obj) {
        PanelManagerCtrl.BringIn("ExchangeCard_Panel", SwitchType.Move);
    }

    void OnSellEndDelegate(List<CardInfo> cardlist) {
        // A null list means the selection was cancelled: restore the panel and top bar and close
        // the dialog.
        if (cardlist == null) {
            transform.localPosition = Vector3.zero;
            Panel_TopUI.Instance.Show(0);
            PanelManagerCtrl.DestroyDialog("CardSelect_Dlg");
            return;
        }

        // m_SellSlot is refilled after the confirm opens; OnSellPopupEndDelegate reads it only
        // once the player answers.
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cSell"), OnSellPopupEndDelegate);
        m_SellSlot.Clear();
        foreach (var card in cardlist) {
            m_SellSlot.Add(card.bagSlot);
        }
    }

    void OnSellEquipmentEndDelegate(List<EquipmentInfo> equipmentlist) {
        if (equipmentlist == null) {
            transform.localPosition = Vector3.zero;
            Panel_TopUI.Instance.Show(0);
            PanelManagerCtrl.DestroyDialog("EquipmentSelect_Dlg");
            return;
        }

        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cSellEquipment"), OnSellEquipPopupEndDelegate);
        // Replaces any earlier selection with the chosen equipment bag slots.
        m_SellSlot.Clear();
        foreach (var equipment in equipmentlist)
        {
            m_SellSlot.Add(equipment.bagSlot);
        }
    }

    void OnSellEquipPopupEndDelegate(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            // SellType must be set before the request so the later OnSellSuccess refreshes the
            // equipment dialog.
            SellType = (int)EShopType.EquipShop;
            PanelManagerCtrl.ShowWait();
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SaleItem((int)EBagType.EBT_EQUIPMENT, m_SellSlot));
        }
        // Cleared on both OK and cancel, so the next sell starts from a fresh selection.
        m_SellSlot.Clear();
    }

    void OnSellPopupEndDelegate(PopupEndResult res) {
        if (res == PopupEndResult.OK) {
            SellType = (int)EShopType.CardShop;
            PanelManagerCtrl.ShowWait();
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SaleItem((int)EBagType.EBT_CARD, m_SellSlot));
        }
        m_SellSlot.Clear();
    }

    /// <summary>
    /// Runs on the server's sale reply while the selection dialog is still open; the matching
    /// dialog is reloaded from the current bag and its selection cap reset to the bag's size.
    /// </summary>
    void OnSellSuccess(EServerErrorType reason) {
        SoundManager.Instance.uiSounds.Play("UI_Sell", gameObject);
        if(SellType == (int)EShopType.CardShop)
        {
            PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").UpdateCard(new List<CardInfo>(PlayerInfomation.Instance.BagData.Values));
            PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").UpdateMaxSelect(PlayerInfomation.Instance.BagData.Count);
        }
        else if(SellType == (int)EShopType.EquipShop)
        {
            PanelManagerCtrl.GetDialogComponent<Panel_EquipmentSelect>("EquipmentSelect_Dlg").UpdateCard(new List<EquipmentInfo>(PlayerInfomation.Instance.EquipmentBagData.Values));
            PanelManagerCtrl.GetDialogComponent<Panel_EquipmentSelect>("EquipmentSelect_Dlg").UpdateMaxSelect(PlayerInfomation.Instance.EquipmentBagData.Count);
        }
    }

    void OnFinised() {
        // Finds the home panel by name rather than using this instance, then undoes the downward
        // shift and shows the top bar.
        PanelManagerCtrl.GetPanelComponent<Panel_Home>("CardHome_Panel").transform.localPosition = Vector3.zero;
        Panel_TopUI.Instance.Show(0);
    }

    void On_EquipItem(int bagSlot, int dstSlot) {
        // dstSlot is used both as a DeckData key and as an m_DeckItems index, so it must be a deck
        // position present in DeckData; the dictionary indexer throws otherwise.
        CardInfo info = PlayerInfomation.Instance.DeckData[dstSlot];
        m_DeckItems[dstSlot].Set(info);
        m_DeckItems[dstSlot].Show();
    }

    void On_UnequipItem(int bagSlot, int dstSlot) {
        // Only the view is emptied; DeckData is not read here.
        m_DeckItems[dstSlot].MakeEmpty();
    }
}
