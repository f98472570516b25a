/*
 * Shows one clan auction listing. Set stores the GuildAuctionItem, loads the icon and name from
 * ItemData by ItemId and shows the price. Update rewrites the remaining time every frame from
 * SyncTime and disables the auction button once the end time has passed. The button opens the
 * auction dialog and hands it the same item.
 */
using System;
using UnityEngine;

public class ClanMarketItem : MonoBehaviour
{
    [SerializeField]
    private NGUITexture m_Icon;

    [SerializeField]
    private NGUILabel m_CurrentPrice;

    [SerializeField]
    private XUIButton m_AuctionBtn;

    [SerializeField]
    private NGUILabel m_RemainTimeText;

    [SerializeField]
    private NGUILabel m_ItemName;

    public GuildAuctionItem m_Info
    {
        get;
        set;
    }

    private void Start()
    {
        m_AuctionBtn.AddClickDelegate(new NGUIEventListener.VoidDelegate(auctionDelegate));
    }

    private void Update()
    {
        if (m_Info != null)
        {
            // Only Hours, Minutes and Seconds are shown, so 1 day 2 h 5 min left appears with
            // Hours as 2.
            TimeSpan leftTime = SyncTime.GetLeftTime(m_Info.EndTime);
            if (leftTime.TotalSeconds > 0.0)
            {
                m_RemainTimeText.text = string.Format(StringLoc.Loc("fRemainTimeBoss"), leftTime.Hours, leftTime.Minutes, leftTime.Seconds);
            }
            else
            {
                // After expiry the text stays at zero and the button stays disabled; Set does not
                // enable it again.
                m_RemainTimeText.text = string.Format(StringLoc.Loc("fRemainTimeBoss"), 0, 0, 0);
                m_AuctionBtn.isEnabled = false;
            }
        }
    }

    public void Set(GuildAuctionItem info)
    {
        m_Info = info;
        m_CurrentPrice.text = info.ItemId.ToString();
        ResourceManager.LoadTexture(m_Icon, DataManager.Instance.ItemData[info.ItemId].BundleName);
        m_ItemName.text = string.Format("{0}", DataManager.Instance.ItemData[info.ItemId].Name);
        m_CurrentPrice.text = info.Price.ToString();
    }

    private void auctionDelegate(GameObject obj)
    {
        PanelManagerCtrl.ShowDialog("ClanMarketAuction_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_ClanMarketAuction>("ClanMarketAuction_Dlg").Set(m_Info);
    }

}
