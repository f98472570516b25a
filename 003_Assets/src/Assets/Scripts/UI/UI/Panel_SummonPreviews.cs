/*
 * Previews a shop card bag and lets the player buy it. Set takes the shop item, picks five
 * distinct random card IDs from the bag's data, writes the price and spawns card objects into a
 * scrolling table over several frames. The buy button checks bag space, asks for confirmation and
 * sends a BuyCardBag request. The server's answer comes through MenuObject events: success opens
 * the gacha result panel, and a coin or gold shortage offers the mall or charge screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 162
public class Panel_SummonPreviews : MonoBehaviour {
	
	[SerializeField] private NGUIPanel m_DragPanel;
	[SerializeField] private NGUITable m_Table;
	[SerializeField] private XUIButton m_Back;
	[SerializeField] private XUIButton m_Select10;
	
	[SerializeField] private List<CardInfo> cardList;
	[SerializeField] private NGUILabel m_PriceText;
	
	private int ShopID;
	private SShopItemInfo m_ShopItemInfo;
	
	/// <summary>
	/// One request object is reused for every purchase; initBuyInfo fills it from the shop item
	/// with a count of 1.
	/// </summary>
	private SBuyItemInfo m_Info = new SBuyItemInfo();
	
	
	
	private void Start () {
        Panel_TopUI.Instance.SetBackPanel("Shop_Panel");
		m_Back.AddClickDelegate(BackDelegate);
		m_Select10.AddClickDelegate(Select10Delegate);
		
		MenuObject.Instance.onGachaOK += On_BuySuccess;
        MenuObject.Instance.OnNoEnoughCoin += On_NoEnoughCoin;
        MenuObject.Instance.OnNoEnoughGold += On_NoEnoughGold;
	} // end of Start()
	
	private void OnDestroy(){
		MenuObject.Instance.onGachaOK -= On_BuySuccess;
        MenuObject.Instance.OnNoEnoughCoin -= On_NoEnoughCoin;
        MenuObject.Instance.OnNoEnoughGold -= On_NoEnoughGold;
	}
	
	public void Set(SShopItemInfo tShop)
	{
		m_ShopItemInfo=tShop;
		initBuyInfo();
		
		ShopID=tShop.ID;
		
		cardList=new List<CardInfo>();		
		CardBagDetailData dataCardBagDetail=DataManager.Instance.CardBagDetailData[ShopID];
		// The copy keeps the removals below from touching DataManager's list, and it must hold at
		// least five IDs because each pick removes one. Example: with 8 IDs and Random.value 0.6,
		// index (int)(0.6*8)=4 is taken and removed, leaving 7 for the next pick.
		List<int> tmpList=new List<int>(dataCardBagDetail.CardBagData);
		int totalNum=5;
		for(int i=0;i<totalNum;++i)
		{
			int rand=(int)((float)Random.value*tmpList.Count);
			cardList.Add(new CardInfo(tmpList[rand]));
			tmpList.RemoveAt(rand);
		}
		
		// Mutliy draw text
		if(m_PriceText != null)
		{
			// A price of 0 shows the localized free text; otherwise the number is followed by the
			// money-type text.
			if(m_ShopItemInfo.price==0)
				m_PriceText.text=StringLoc.Loc("tFree");
			else
				m_PriceText.text=m_ShopItemInfo.price+GameEnum.GetMoneyType(m_ShopItemInfo.moneyType);
		}
		
		Init();
		
	} // end of Set()
	
	private void initBuyInfo() {
		m_Info.itemID=m_ShopItemInfo.ID;
		// moneyType is narrowed to sbyte for the request.
		m_Info.currencyType=(sbyte)m_ShopItemInfo.moneyType;
		m_Info.count=1;
	}
	
	private void BackDelegate(GameObject gObject) {
		PanelManagerCtrl.MoveBack();
	}
	
	private void Select10Delegate(GameObject gObject) {
		// A full bag blocks the purchase and offers the mall or the card home screen instead.
		if(PlayerInfomation.Instance.BagData.Count>=PlayerInfomation.Instance.BagCapacity)
		{
			PanelManagerCtrl.ShowConfirm(			
			StringLoc.Loc("tBagIsFullInQuest"),
			StringLoc.Loc("tBagFullInQuest_Increase"),
			StringLoc.Loc("tBagFullInQuest_Disciples"),
			SureFullDeck);
			return;
		}
		
		// Gold and coin confirm with identical arguments and MONEY passes 5 instead of 0; any
		// other money type shows no confirmation, so nothing is bought.
		if(m_ShopItemInfo.moneyType==(int)ShopBuyType.GOLD) {
				PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 0, onPopupEnd);
		
		} else if (m_ShopItemInfo.moneyType==(int)ShopBuyType.COIN) {
			PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 0, onPopupEnd);

		} else if (m_ShopItemInfo.moneyType==(int)ShopBuyType.MONEY) {
			PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 5, onPopupEnd);
		}
	
	}
	
	private void SureFullDeck(PopupEndResult res){

		// Any result other than OK leads to the card home screen.
		if(res == PopupEndResult.OK)
		{
			//Mall_Panel
			BringInMall_Panel();
		}
		else{
			//Bag_Panel
			BringInCardHome_Panel();
		}
	}
	
	private void BringInCardHome_Panel(){
		PanelManagerCtrl.BringIn("CardHome_Panel",SwitchType.Move);
		// Back from card home leads to StartNew_Panel, not to this panel.
		Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
		Panel_TopUI.Instance.SetTab(4);
	}
	
	private void BringInMall_Panel(){
		PanelManagerCtrl.BringIn("Mall_Panel",SwitchType.Move);
		PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
		Panel_TopUI.Instance.SetTab(7);
	}
	
	private void onPopupEnd(PopupEndResult res) {
		if(res == PopupEndResult.OK) {
			// The wait screen stays up until On_BuySuccess hides it; the log records the item,
			// money type and price under the "mall" type.
			CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyCardBag(m_Info, 0));
			PanelManagerCtrl.ShowWait();
            Dictionary<string,string> log = new Dictionary<string,string>();
            log.Add("type","mall");
            log.Add("id",m_Info.itemID.ToString());
            log.Add("moneytype",m_ShopItemInfo.moneyType.ToString());
            log.Add("price",m_ShopItemInfo.price.ToString());
            MenuObject.Instance.On_UserEvent(log);
		}
	}
	
	private void Init() {
		// Stopping by name first means a second Set call cannot run two builders into the same
		// table at once.
		StopCoroutine("initCards");
		StartCoroutine("initCards",cardList);
	}
	
	private IEnumerator initCards(List<CardInfo> cardList ){
		int idx = 0;
		int column=0;
		foreach(CardInfo info in cardList)
		{	
			GameObject cardItem = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
			cardItem.transform.parent = m_Table.transform;
			// Each card is made draggable and clickable inside the scroll view and linked to the
			// drag panel before its own NGUIPanel is destroyed.
			cardItem.AddComponent<NGUIDragPanelContents>();
			cardItem.AddComponent<XUIButton>();
			BoxCollider box = cardItem.AddComponent<BoxCollider>();
			box.size = new Vector3(800, 1000, -6);
			
			cardItem.GetComponent<NGUIDragPanelContents>().draggablePanel = m_DragPanel.GetComponent<NGUIDraggablePanel>();
			Destroy(cardItem.GetComponent<NGUIPanel>());

			cardItem.transform.localPosition = new Vector3(0, -93, 0);
			
			cardItem.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			cardItem.transform.localRotation = Quaternion.identity;
			
			CardItem tCitem = cardItem.GetComponent<CardItem>();	
			tCitem.Set(new CardInfo(info.ID, false), false);
			idx++;
			// Every third card the table is repositioned and two frames pass; five cards give one
			// pause after the third and a final reposition after the loop.
			if(++column > 2)
			{
				column=0;
				m_Table.Reposition();
				yield return null;
				yield return null;
			}
		}
		m_Table.Reposition();
		yield break;
	}
	
	private void On_BuySuccess(vectorInt cardlist) {
		PanelManagerCtrl.HideWait();
		
		PanelManagerCtrl.BringIn("CardGacha_Panel", SwitchType.None);
		Panel_TopUI.Instance.Hide(0.0f);

		List<CardInfo> cardInfolist = new List<CardInfo>();
		// The returned card IDs are wrapped as CardInfo in the order received and passed to the
		// gacha panel.
		foreach(int _ID in cardlist) {
			cardInfolist.Add(new CardInfo(_ID));
		}
		PanelManagerCtrl.GetPanelComponent<Panel_CardGacha>("CardGacha_Panel").Set(cardInfolist, string.Empty);
		
	}
	
	#region NoEnoughCoinOrGold
	private void On_NoEnoughCoin() {
        EServerErrorType _error = new EServerErrorType(36);
        // Any open popup is destroyed before the shortage confirm appears; OK opens the mall on
        // tab 2 for coin, or the charge screen for gold.
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(_error),StringLoc.Loc("tGetMoneyCoin"),StringLoc.Loc("OK"),onLessCoinPopupOpenMall);
	}
	
	private void On_NoEnoughGold() {
        EServerErrorType _error = new EServerErrorType(37);
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");
		PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(_error),StringLoc.Loc("tGetMoneyGold"),StringLoc.Loc("OK"),onLessGoldPopupOpenCharge);
	}
	private void onLessCoinPopupOpenMall(PopupEndResult res){
		if(res == PopupEndResult.OK){
			PanelManagerCtrl.BringIn("Mall_Panel",SwitchType.Move);
			PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(2);
			Panel_TopUI.Instance.SetTab(7);
		}
		
		
	}
	private void onLessGoldPopupOpenCharge(PopupEndResult res){
		if(res == PopupEndResult.OK){
			PanelManagerCtrl.BringIn("Charge_Panel",SwitchType.Move);
			Panel_TopUI.Instance.SetTab(7);
		}
	}
	#endregion
}
