/*
 * Accepts a dragged skill onto a numbered card skill slot and, after the player confirms, asks the
 * server to equip that skill on m_Card in slot m_Slot.
 */
using UnityEngine;

public class EquipSkillSlot : SkillItem
{
    [SerializeField]
    int m_Slot;

    public int SlotID { get { return m_Slot; } }

    [SerializeField]
    CardItem m_Card;

    int m_SkillID;

    void OnDrop(GameObject obj)
    {
        if(DragManager.Instance == null)
            return;

        if(DragManager.Instance.dragItem == null)
            return;

        SkillItem item = DragManager.Instance.dragItem.GetComponent<SkillItem>();
        // The skill id stays in a field until the confirmation closes, and a second drop before
        // then replaces it; the dragged object is expected to carry a SkillItem.
        m_SkillID = item.SkillID;

        DragManager.Instance.SetDragObject(null);

        PanelManagerCtrl.ShowConfirm("Equip?", OnPopupEnd);
    }

    void OnPopupEnd(PopupEndResult res)
    {
        // Any result other than OK drops the request.
        if (res == PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.EquipCardSkill((byte)m_Card.Info.BagID, (uint)m_Card.Info.bagSlot, (uint)m_Slot, m_SkillID));
        }
    }
}
