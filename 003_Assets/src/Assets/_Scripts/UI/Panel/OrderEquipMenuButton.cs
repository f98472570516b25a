/*
 * Equipment version of the sort button: it keeps an EquipCompare and an EquipmenuFilter. A click
 * opens OrderEquipment_Dlg and listens for its selection. A selection updates the label and raises
 * onOrderChange.
 */
using UnityEngine;

public class OrderEquipMenuButton : MonoBehaviour
{

    [SerializeField]
    private NGUILabel m_OrderName;

    /// <summary>
    /// Null until SetOrder is first called, and OnClick reads its Type, so SetOrder must come
    /// first.
    /// </summary>
    private EquipCompare m_Order;
    public EquipCompare CurrentOrder
    {
        get { return m_Order; }
    }

    private EquipmenuFilter m_Filter = new EquipmenuFilter();
    public EquipmenuFilter CurrentFilter
    {
        get { return m_Filter; }
    }

    public delegate void OnOrderChange(EquipCompare cmp, EquipmenuFilter cf);

    public OnOrderChange onOrderChange;

    public void SetOrder(EquipCompare cmp)
    {
        m_OrderName.text = cmp.Name;
        m_Order = cmp;
        if (onOrderChange != null)
        {
            onOrderChange(cmp, m_Filter);
        }
    }

    void OnClick()
    {
        PanelManagerCtrl.ShowDialog("OrderEquipment_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_EquipmentOrder>("OrderEquipment_Dlg").Set(m_Order.Type, m_Filter);
        // With no main card selected in Panel_EquipDeck, the dialog hides its job-type filter.
        if (Panel_EquipDeck.m_MainCardInfo == null)
        {
            PanelManagerCtrl.GetDialogComponent<Panel_EquipmentOrder>("OrderEquipment_Dlg").ShowJobType(false);
        }
        PanelManagerCtrl.GetDialogComponent<Panel_EquipmentOrder>("OrderEquipment_Dlg").onSelect += OrderChangeDelegate;
    }

    void OnDestroy()
    {
        onOrderChange = null;
    }

    /// <summary>
    /// The filter is stored before SetOrder, so onOrderChange receives the newly chosen filter
    /// along with the order.
    /// </summary>
    void OrderChangeDelegate(EquipCompare cmp, EquipmenuFilter cf)
    {
        m_Filter = cf;
        SetOrder(cmp);
    }

}
