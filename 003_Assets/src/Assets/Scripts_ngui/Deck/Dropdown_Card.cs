/*
 * Card menu button that opens the shared dropdown dialog with four entries and runs the card sell
 * flow. Selling goes in steps: the Sell entry opens the card picker, OnSellEndDelegate gathers the
 * chosen bag slots into m_SellSlot and asks for confirmation, OnSellPopupEndDelegate sends one
 * sale request on OK, and MenuObject's onSellItemOK event refreshes the picker from the current
 * bag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dropdown_Card : DropdownButton {
	
	int m_CacheTab;
	
	//sell
	vectorInt m_SellSlot = new vectorInt();
	
	
	/// <summary>
	/// Removed again in OnDestroy, so the event does not keep calling a destroyed button.
	/// </summary>
	void Start()
	{
        MenuObject.Instance.onSellItemOK += OnSellSuccess;
	}
	
	void OnDestroy()
	{
        MenuObject.Instance.onSellItemOK -= OnSellSuccess;
	}
	
	public override void OnClick ()
	{
		base.OnClick ();
		
		PanelManagerCtrl.ShowDialog("DropDown_Dlg");
		Panel_DropDown dp = PanelManagerCtrl.GetDialogComponent<Panel_DropDown>("DropDown_Dlg");
		
		dp.Show(this, transform.position);
		dp.AddItem("Enhance", ManageButtonDelegate);
		dp.AddItem("Deck", DeckButtonDelegate);
		dp.AddItem("Sell", SellButtonDelegate);
		dp.AddItem("Collection", CollectionButtonDelegate);
	}
	
	void ManageButtonDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("CardMain_Panel", SwitchType.Move);
	}
	
	void DeckButtonDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("CardDeck_Panel", SwitchType.Move);
	}
	
	void SellButtonDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("Empty_Panel", SwitchType.None);
		m_CacheTab = Panel_TopUI.Instance.GetTab();
		
		PanelManagerCtrl.ShowDialog("CardSelect_Dlg");
		// The picker gets a new list built from all bag cards, with OnSellEndDelegate as its
		// callback.
		PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").Init(new List<CardInfo>(PlayerInfomation.Instance.BagData.Values), PlayerInfomation.Instance.BagData.Count,
		                StringLoc.Loc("tSelectSell"), StringLoc.Loc("tSelecttosell"), new CardCompareLevel(),OnSellEndDelegate, true );
		
		Panel_TopUI.Instance.Hide();
	}
	
	void CollectionButtonDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("Collection_Panel", SwitchType.Move);
	}
	
	void OnSellEndDelegate(List<CardInfo> cardlist)
	{
		// A null list restores the top bar on tab 1 and closes the picker; any other list, even an
		// empty one, goes to the confirm popup.
		if(cardlist == null)
		{
			Panel_TopUI.Instance.SwitchTab(1);
			Panel_TopUI.Instance.Show();
			PanelManagerCtrl.DestroyDialog("CardSelect_Dlg");
		}
		else
		{	
			PanelManagerCtrl.ShowConfirm(StringLoc.Loc("cSell"), OnSellPopupEndDelegate);
			
			m_SellSlot.Clear();
			foreach(CardInfo c in cardlist)
			{
				m_SellSlot.Add(c.bagSlot);
			}
		}
	}
	
	void OnSellPopupEndDelegate(PopupEndResult res)
	{
		if(res == PopupEndResult.OK)
		{
			PanelManagerCtrl.ShowWait();
			// Sold
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SaleItem((byte)EBagType.EBT_Card, m_SellSlot));
		}
		// Cleared after every answer, so a cancelled sale leaves no slots behind for the next one.
		m_SellSlot.Clear();
	}
	
	void OnSellSuccess(EServerErrorType reason)
	{
		SoundManager.Instance.uiSounds.Play("UI_Sell", gameObject);
		PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg").UpdateCard(new List<CardInfo>(PlayerInfomation.Instance.BagData.Values));
	}
}
