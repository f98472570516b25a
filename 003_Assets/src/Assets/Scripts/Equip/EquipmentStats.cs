/*
 * Shows an equipment item's HP, attack and defense values as percentages, so 0.25 is displayed as
 * 25%.
 */
using UnityEngine;

public class EquipmentStats : MonoBehaviour
{
    [SerializeField]
    NGUILabel m_HPText;

    [SerializeField]
    NGUILabel m_AtkText;

    [SerializeField]
    NGUILabel m_DefText;

    public void Set(EquipmentInfo Equip)
    {
        m_HPText.text = (Equip.Hp * 100) + "%";
        m_AtkText.text = (Equip.Atk * 100) + "%";
        m_DefText.text = (Equip.Def * 100) + "%";
    }
}
