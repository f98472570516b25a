/*
 * Shows the detail view of one equipment piece and offers upgrade, equip, sell and search actions
 * for it. Set fills the labels and enables each button from CanUpgrade, CanEquip and CanSell,
 * which read m_Holder.Equip.Info from the base class. Equip and sell first show a confirm popup,
 * and its OK callback shows a wait indicator and sends the request to the server. The sell reply
 * comes back through MenuObject's onSellItemOK event, which is subscribed in Start and removed in
 * OnDestroy. EquipDelegate stores PutSlot and SwapSlot in fields so that BoundEquip can still use
 * them after the confirm popup closes.
 */
using UnityEngine;

public class Panel_EquipDetailManage : Panel_EquipDetail {
    [SerializeField]
    private NGUILabel m_title;
    [SerializeField]
    private XUIButton m_UpgradeBtn;
    [SerializeField]
    private XUIButton m_SellBtn;
    [SerializeField]
    private XUIButton m_SearchBtn;
    [SerializeField]
    private XUIButton m_BackBtn;
    [SerializeField]
    private XUIButton m_EquipBtn;

    [SerializeField]
    private NGUILabel m_EquipText;

    [SerializeField]
    private Panel_EquipInfo m_InfoPanel;

    [SerializeField]
    private GameObject m_FireObj;

    public bool isShow;

    /// <summary>
    /// Equipment part on the main card that EquipDelegate picked for the item; 0 means no part was
    /// picked.
    /// </summary>
    int PutSlot;
    /// <summary>
    /// Bag slot of the shown item, sent with the equip request and passed to the swap dialog.
    /// </summary>
    int SwapSlot;

    protected override void Start() {
        base.Start();
        InitBtn();
        MenuObject.Instance.onSellItemOK += new MenuObject.OnSellItemOK(onSellItemOK);
        
    }

    void OnDestroy() {
        MenuObject.Instance.onSellItemOK -= new MenuObject.OnSellItemOK(onSellItemOK);
    }

    /// <summary>
    /// The wait indicator is hidden on every reply, but only error code 0 closes the panel and
    /// shows the localized message; any other code leaves the panel open with no popup.
    /// </summary>
    void onSellItemOK(EServerErrorType reason) {
        PanelManagerCtrl.HideWait();
        if (reason.Get() == 0) {
            Close();
            PanelManagerCtrl.ShowPopup(EServerErrorTypeLoc.GetLocalizedString(reason));
        }
    }

    void InitBtn() {
        m_UpgradeBtn.AddClickDelegate(UpgradeClickDelegate);
        m_EquipBtn.AddClickDelegate(EquipDelegate);
        // The back and search buttons are optional; the other buttons are used without a null
        // check.
        if (m_BackBtn != null) {
            m_BackBtn.AddClickDelegate(BackDelegate);
        }
        if (m_SearchBtn != null) {
            m_SearchBtn.AddClickDelegate(SearchDelegate);
        }
        m_SellBtn.AddClickDelegate(SellDelegate);
    }

    public override void Set(EquipmentInfo info) {
        base.Set(info);
        m_EquipText.text = StringLoc.Loc("bEquip");
        m_InfoPanel.ShowDetail(info);
        // The Can* checks read m_Holder.Equip.Info, not the info argument.
        m_UpgradeBtn.isEnabled = CanUpgrade();
        m_EquipBtn.isEnabled = CanEquip();
        m_SellBtn.isEnabled = CanSell();
        NGUITools.SetActive(m_FireObj, info.CanUpgrade);
        // With no main card selected, the equip button is disabled whatever CanEquip returned;
        // EquipDelegate reads m_MainCardInfo without a null check.
        if (Panel_EquipDeck.m_MainCardInfo == null) {
            m_EquipBtn.isEnabled = false;
        }
        if(m_title != null){
            // The title shows the fragments still needed: FragmentMax 10 and FragmentCount 7 give
            // 3.
            m_title.text = string.Format(StringLoc.Loc("UI_EquipDetial1Title"),info.FragmentMax - info.FragmentCount);
        }
     }

    public void LockBtn() {
        if (m_UpgradeBtn != null) {
            NGUITools.SetActive(m_UpgradeBtn.gameObject, false);
        }
        if (m_SearchBtn != null) {
            NGUITools.SetActive(m_SearchBtn.gameObject, false);
        }
        if (m_EquipBtn != null) {
            NGUITools.SetActive(m_EquipBtn.gameObject, false);
        }
        if (m_SellBtn != null) {
            NGUITools.SetActive(m_SellBtn.gameObject, false);
        }
    }

    void EquipDelegate(GameObject obj) {
        EquipmentInfo info = m_Holder.Equip.Info;
        SwapSlot = info.bagSlot;
        DragManager.Instance.SetDragObject(null);
        PutSlot = 0;
        EquipmentData data = DataManager.Instance.EquipmentData[info.ID];
        // Types 1, 2 and 3 map to the part with the same number. Type 4 takes part 4 if it is
        // free, otherwise part 5. If both are taken, the swap dialog opens and this panel closes
        // without confirming. Any other type leaves PutSlot at 0.
        if (data.EquipType == 1) {
            PutSlot = 1;
        } else if (data.EquipType == 3) {
            PutSlot = 3;
        } else if (data.EquipType == 4) {
            if (!Panel_EquipDeck.m_MainCardInfo.Equipments.ContainsKey(4)) {
                PutSlot = 4;
            } else if (!Panel_EquipDeck.m_MainCardInfo.Equipments.ContainsKey(5)) {
                PutSlot = 5;
            }
            if (PutSlot == 0) {
                PanelManagerCtrl.ShowDialog("SwapEquipment_Dlg");
                PanelManagerCtrl.GetDialogComponent<Panel_SwapEquipment>("SwapEquipment_Dlg").SetEquip(SwapSlot);
                Close();
                return;
            }
        } else if (data.EquipType == 2) {
            PutSlot = 2;
        }
        // A job mismatch stops before the confirm. For a type 4 item with both parts taken, the
        // swap dialog has already opened before this check.
        if (data.JobType != Panel_EquipDeck.m_MainCardInfo.Data.JobType) {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNotMatchJob"));
            return;
        }
        // Both branches use the same BoundEquip callback; only the prompt text differs when the
        // target part is already occupied.
        if (Panel_EquipDeck.m_MainCardInfo.Equipments.ContainsKey(PutSlot)) {
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tOverrideEquip"), BoundEquip);
        }
        else {
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBoundEquip"), BoundEquip);
        }
    }

    void BoundEquip(PopupEndResult result) {
        if (result == PopupEndResult.OK) {
            PanelManagerCtrl.ShowWait();
            // Sends the main card's bag ID and slot, the target part and the item's bag slot. The
            // wait indicator is hidden by other code.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.PutOnEquip((byte)Panel_EquipDeck.m_MainCardInfo.BagID, (uint)Panel_EquipDeck.m_MainCardInfo.bagSlot, new EEquipmentPart(PutSlot), SwapSlot));
            Close();
        }
    }

    void UpgradeClickDelegate(GameObject obj) {
        // Stores the current panel's object name before BringIn switches to the upgrade panel.
        PanelManagerCtrl.cachedPanel = PanelManagerCtrl.CurrentPanel.gameObject.name;
        EquipmentInfo info = m_Holder.Equip.Info;
        PanelManagerCtrl.BringIn("EquipUpgrade_Panel",SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_EquipUpgrade>("EquipUpgrade_Panel").Set(info);
        Close();
    }

    void BackDelegate(GameObject obj) {
        Close();
    }

    void SellDelegate(GameObject obj) {
        PanelManagerCtrl.ShowConfirm(string.Format(StringLoc.Loc("tSellEquipmentTitle"), m_Holder.Equip.Info.SellPrice.ToString()), SellEquipmentConfirm);
    }

    void SearchDelegate(GameObject obj) {
        if (!DataManager.Instance.SearchHardMapItemData.ContainsKey(m_Holder.Equip.Info.IDReal)) {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoEquipmentFragment"));
            return;
        }
        PanelManagerCtrl.ShowDialog("SearchMap");
        PanelManagerCtrl.GetDialogComponent<Panel_SearchMap>("SearchMap").Set(m_Holder.Equip.Info.IDReal);
    }

    void SellEquipmentConfirm(PopupEndResult res) {
        if (res == PopupEndResult.OK) {
            PanelManagerCtrl.ShowWait();
            vectorInt itemSlots = new vectorInt();
            int slot = m_Holder.Equip.Info.bagSlot;
            // Only the shown item is sold, as a one-element slot list.
            itemSlots.Add(slot);
             PanelManagerCtrl.ShowWait();
             CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SaleItem(4, itemSlots));
        }
    }

    /// <summary>
    /// Fragments and items whose Level equals MaxLevel cannot be upgraded.
    /// </summary>
    bool CanUpgrade() {
        if (m_Holder.Equip.Info.IsFragment) {
            return false;
        }
        if (m_Holder.Equip.Info.Level == m_Holder.Equip.Info.MaxLevel) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Fragments cannot be equipped, and neither can items in the equip or card bags. Items in any
    /// other bag can.
    /// </summary>
    public bool CanEquip() {
        if (m_Holder.Equip.Info.IsFragment) {
            return false;
        }
        if (m_Holder.Equip.Info.BagID == (int)EBagType.EBT_EQUIP) {
            return false;
        }
        if (m_Holder.Equip.Info.BagID == (int)EBagType.EBT_CARD) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Uses the same bag rule as CanEquip, but fragments may be sold.
    /// </summary>
    public bool CanSell() {
        if (m_Holder.Equip.Info.BagID == (int)EBagType.EBT_EQUIP) {
            return false;
        }
        if (m_Holder.Equip.Info.BagID == (int)EBagType.EBT_CARD) {
            return false;
        }
        return true;
    }
}
