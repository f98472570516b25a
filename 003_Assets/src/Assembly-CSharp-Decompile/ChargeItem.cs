/*
 * Fills a shop entry for the charge item with ID m_ID from DataManager.ChargeItemData, setting the
 * price text, the "GoldNN" icon and a buy button that passes the item's Value to ChargeManager. An
 * entry with no data deactivates itself. The entry whose ID equals tesuID is also shown or hidden
 * by MonthCardLeftDay through the MenuObject event, which Start subscribes and OnDestroy removes.
 */
using UnityEngine;

public class ChargeItem : MonoBehaviour
{
    [SerializeField]
    private NGUITexture m_Icon;
    [SerializeField]
    private NGUILabel m_PriceText;
    [SerializeField]
    private XUIButton m_BuyButton;
    [SerializeField]
    private int m_ID;
    [SerializeField]
    private NGUIGrid m_Grid;

    /// <summary>
    /// The one ID that TeSuChargItem and onUpdateMonthCardLeftDay handle specially.
    /// </summary>
    private int tesuID = 1024;

    private void Start()
    {
        MenuObject.Instance.onUpdateMonthCardLeftDay += onUpdateMonthCardLeftDay;
        // When this returns true, onUpdateMonthCardLeftDay has already repositioned the grid.
        if (TeSuChargItem())
        {
            return;
        }
        if (DataManager.Instance.ChargeItemData.ContainsKey(m_ID))
        {
            m_PriceText.text = DataManager.Instance.ChargeItemData[m_ID].Price;
            // {0:00} pads to at least two digits, so ID 5 loads "Gold05" and ID 12 loads "Gold12".
            ResourceManager.LoadTexture(m_Icon, string.Format("Gold{0:00}", m_ID));
            m_BuyButton.AddClickDelegate(new NGUIEventListener.VoidDelegate(ClickButtonDelegate));
        }
        else
            gameObject.SetActive(false);

        if (m_Grid != null)
            m_Grid.Reposition();
    }

    private void OnDestroy()
    {
        MenuObject.Instance.onUpdateMonthCardLeftDay -= onUpdateMonthCardLeftDay;
    }

    private void ClickButtonDelegate(GameObject obj)
    {
        ChargeManager.Instance.Charge(DataManager.Instance.ChargeItemData[m_ID].Value);
    }

    private bool TeSuChargItem()
    {
        if (m_ID == tesuID)
        {
            if (DataManager.Instance.ChargeItemData.ContainsKey(tesuID))
            {
                m_PriceText.text = DataManager.Instance.ChargeItemData[m_ID].Price;
                ResourceManager.LoadTexture(m_Icon, string.Format("Gold{0:00}", m_ID));
                m_BuyButton.AddClickDelegate(new NGUIEventListener.VoidDelegate(ClickButtonDelegate));
            }
            else
            {
                // Returning false sends Start down the general path, which also finds no data and
                // deactivates the object.
                return false;
            }
            onUpdateMonthCardLeftDay();
            return true;
        }
        return false;
    }

    private void onUpdateMonthCardLeftDay()
    {
        if (m_ID == tesuID)
        {
            // Visible only with three or fewer days left: 3 shows the entry, 4 hides it.
            if (PlayerInfomation.Instance.MonthCardLeftDay <= 3)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }

            if (m_Grid != null)
            {
                m_Grid.Reposition();
            }
        }
    }
}
