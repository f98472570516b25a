/*
 * Lets the player pick one of three skill slots on a card and asks the server to equip a given
 * skill there. SetCard must run first to supply the card and skill ID; clicking a slot item
 * records its slot, and OK sends the request only once a slot has been chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_EquipSkill : MonoBehaviour
{
    [SerializeField]
    private XUIButton m_OkButton;
    [SerializeField]
    private XUIButton m_CancelButton;
    [SerializeField]
    private List<SkillItem_UnEquip> m_Items;

    private int m_SelectedSkillID;
    /// <summary>
    /// -1 means no slot picked yet, and OKDelegate checks for it.
    /// </summary>
    private int m_SelectedSlot = -1;
    private CardInfo m_CardInfo;

    void Start()
    {
        foreach (var v in m_Items)
        {
            v.GetComponent<XUIButton>().AddClickDelegate(SelectDelegate);
        }
        m_OkButton.AddClickDelegate(OKDelegate);
        m_CancelButton.AddClickDelegate(CancelDelegate);
    }

    public void SetCard(CardInfo info, int skillID)
    {
        m_CardInfo = info;
        m_SelectedSkillID = skillID;
        // Fills exactly the first three items from the card's first three skills, so both lists
        // need at least three entries.
        for (int i = 0; i < 3; i++)
        {
            m_Items[i].Set(info.Skill[i]);
        }
    }

    void SelectDelegate(GameObject obj)
    {
        m_SelectedSlot = obj.GetComponent<SkillItem_UnEquip>().Slot;
    }

    void OKDelegate(GameObject obj)
    {
        if (m_SelectedSlot != -1)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(
                ProtocolGame_SendRequest.EquipCardSkill((byte)m_CardInfo.BagID, (uint)m_CardInfo.bagSlot, (uint)m_SelectedSlot, m_SelectedSkillID)
                );
            PanelManagerCtrl.ShowWait();
            PanelManagerCtrl.DestroyDialog("EquipSkill_Dlg");
        }
        else
        {
            PanelManagerCtrl.ShowPopup("select a slot!");
        }
    }

    void CancelDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("EquipSkill_Dlg");
    }
}
