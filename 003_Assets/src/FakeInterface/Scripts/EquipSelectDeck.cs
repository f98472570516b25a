using System.Collections.Generic;
using UnityEngine;

// The equipment list of Panel_EquipDeck: one DeckEquip_EquipItem for each piece (a click shows its detail, a hold drags it),
// laid out in its grid.
public class EquipSelectDeck : MonoBehaviour
{
    [SerializeField]
    NGUIGrid m_Grid;
    [SerializeField]
    GameObject m_ItemPrefab;

    List<DeckEquip_EquipItem> m_Items = new List<DeckEquip_EquipItem>();

    public void Init(List<EquipmentInfo> equipList)
    {
        foreach (DeckEquip_EquipItem item in m_Items)
        {
            Destroy(item.gameObject);
        }
        m_Items.Clear();
        foreach (EquipmentInfo info in equipList)
        {
            DeckEquip_EquipItem item = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab).GetComponent<DeckEquip_EquipItem>();
            item.Set(info);
            m_Items.Add(item);
        }
        m_Grid.Reposition();
    }

    public void ReveEquip(EquipmentInfo info)
    {
        DeckEquip_EquipItem item = m_Items.Find(x => x.Equip.Info == info);
        if (item != null)
        {
            m_Items.Remove(item);
            Destroy(item.gameObject);
            m_Grid.Reposition();
        }
    }
}
