/*
 * Offers four ways to donate to the clan and shows the player's contribution, refreshed on each
 * onClanDonateLevelUp. Coin and gold open an exchange dialog set to the matching type. Cards and
 * equipment open a selection dialog holding the whole bag and hide the top bar and clan home
 * panels. On cancel the selection dialog calls back with null, which restores those panels and
 * closes it. Otherwise it calls back with a list, which is stored as bag and slot pairs in
 * m_SellSlot and sent as a donation request once the player confirms.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanDonation : MonoBehaviour
{
	[SerializeField]
	NGUITexture[] m_Icons;
	[SerializeField]
	XUIButton m_CoinDonateBtn;
	[SerializeField]
	XUIButton m_GoldDonateBtn;
	[SerializeField]
	XUIButton m_CardDonateBtn;
    [SerializeField]
    XUIButton m_EquipmentDonateBtn; 
    [SerializeField]
    NGUILabel m_MyDedicate; 

    /// <summary>
    /// Bag and slot pairs for the pending donation, shared by the card and equipment paths and
    /// cleared after every confirm answer.
    /// </summary>
    vectorGuildDonationInfos m_SellSlot = new vectorGuildDonationInfos();

    void Start()
    {
        m_CoinDonateBtn.AddClickDelegate(CoinDonateBtnDelegate);
        m_GoldDonateBtn.AddClickDelegate(GoldDonateBtnDelegate);
        m_CardDonateBtn.AddClickDelegate(CardDonateBtnDelegate);
        m_EquipmentDonateBtn.AddClickDelegate(EquipmentDonateBtnDelegate);

        MenuObject.Instance.onClanDonateLevelUp += Updatelabel;
        Init();
    }
    void OnDestroy()
    {
        MenuObject.Instance.onClanDonateLevelUp -= Updatelabel;
    }

    void Init()
    {
        // m_Icons needs at least four entries, indexed 0 to 3.
        ResourceManager.LoadTexture(m_Icons[0],"number_soulcoin");
        ResourceManager.LoadTexture(m_Icons[1], "number_Gold");
        ResourceManager.LoadTexture(m_Icons[2], "number_disciple");
        ResourceManager.LoadTexture(m_Icons[3], "number_Equipment");
        Updatelabel();
    }
    void Updatelabel()
    {
        m_MyDedicate.text = PlayerInfomation.Instance.Clan.MyDedicate.ToString();
    }
	void CoinDonateBtnDelegate(GameObject tobj)
	{
		
		PanelManagerCtrl.ShowDialog("ClanCoinExchange_Dlg");
		PanelManagerCtrl.GetDialogComponent<Panel_ClanExchange>("ClanCoinExchange_Dlg").Set(Panel_ClanExchange.ExchangeItemTYPE.tExchangeItemTYPE_coin);
	}

	void GoldDonateBtnDelegate(GameObject tobj)
	{
		PanelManagerCtrl.ShowDialog("ClanGoldExchange_Dlg");
		PanelManagerCtrl.GetDialogComponent<Panel_ClanExchange>("ClanGoldExchange_Dlg").Set(Panel_ClanExchange.ExchangeItemTYPE.tExchangeItemTYPE_Gold);
	}

	void CardDonateBtnDelegate(GameObject tobj)
	{
        PanelManagerCtrl.ShowDialog("ClanCardSelect_Dlg");
        // The limit equals the bag's card count, so every card can be picked; the trailing true
        // selects the overload that shows the money totals.
        PanelManagerCtrl.GetDialogComponent<Panel_ClanCardSelect>("ClanCardSelect_Dlg").Init(
            new List<CardInfo>(PlayerInfomation.Instance.BagData.Values), PlayerInfomation.Instance.BagData.Count, StringLoc.Loc("tSelectDonate"), StringLoc.Loc("tSelecttodonate"),
                    new CardCompareLevel(false), OnExchangeEndDelegate,true);

		// Hidden here and shown again only when the selection is cancelled.
		Panel_TopUI.Instance.Hide(0);
        Panel_ClanHome.Instance.Hide(0);
	}

    void EquipmentDonateBtnDelegate(GameObject tobj)
    {        
        PanelManagerCtrl.ShowDialog("ClanEquipmentSelect_Dlg");
        PanelManagerCtrl.GetDialogComponent<Panel_ClanEquipmentSelect>("ClanEquipmentSelect_Dlg").Init(
            new List<EquipmentInfo>(PlayerInfomation.Instance.EquipmentBagData.Values), PlayerInfomation.Instance.EquipmentBagData.Count, StringLoc.Loc("tSelectDonate"), StringLoc.Loc("tSelecttodonate"),
                    new EquipCompareLevel(false), OnSellEquipmentEndDelegate, true);

        Panel_TopUI.Instance.Hide(0);
        Panel_ClanHome.Instance.Hide(0);
    }

    void OnSellEquipmentEndDelegate(List<EquipmentInfo> equipmentlist)
    {
        if (equipmentlist == null)
        {
            transform.localPosition = Vector3.zero;
            Panel_TopUI.Instance.Show(0);
            Panel_ClanHome.Instance.Show(0);
            PanelManagerCtrl.DestroyDialog("ClanEquipmentSelect_Dlg");
            return;
        }

        // m_SellSlot must be filled before the player answers the confirm, because
        // OnSellEquipPopupEndDelegate sends whatever it holds.
        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cClandonateEquipment"), OnSellEquipPopupEndDelegate);

        // Clearing first drops any slots left from a confirm that was never answered.
        m_SellSlot.Clear();
        foreach (var a in equipmentlist)
        {
            GuildDonationInfo info = new GuildDonationInfo();
            info.BagId = a.BagID;
            info.SlotPostion = a.bagSlot;
            m_SellSlot.Add(info);
        }
    }
    void OnSellEquipPopupEndDelegate(PopupEndResult res)
    {       
        // Any other answer sends nothing; the slots are cleared in both cases.
        if (res == PopupEndResult.OK)
        {            
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDonationItemRequest(m_SellSlot));
        }
        m_SellSlot.Clear();
    }

    void OnExchangeEndDelegate(List<CardInfo> cardlist)
    {        
        if (cardlist == null)
        {
            // Cancel path: moves this panel back to its origin, shows the panels hidden on open
            // and closes the card dialog.
            transform.localPosition = Vector3.zero;
            Panel_TopUI.Instance.Show(0);
            Panel_ClanHome.Instance.Show(0);
            PanelManagerCtrl.DestroyDialog("ClanCardSelect_Dlg");
            return;
        }

        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cClanDonateCard"), OnExchangePopupEndDelegate);

        m_SellSlot.Clear();
        foreach (var a in cardlist)
        {
            GuildDonationInfo info = new GuildDonationInfo();
            info.BagId = a.BagID;
            info.SlotPostion = a.bagSlot;
            m_SellSlot.Add(info);
        }
    }

    void OnExchangePopupEndDelegate(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.GuildDonationItemRequest(m_SellSlot));
        }
        m_SellSlot.Clear();
    }
}
