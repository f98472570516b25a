using UnityEngine;

public class StoreLostItem : MonoBehaviour
{
    [SerializeField]
    XUIButton m_BuyButton;

    [SerializeField]
    GameObject m_holder;

    [SerializeField]
    GameObject m_PreFabBagItem;

    [SerializeField]
    NGUILabel m_PriceText;

    [SerializeField]
    GameObject m_SoldOutObj;
	
	[SerializeField]
    GameObject m_LockObj;

    GameObject m_CurrentObj;

    int ItemID;

    int m_ShopID;

    static int CurrentBuyID;

    int ShopPositionIndex;

	bool IsLock;
	
    void Start()
    {
        m_BuyButton.AddClickDelegate(BuyDelegate);
    }

    public int GetPositionIndex()
    {
        return ShopPositionIndex;
    }

    public void Set(int ID)
    {
        IsLock = false;

        m_ShopID = ID;
        NGUITools.SetActive(m_LockObj,false); 
        ShopPositionIndex = GetShopData().Type;

        ItemID = GetShopData().ItemID;

        ClearItem();
        
        
        if (GameEnum.isEquipment(ItemID))
        {
            CreateEquipment(ItemID);
        }
        else if (GameEnum.isCard(ItemID))
        {
            CreateCard(ItemID);
        }
        else if (DataManager.Instance.ItemData.ContainsKey(ItemID))
        {
            CreateBagItem(ItemID);
        }
        else if (GameEnum.isCurrency(ItemID))
        {
            CreateBagItem(ItemID);
        }
        m_PriceText.text = GetShopData().Money + GameEnum.GetMoneyType((int)GameEnum.CurrencyType.CT_LostArenaPoint);
        SetEnable();
    }
	
    public void SetIndex(int Index)
    {
        IsLock = true;
        m_ShopID = 0;
        ItemID = 0;
        ShopPositionIndex = Index;
        
        NGUITools.SetActive(m_LockObj,true);
        
        NGUITools.SetActive(m_SoldOutObj,false);
        
        SetMoney();
    }

    void ClearItem()
    {
        if (m_CurrentObj != null)
        {
            m_CurrentObj.transform.parent = null;
            Destroy(m_CurrentObj);
        }
    }

    void CreateCard(int ID)
    {
        GameObject obj = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;

        obj.GetComponent<CardItem>().Set(new CardInfo(ID, false));

        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, 0f, 8f);
        box.size = new Vector3(728f, 1012f, 0f);

        obj.transform.parent = m_holder.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
    }

    void CreateEquipment(int ID)
    {
        GameObject obj = Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
        obj.GetComponent<EquipItem>().Set(new EquipmentInfo(ID),true);
        obj.GetComponent<EquipItem>().setNum(GetShopData().Count);
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.center = new Vector3(0f, 0f, 8f);
        box.size = new Vector3(728f, 1012f, 0f);

        obj.transform.parent = m_holder.transform;
        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
    }

    void CreateBagItem(int ID)
    {
        GameObject obj = Instantiate(m_PreFabBagItem) as GameObject;

        obj.GetComponent<BagItem>().Set(ID, GetShopData().Count);

        obj.transform.parent = m_holder.transform;

        obj.transform.localPosition = new Vector3(0, 0, 0);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    void SetEnable()
    {
        int Index = GetShopData().Type;

        int IndexValue = 1 << (Index - 1);

        if ((IndexValue & Panel_LostTheShop.State) == 0)
        {
            NGUITools.SetActive(m_SoldOutObj, false);
            m_BuyButton.isEnabled = true;
        }
        else
        {
            NGUITools.SetActive(m_SoldOutObj, true);
            m_BuyButton.isEnabled = false;
        }
    }

    void BuyDelegate(GameObject Obj)
    {
        if (!IsLock)
        {
            if (m_ShopID == 0)
                return;

            if (GameEnum.isCard(ItemID))
            {
				if(PlayerInfomation.Instance.BagData.Count >= PlayerInfomation.Instance.BagCapacity)
				{
					PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBagIsFullInQuest") , StringLoc.Loc("tBagFullInQuest_Increase") , StringLoc.Loc("tBagFullInQuest_Disciples") , SureFullDeck);  
					return;
				} 			
			}
			else if(GameEnum.isEquipment(ItemID)) { 
				if(PlayerInfomation.Instance.EquipmentBagData.Count >= PlayerInfomation.Instance.BagRealEquipCapacity)
				{ 
					PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tEquipmentBagIsFullInQuest") , StringLoc.Loc("tBagFullInQuest_Equipmenet") , StringLoc.Loc("Cancel") , GoToDisciples);  
					return;
				}  
			} 
			 
	 
            PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreItem"), (int)GameEnum.ConfirmWaitingTime.BuyCommonItem, onPopupEnd); 
        }
		else {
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

    void onPopupEnd(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            if (IsLock)
            {
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UnlockLostShop(ShopPositionIndex));

                PanelManagerCtrl.ShowWait();
            }
            else
            {
                CurrentBuyID = m_ShopID;

                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyLostShopItem(m_ShopID));

                PanelManagerCtrl.ShowWait();
            }
        }
    }
	
	void GoToDisciples(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn(GameEnum.PanelName.T_CardHome_Panel, SwitchType.Move);

            Panel_TopUI.Instance.SetBackPanel(GameEnum.PanelName.T_StartNew_Panel);
            
            Panel_TopUI.Instance.SetTab((int)GameEnum.TopUIStateIndex.Button_CardHome);
        }
    }

    public void UpdateBuyState()
    {
        if (m_ShopID == CurrentBuyID)
        {
            int Index = DataManager.Instance.LostShopData[m_ShopID].Type;

            int IndexValue = 1 << (Index - 1);

            Panel_LostTheShop.State = IndexValue | Panel_LostTheShop.State;

            SetEnable();
        }
    }


    LostShopData GetShopData()
    {
        return DataManager.Instance.LostShopData[m_ShopID];
    }

    void SetMoney()
    {
        foreach (var item in DataManager.Instance.LostShopData)
        {
            LostShopData data = item.Value;

            if (data.Type == ShopPositionIndex)
            {
                m_PriceText.text = data.UnlockMoney + GameEnum.GetMoneyType((int)GameEnum.CurrencyType.CT_LostArenaPoint);
                return;
            }
        }
    }
}
