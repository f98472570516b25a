using System.Collections.Generic;
using UnityEngine;

// The equipment list of Panel_EquipDeck: one EquipItem for each piece, laid out in its grid.
public class EquipSelectDeck : MonoBehaviour
{
    [SerializeField]
    NGUIGrid m_Grid;

    List<EquipItem> m_Items = new List<EquipItem>();

    public void Init(List<EquipmentInfo> equipList)
    {
        foreach (EquipItem item in m_Items)
        {
            Destroy(item.gameObject);
        }
        m_Items.Clear();
        foreach (EquipmentInfo info in equipList)
        {
            EquipItem item = NGUITools.AddChild(m_Grid.gameObject, ResourceManager.Instance.EquipPrefab).GetComponent<EquipItem>();
            item.Set(info);
            m_Items.Add(item);
        }
        m_Grid.Reposition();
    }

    public void ReveEquip(EquipmentInfo info)
    {
        EquipItem item = m_Items.Find(x => x.Info == info);
        if (item != null)
        {
            m_Items.Remove(item);
            Destroy(item.gameObject);
            m_Grid.Reposition();
        }
    }
}
