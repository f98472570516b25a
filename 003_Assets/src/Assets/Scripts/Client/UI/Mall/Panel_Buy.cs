/*
 * Runs a purchase dialog where the player picks how many of one shop item to buy (1 to 99), sees
 * the total price and a tip when funds fall short, and sends a buy request after confirming. The
 * plus and minus handlers change m_Current, then call UpdateState and setTips; both look up the
 * item's ShopItemData by m_Item.ID. OK opens a confirm popup, and its OK result sends the request
 * and shows a wait indicator. MenuObject events, subscribed in Start and removed in OnDestroy,
 * then close the dialog or, on a currency shortfall, offer to open the mall or charge panel.
 */
using UnityEngine;

public class Panel_Buy : MonoBehaviour {

    [SerializeField]
    XUIButton m_OkButton;
    [SerializeField]
    XUIButton m_CancelButton;
    [SerializeField]
    XUIButton m_AddButton;
    [SerializeField]
    XUIButton m_MinusButton;
    [SerializeField]
    NGUILabel m_CurrentNumText;
    [SerializeField]
    NGUILabel m_PriceText;

    [SerializeField]
    BagItem m_Item;
    [SerializeField]
    NGUILabel m_TipInfo;
    [SerializeField]
    GameObject m_Panel;
    /// <summary>
    /// Chosen quantity; the add and minus handlers keep it between 1 and 99.
    /// </summary>
    int m_Current = 1;

    void Start()
    {
        m_AddButton.AddClickDelegate(AddDelegate);
        m_MinusButton.AddClickDelegate(MinusDelegate);
        m_OkButton.AddClickDelegate(OKDelegate);
        m_CancelButton.AddClickDelegate(CancelDelegate);

        // Draws the quantity, button states and price for the starting quantity. This reads
        // m_Item.ID, so that ID must already be a key of ShopItemData when Start runs.
        UpdateState();

        //Buy Item back Result
        MenuObject.Instance.onBuyItemOK += On_BuyItemOK;

        //Buy Item failed..
        MenuObject.Instance.OnNoEnoughCoin += On_NoEnoughCoin;
        MenuObject.Instance.OnNoEnoughGold += On_NoEnoughGold;      
    }

    //true shows the not-enough tip, false clears it
    void setTips(bool isShow)
    {
        if (m_TipInfo != null)
        {
            if (isShow)
            {
                //目前商品的ID
                ShopItemData tSI = DataManager.Instance.ShopItemData[m_Item.ID];
                // Matches isEnough: CurrencyType 1 is checked against Money, and any other value
                // against Gold.
                if (tSI.CurrencyType == 1)
                {
                    m_TipInfo.text = StringLoc.Loc("tNoMoney");
                }
                else
                {
                    m_TipInfo.text = StringLoc.Loc("tNoGold");
                }
            }
            else
            {
                m_TipInfo.text = string.Empty;
            }
        }
    }

    void OnDestroy()
    {
        // Removes the three handlers added in Start so the MenuObject events stop calling into a
        // destroyed panel.
        MenuObject.Instance.onBuyItemOK -= On_BuyItemOK;
        MenuObject.Instance.OnNoEnoughCoin -= On_NoEnoughCoin;
        MenuObject.Instance.OnNoEnoughGold -= On_NoEnoughGold;      
    }

	public void Set (int id) {
        // Passes a count of 1 here, while m_Current keeps its own value; UpdateState later sends
        // the current count through updateBagNum.
        m_Item.Set(id, 1);

        setTips(isEnough());
	}

    void AddDelegate(GameObject obj)
    {
        if (m_Current < 99)
        {
            m_Current++;
            UpdateState();

            setTips(isEnough());
        }
    }

    void MinusDelegate(GameObject obj)
    {
        if (m_Current > 1)
        {
            m_Current--;
            UpdateState();

            setTips(isEnough());
        }
    }

    void UpdateState()
    {
        m_CurrentNumText.text = m_Current.ToString();
        // Disables each button at its bound, matching the range checks in AddDelegate and
        // MinusDelegate.
        m_MinusButton.isEnabled = m_Current > 1 ? true : false;
        m_AddButton.isEnabled = m_Current < 99 ? true : false;

        ShopItemData tSI = DataManager.Instance.ShopItemData[m_Item.ID];

        // Total is unit price times quantity: price 30 at quantity 4 shows 120, followed by the
        // currency suffix.
        m_PriceText.text = (tSI.Price * m_Current).ToString() + GameEnum.GetMoneyType(tSI.CurrencyType);

        m_Item.updateBagNum(m_Item.ID, m_Current);
    }

    //判斷是否夠錢購買 - true 為不夠錢購買
    bool isEnough()
    {
        bool isResult = false;

        ShopItemData tSI = DataManager.Instance.ShopItemData[m_Item.ID];
        // The check covers the whole quantity. With price 50, quantity 3 and 120 Money, 150
        // exceeds 120, so the method returns true and setTips shows the tip.
        int tNeed = tSI.Price * m_Current;

        if (tSI.CurrencyType == 1)
        {
            int tCoin = PlayerInfomation.Instance.Money;

            if (tCoin < tNeed)
            {
                isResult = true;
            }
        }
        else
        {
            //顯示Gold
            int tGold = PlayerInfomation.Instance.Gold;
            if (tGold < tNeed)
            {
                isResult = true;
            }         
        }

        return isResult;
    }

    void OKDelegate(GameObject obj)
    {
        // onPopupEnd receives the popup's result, and only an OK result sends the request.
        PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyItem"), 5, onPopupEnd);
    }

    void onPopupEnd(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            SBuyItemInfo tSB = new SBuyItemInfo();
            tSB.itemID = m_Item.ID;
            // m_Current is never below 1, so the cast to uint keeps its value.
            tSB.count = (uint)m_Current;
            //貨幣種類
            tSB.currencyType = (sbyte)DataManager.Instance.ShopItemData[m_Item.ID].CurrencyType;

            //Send BuyItem
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyItem(tSB));
            // The waiting indicator stays up until one of the MenuObject result handlers destroys
            // the dialog.
            PanelManagerCtrl.ShowWait();
        }
    }

    void CancelDelegate(GameObject obj)
    {
        // Shrinks the panel to zero scale over 0.2 seconds and destroys the dialog only when the
        // tween finishes.
        TweenScale tPanelO = TweenScale.Begin(m_Panel, 0.2f, new Vector3(0, 0, 0));
        tPanelO.onFinished += ClosePanel;
    }

    void ClosePanel(NGUITweener tween)
    {
        PanelManagerCtrl.DestroyDialog("Buy_Dlg");
    }

    //通知購物這邊 Destroy
    void On_BuyItemOK()
    {
         PanelManagerCtrl.DestroyDialog("Buy_Dlg");
    }

    //不夠錢 Message
    void On_NoEnoughCoin()
    {

        // Closes this dialog and the earlier confirm popup before showing the coin shortfall
        // prompt, whose OK opens the mall.
        PanelManagerCtrl.DestroyDialog("Buy_Dlg");
        EServerErrorType tSC = new EServerErrorType(36);

        //關閉結果
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");

        PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(tSC),
             StringLoc.Loc("tGetMoneyCoin"), StringLoc.Loc("OK"), onLessCoinPopupOpenMall);
    }

    //不夠鑽 Message
    void On_NoEnoughGold()
    {
        // Closes this dialog and the confirm popup before showing the gold shortfall prompt, whose
        // OK opens the charge panel.
        PanelManagerCtrl.DestroyDialog("Buy_Dlg");
        EServerErrorType tSC = new EServerErrorType(37);

        //關閉結果
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");

        PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(tSC),  
            StringLoc.Loc("tGetMoneyGold"), StringLoc.Loc("OK"), onLessGoldPopupOpenCharge);

    }

    //Pop確定事件 - 開啟商城並關閉商品購買介面
    void onLessCoinPopupOpenMall(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            // Closes the current menu panel before bringing in the mall, then switches the mall
            // and the top bar to fixed tabs.
            MenuObject.Instance.On_ClosePanel();
            PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);

            Panel_Mall m_Mall = PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel");
            m_Mall.SetTab(2);
            Panel_TopUI.Instance.SetTab(7);
        }
    

    }


    void onLessGoldPopupOpenCharge(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            // Closes the current menu panel before bringing in the charge panel.
            MenuObject.Instance.On_ClosePanel();
            PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);

            Panel_TopUI.Instance.SetTab(7);
        }
    }


}
