using UnityEngine;
using System.Collections.Generic;

public class StoreItem : MonoBehaviour {

    [SerializeField]
    XUIButton m_BuyButton;

    [SerializeField]
    NGUITexture m_Icon;

    [SerializeField]
    NGUILabel m_PriceText;

    [SerializeField]
    GameObject m_NumGroup;

    [SerializeField]
    NGUILabel m_NumText;
	
	
    bool m_Extend;
    bool m_CardSummon;
    SBuyItemInfo m_Info = new SBuyItemInfo();
    public SShopItemInfo m_ShopItemInfo { get; private set; }

    // Use this for initialization
    void Start()
    {
        if (m_Info.itemID == 0)
        {
            gameObject.SetActive(false);
        }
        m_BuyButton.AddClickDelegate(BuyDelegate);
    }

    public void Set( SShopItemInfo info )
    {
        m_ShopItemInfo = info;
        gameObject.SetActive( true );
        m_Info.itemID = info.ID;
        m_Info.currencyType = (sbyte)info.moneyType;
        m_Info.count = 1;
        if (m_PriceText != null)
        {
            if (info.price == 0)
            {
                m_PriceText.text = StringLoc.Loc("tFree");
            }
            else
            {
                m_PriceText.text = info.price + GameEnum.GetMoneyType(info.moneyType);
            }
           
        }
        //枚举3是友情，4是水晶
        if (info.moneyType == 3 && m_NumText != null)
        {
            m_NumText.text = (PlayerInfomation.Instance.FriendPoint/info.price).ToString();
            m_NumGroup.SetActive(m_NumText.text != "0");
        }
        else if (info.moneyType == 4 && m_NumText != null)
        {
            m_NumText.text = (PlayerInfomation.Instance.Crystal/info.price).ToString();
            m_NumGroup.SetActive(m_NumText.text != "0");
        }
        if (info.shopType > 0)
        {
            m_Extend = false;
            try
            {
                ResourceManager.LoadTexture(m_Icon, DataManager.Instance.ItemData[info.ID].BundleName, true);
            }
            catch (System.Exception)
            {
                Debug.LogError("info.ID" + info.ID);

                Debug.LogError("DataManager.Instance.ItemData[info.ID].BundleName:" + DataManager.Instance.ItemData[info.ID].BundleName);
            }
            
            if (info.shopType == 1)
            {
                m_CardSummon = true;
            }
        }
        else
        {
            m_Extend = true;
            ResourceManager.LoadTexture(m_Icon, "ShopEx_"+info.ID, true);
        }
    }

    public void UpdateMoney()
    {
        if (m_PriceText != null)
        {
            if (m_ShopItemInfo.price == 0)
            {
                m_PriceText.text = StringLoc.Loc("tFree");
            }
            else
            {
                m_PriceText.text = m_ShopItemInfo.price + GameEnum.GetMoneyType(m_ShopItemInfo.moneyType);
            }

        }
    }

    void BuyDelegate( GameObject obj )
    {
        if (m_CardSummon)
        {
            //零卡时抽卡
            if (m_ShopItemInfo.subShopType == GameEnum.STORE_SUB_TYPE_PIECE && BoxSummonItem.AllCardNum == 0)
            {
                PanelManagerCtrl.ShowPopup(StringLoc.Loc("tCardZero"),null);
                return;
            }
            if (m_Info.itemID == GameEnum.EquipmentSummonID || m_Info.itemID == GameEnum.EquipmentTenSummonID) {
                if(PlayerInfomation.Instance.EquipmentBagData.Count >= PlayerInfomation.Instance.BagRealEquipCapacity)
                {
					PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tEquipmentBagIsFullInQuest") , StringLoc.Loc("tBagFullInQuest_Equipmenet") , StringLoc.Loc("Cancel") , GoToDisciples1); 
					return;
                }
            }
            else
            { 
				if(PlayerInfomation.Instance.BagData.Count>= PlayerInfomation.Instance.BagCapacity)
				{
					PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBagIsFullInQuest") , StringLoc.Loc("tBagFullInQuest_Increase") , StringLoc.Loc("tBagFullInQuest_Disciples") , SureFullDeck);  
					return;
				} 
            }
			
			//枚举3是友情，4是水晶
            if (m_ShopItemInfo.moneyType == (int) GameEnum.CurrencyType.CT_FriendPoint)
            {
                 
                PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), (int)GameEnum.ConfirmWaitingTime.BuyCard, onPopupEnd); 
            }
            else if (m_ShopItemInfo.moneyType == (int) GameEnum.CurrencyType.CT_Crystal)
            {
                
                PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), (int)GameEnum.ConfirmWaitingTime.BuyCard, onPopupEnd); 
            }
            else if (m_ShopItemInfo.moneyType == 2)
            {
                
                PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), (int)GameEnum.ConfirmWaitingTime.BuyCommonItem, onPopupEnd);
            }
        }
        else
        {
            PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreItem"), (int)GameEnum.ConfirmWaitingTime.BuyCommonItem, onPopupEnd); 
			 
        }
    }


    void SureFullDeck(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            BringInMall_Panel();
        }
        else
        {
            BringInCardHome_Panel();
        }
    }

    void SureNoEnough(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            BringInCardHome_Panel();
        }
    }


    void BringInCardHome_Panel()
    {
        PanelManagerCtrl.BringIn(GameEnum.PanelName.T_CardHome_Panel, SwitchType.Move);

        Panel_TopUI.Instance.SetBackPanel(GameEnum.PanelName.T_StartNew_Panel);

        Panel_TopUI.Instance.SetTab((int)GameEnum.TopUIStateIndex.Button_CardHome);
    }


    void BringInMall_Panel()
    {
        PanelManagerCtrl.BringIn(GameEnum.PanelName.T_Mall_Panel, SwitchType.Move);

        PanelManagerCtrl.GetPanelComponent<Panel_Mall>(GameEnum.PanelName.T_Mall_Panel).SetTab((int)GameEnum.ClickOtherTab.Extend);

        Panel_TopUI.Instance.SetTab((int)GameEnum.TopUIStateIndex.Button_Recruit);
    }

    void onPopupEnd( PopupEndResult res )
    {
        if (res == PopupEndResult.OK)
        {
            if (m_Extend)
            {
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.Extend(new EExtendType(m_Info.itemID)));

                PanelManagerCtrl.ShowWait();
            }
            else
            {
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyCardBag(m_Info, 0));

                PanelManagerCtrl.ShowWait();

                Dictionary<string, string> additional_data = new Dictionary<string, string>();
                additional_data.Add("type", "mall");
                additional_data.Add("id", m_Info.itemID.ToString());
                additional_data.Add("moneytype", m_ShopItemInfo.moneyType.ToString());
                additional_data.Add("price", m_ShopItemInfo.price.ToString());
                MenuObject.Instance.On_UserEvent(additional_data);
            }
        }
    }

    public SShopItemInfo GetSShopItemInfo()
    {
        return m_ShopItemInfo;
    }

    public SBuyItemInfo GetSBuyItemInfo()
    {
        return m_Info;
    }

    public void Setpremiuntic()
    {
        m_PriceText.text = "1[SummonTicket]";
    }
	
	void GoToDisciples1(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn(GameEnum.PanelName.T_CardHome_Panel, SwitchType.Move);

            Panel_TopUI.Instance.SetBackPanel(GameEnum.PanelName.T_StartNew_Panel);
            
            Panel_TopUI.Instance.SetTab((int)GameEnum.TopUIStateIndex.Button_CardHome);
        }
    }
}
