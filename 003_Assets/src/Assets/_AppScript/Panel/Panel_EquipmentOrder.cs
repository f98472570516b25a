/*
 * Dialog for choosing which element types to show and how to sort the equipment list. Set ticks
 * the boxes from the current filter and sort type; OK builds a new filter and comparer from the
 * boxes and hands both to onSelect subscribers before closing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_EquipmentOrder : MonoBehaviour 
{
    /// <summary>
    /// Index i of this list stands for element i in the filter's ElementSet.
    /// </summary>
    [SerializeField]
    private List<NGUICheckbox> m_ElementChecks;

    /// <summary>
    /// Indexed by EquipOrderType values cast to int.
    /// </summary>
    [SerializeField]
    private List<NGUICheckbox> m_OrderButton;

    [SerializeField]
    private XUIButton m_OkButton;
    [SerializeField]
    private XUIButton m_CancelButton;

    public delegate void on_Select(EquipCompare cmp , EquipmenuFilter cf);
    private EquipOrderType m_OrderType;

    private on_Select np;

    public event on_Select onSelect
    {
        add
        {
            np += value;
        }
        remove
        {
            np -= value;
        }
    }

    void Start()
    {
        m_OkButton.AddClickDelegate(OkDelegate);
        m_CancelButton.AddClickDelegate(CancelDelegate);
    }

    public void Set(EquipOrderType type , EquipmenuFilter cf)
    {
        for(int i =0 ;i < m_ElementChecks.Count;i++)
        {
            m_ElementChecks[i].isChecked = cf.ElementSet.Contains(i);
        }

        m_OrderButton[(int)type].isChecked = true;
        m_OrderType = type;
    }

    void OkDelegate(GameObject obj)
    {
        EquipmenuFilter cf = new EquipmenuFilter();

        // Emptied first so the set holds only the checked indices, whatever the constructor put
        // there.
        cf.ElementSet.Clear();
        for (int i = 0; i < m_ElementChecks.Count; i++)
        {
            if (m_ElementChecks[i].isChecked)
            {
                cf.ElementSet.Add(i);
            }
        }

        // With nothing checked the dialog stays open and no callback runs.
        if (cf.ElementSet.Count == 0)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("eFilterNoSelect"));
            return;
        }

        EquipCompare cp = null;
        // Only the first checked order button counts; if none is checked, cp stays null and is
        // passed on as null.
        for (int i = 0; i < m_OrderButton.Count; i++)
        {
            if (m_OrderButton[i].isChecked)
            {
                switch ((EquipOrderType)i)
                {
                    case EquipOrderType.LevelHigh:
                    cp = new EquipCompareLevel(true);
                    break;

                    case EquipOrderType.LevelLow:
                    cp = new EquipCompareLevel(false);
                    break;

                    case EquipOrderType.RarityHigh:
                    cp = new EquipCompareRare(true);
                    break;

                    case EquipOrderType.RarityLow:
                    cp = new EquipCompareRare(false);
                    break;

                    // An index outside the four listed orders falls back to the same comparer as
                    // LevelHigh.
                    default:
                    cp = new EquipCompareLevel(true);
                    break;
                }
                break;
            }
        }

        if (np != null)
            np(cp, cf);

        PanelManagerCtrl.DestroyDialog("OrderEquipment_Dlg");
    }

    void CancelDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("OrderEquipment_Dlg");
    }

    public void ShowJobType(bool fShow)
    {
        // Shows or hides every element checkbox together.
        for (int i = 0; i < m_ElementChecks.Count; i++)
        {
            NGUITools.SetActive(m_ElementChecks[i].gameObject, fShow);
        }
    }
}
