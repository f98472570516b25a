/*
 * Bid dialog for one clan auction item. Set must run before a bid, since the bid sends the stored
 * item's Id. Set prefills the price as the current price plus one, so 100 becomes 101.
 */
using UnityEngine;

public class Panel_ClanMarketAuction:MonoBehaviour
{
    [SerializeField]
    private NGUIInput m_PriceInput;
    [SerializeField]
    private XUIButton m_AuctionBtn;
    [SerializeField]
    private XUIButton m_BuyOutBtn;
    [SerializeField]
    private XUIButton m_CloseBtn;

    private GuildAuctionItem m_Info;
    void Start ()
    {
        m_AuctionBtn.AddClickDelegate(auctionDelegate);
        m_BuyOutBtn.AddClickDelegate(buyoutDelegate);
        m_CloseBtn.AddClickDelegate(closeDelegate);

        // A clan-quit event closes the dialog; OnDestroy removes the handler.
        MenuObject.Instance.onClanQuit+=On_ClanQuit;
    }

    void OnDestroy()
    {
        MenuObject.Instance.onClanQuit-=On_ClanQuit;
    }

    public void Set(GuildAuctionItem item)
    {
        LogManager.Log_Debug(item.ItemId.ToString()+" "+DataManager.Instance.ItemData[item.ItemId].Name);
        m_Info=item;
        m_PriceInput.text=(item.Price+1).ToString();
    }

    private void auctionDelegate(GameObject obj)
    {
        int price;
        // Non-numeric text returns without sending and leaves the dialog open. A parsed price is
        // sent as it is, even if it is lower than the prefilled one.
        if(!int.TryParse(m_PriceInput.text,out price))
            return;

        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildAuctionPrice(m_Info.Id,price));
        PanelManagerCtrl.DestroyDialog("ClanMarketAuction_Dlg");

        PanelManagerCtrl.ShowWait();
    }

    private void buyoutDelegate(GameObject obj)
    {

    }

    private void closeDelegate(GameObject obj)
    {
        PanelManagerCtrl.DestroyDialog("ClanMarketAuction_Dlg");
    }

    private void On_ClanQuit()
    {
        PanelManagerCtrl.DestroyDialog("ClanMarketAuction_Dlg");
    }
}
