/*
 * Lets the player pick which of two equipment slots, 4 or 5, should receive an equipment, then
 * sends the put-on request once the player confirms. Start wires the buttons and fills the two
 * holders from the main card's current equipment. A click stores the target slot in PutSlot and
 * opens a confirm popup whose text depends on whether that slot is already filled. On OK,
 * BoundEquip sends PutOnEquip with the main card's bag location, PutSlot and the SwapSlot given
 * through SetEquip, then closes the dialog.
 */
using System.Collections.Generic;

using UnityEngine;

public class Panel_SwapEquipment : MonoBehaviour
{
    [SerializeField]
    private XUIButton m_CancelButton = null;
    [SerializeField]
    private List<EquipHolder> m_Items = null;

    private CardInfo m_CardInfo = null;
    /// <summary>
    /// Target slot of the pending request. The click handlers set it before Pop because BoundEquip
    /// reads this field, not Pop's parameter.
    /// </summary>
    private int PutSlot;
    /// <summary>
    /// Comes only from SetEquip and stays 0 if SetEquip is not called before the player confirms.
    /// </summary>
    private int SwapSlot;
	
    private void Start()
    {
        m_CancelButton.AddClickDelegate(CancelDelegate);
        m_Items[0].GetComponent<XUIButton>().AddClickDelegate(ItemClickDelegate);
        m_Items[1].GetComponent<XUIButton>().AddClickDelegate(ItemClickDelegate1);
        Set(Panel_EquipDeck.m_MainCardInfo);
    }

    public void SetEquip(int slot)
    {
        SwapSlot = slot;
    }

    private void Set(CardInfo tCardInfo)
    {
        m_CardInfo = tCardInfo;
        UpdateEquipment();
    }

    private void UpdateEquipment()
    {
        foreach (var item in m_CardInfo.Equipments)
        {
            var equipslot = item.Key;
            var tEquipmentInfo = item.Value;
            UpdateEquipEquipment(tEquipmentInfo, equipslot);
        }
    }

    private void ItemClickDelegate1(GameObject obj)
    {
        PutSlot = 5;
        EquipmentInfo tempEquipmentInfo = m_Items[1].Equip.Info;
        Pop(PutSlot);
    }

    private void ItemClickDelegate(GameObject obj)
    {
        PutSlot = 4;
        EquipmentInfo tempEquipmentInfo = m_Items[0].Equip.Info;
        Pop(PutSlot);
    }
    	
    private void CancelDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("SwapEquipment_Dlg");
    }
    private void Pop(int PutSlot)
    {
        // An existing entry at the slot selects the override prompt. Both prompts use the same
        // callback.
        if (m_CardInfo.Equipments.ContainsKey(PutSlot))
        {
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tOverrideEquip"), BoundEquip);
        }
        else
        {
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBoundEquip"), BoundEquip);
        }
    }
    
    private void BoundEquip(PopupEndResult result)
    {
        if (result == PopupEndResult.OK)
        {
            PanelManagerCtrl.ShowWait();
            // The card's bag ID and slot are narrowed to byte and uint for the request.
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.PutOnEquip((byte)(Panel_EquipDeck.m_MainCardInfo.BagID), (uint)(Panel_EquipDeck.m_MainCardInfo.bagSlot), new EEquipmentPart(PutSlot), SwapSlot));
            // The dialog closes right after sending, without waiting for a reply. On cancel it
            // stays open.
            PanelManagerCtrl.DestroyDialog("SwapEquipment_Dlg");
        }
    }

    private void UpdateEquipEquipment(EquipmentInfo tEquipmentInfo, int equipslot)
    {
        if (equipslot == 4)
        {
            m_Items[0].Set(tEquipmentInfo);
        }
        else if (equipslot == 5)
        {
            m_Items[1].Set(tEquipmentInfo);
        }
        // Only entries keyed 4 or 5 change a holder, but the sound plays once for every entry,
        // whatever its slot.
        SoundManager.Instance.uiSounds.Play("UI_EquipCard", gameObject);
    }
}
