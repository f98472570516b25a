/*
 * Holds the current card sort order and filter. A click opens Order_Dlg with them and listens for
 * its selection. A selection stores the filter and goes through SetOrder, which updates the label
 * and raises onOrderChange.
 */
using UnityEngine;

public class OrderButton : MonoBehaviour
{

    [SerializeField]
    private NGUILabel m_OrderName;

    /// <summary>
    /// Null until SetOrder is first called, and OnClick reads its Type, so SetOrder must come
    /// first.
    /// </summary>
    private CardCompare m_Order;
    public CardCompare CurrentOrder
    {
        get { return m_Order; }
    }

    private CardFilter m_Filter = new CardFilter();
    public CardFilter CurrentFilter
    {
        get { return m_Filter; }
    }

    public delegate void OnOrderChange(CardCompare cmp,CardFilter cf);

    public OnOrderChange onOrderChange;

    public void SetOrder(CardCompare cmp)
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
        PanelManagerCtrl.ShowDialog("Order_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_CardOrder>("Order_Dlg").Set(m_Order.Type, m_Filter);
        PanelManagerCtrl.GetDialogComponent<Panel_CardOrder>("Order_Dlg").onSelect += OrderChangeDelegate;
    }

    void OnDestroy()
    {
        // Dropping all listeners stops a destroyed button from notifying whatever subscribed to
        // it.
        onOrderChange = null;
    }

    void OrderChangeDelegate(CardCompare cmp, CardFilter cf)
    {
        m_Filter = cf;
        SetOrder(cmp);
    }

}
