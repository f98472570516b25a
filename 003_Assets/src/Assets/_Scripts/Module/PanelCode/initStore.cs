/*
 * Defines two shop widgets. BossSummonBtn loads an icon and event texts, and on click moves to the
 * shop on a set tab. BoxSummonItem is a box-gacha entry: Set fills in the purchase request, and
 * On_UpdateBoxGachaInfo totals the cards left in the box by group and shows the price. The
 * ten-pull button checks the static card total, then bag space, then asks for confirmation by
 * currency. Confirming sends the purchase request and logs a user event.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossSummonBtn : MonoBehaviour
{

    [SerializeField] public string tAddres;
    [SerializeField] private NGUITexture m_AreanBossSummonIcon;
    [SerializeField] NGUILabel m_label;
    [SerializeField] NGUILabel m_Activitylabel;
    [SerializeField] NGUILabel m_PVPlabel;

    // Use this for initialization
    void Start()
    {
        // The icon texture is loaded from tAddres at Start. Each text label is optional and is
        // filled only if assigned.
        ResourceManager.LoadTexture(m_AreanBossSummonIcon, tAddres);
        if (m_label != null)
        {
            m_label.text = GameEnum.BossSummonText;
        }

        if (m_Activitylabel != null)
        {
            m_Activitylabel.text = GameEnum.ActivityText;
        }
        if (m_PVPlabel != null)
        {
            m_PVPlabel.text = GameEnum.PVPEventText;
        }
    }



    /// <summary>
    /// Moves to Shop_Panel on top-bar tab 5, with StartNew_Panel as the back target.
    /// </summary>
    public void OnClick()
    {
        PanelManagerCtrl.BringIn("Shop_Panel", SwitchType.Move);
        Panel_TopUI.Instance.SetTab(5);
        Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
    }


}


public class BoxSummonItem : MonoBehaviour
{
    /// <summary>
    /// Because this is static, the last update on any instance sets the total that every instance's
    /// DelegateTen checks.
    /// </summary>
    public static int AllCardNum;
    public SShopItemInfo m_ShopItemInfo { get; private set; }
    /// <summary>
    /// The request payload sent by onPopupEnd; Set fills in its item ID, currency type and a count
    /// of 1.
    /// </summary>
    private SBuyItemInfo m_Info = new SBuyItemInfo();
    [SerializeField]
    NGUILabel m_InfoActivityText;
    [SerializeField]
    NGUILabel m_InfoRText;
    [SerializeField]
    NGUILabel m_InfoSRText;

    [SerializeField]
    NGUILabel m_Money;

    [SerializeField]
    StoreItem m_StoreItem;

    [SerializeField]
    XUIButton m_button;

    [SerializeField] XUIButton m_ChangeBox;

    /// <summary>
    /// Click handlers are registered here, and the change-box button starts hidden.
    /// </summary>
    void Start()
    {
        m_button.AddClickDelegate(DelegateTen);

        m_ChangeBox.AddClickDelegate(DelegateChange);
        NGUITools.SetActive(m_ChangeBox.gameObject, false);
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// Must run before the info update and before any purchase: On_UpdateBoxGachaInfo returns early
    /// while m_ShopItemInfo is null, and DelegateTen reads its money type.
    /// </summary>
    public void Set(SShopItemInfo info)
    {
        m_ShopItemInfo = info;
        m_Info.itemID = info.ID;
        m_Info.currencyType = (sbyte)info.moneyType;
        m_Info.count = 1;
    }

    public void On_UpdateBoxGachaInfo(mapIntInt ActivityCardMap,
        mapIntInt NotActivityCardMap,
        int money, int rate)
    {
        if (m_ShopItemInfo == null)
        {
            return;
        }

        int actvitynum = 0;
        // Activity cards are summed across all entries, whatever their rarity.
        foreach (KeyValuePair<int, int> pair in ActivityCardMap)
        {
            int p = pair.Value;
            actvitynum = actvitynum + p;
        }
        Debug.LogWarning("Activity Card Num:" + actvitynum);

        int rnum = 0;
        int srnum = 0;
        int ssrnum = 0;
        // Other cards are grouped by rarity from CardData: 3 is R, 4 is SR and 5 is SSR. IDs
        // missing from CardData are skipped, and any other rarity is logged and left out of the
        // totals.
        foreach (KeyValuePair<int, int> pair in NotActivityCardMap)
        {
            int k = pair.Key;
            if (DataManager.Instance.CardData.ContainsKey(k))
            {
                CardData data = DataManager.Instance.CardData[k];
                if (data.Rarity == 3)
                {
                    rnum += pair.Value;
                }
                else if (data.Rarity == 4)
                {
                    srnum += pair.Value;
                }
                else if (data.Rarity == 5)
                {
                    ssrnum += pair.Value;
                }
                else
                {
                    Debug.LogError("Not rarity:" + pair.Value);
                }
            }

        }

        // Format arguments are in the order activity, SSR, SR, R.
        m_InfoSRText.text = string.Format(GameEnum.tBoxEventSummonText, actvitynum, ssrnum, srnum, rnum);
        // For example, 4 activity, 1 SSR, 3 SR and 2 R make 10, just enough to pass DelegateTen's
        // check.
        AllCardNum = actvitynum + ssrnum + srnum + rnum;
        if (null != m_Money)
        {
            // A price of 0 shows the localized free text. Otherwise the server-sent money value is
            // shown with its currency name.
            if (m_ShopItemInfo.price == 0)
            {
                m_Money.text = StringLoc.Loc("tFree");
            }
            else
            {
                // on refresh
                m_Money.text = string.Format("{0}{1}", money, GameEnum.GetMoneyType(m_ShopItemInfo.moneyType));
            }

        }
        NGUITools.SetActive(m_ChangeBox.gameObject, (actvitynum <= 0));
        NGUITools.SetActive(m_ChangeBox.gameObject, false);
    }

    /// <summary>
    /// Checks run in order: at least ten cards left, then room in the bag, then a confirmation
    /// dialog chosen by currency. Money types other than 2, 3 and 4 show no dialog and buy nothing.
    /// </summary>
    public void DelegateTen(GameObject fObject)
    {
        if (AllCardNum < 10)
        {
            PanelManagerCtrl.ShowPopup(StringLoc.Loc("tBoxCardIsLess"), null);


            return;
        }

        if (PlayerInfomation.Instance.BagData.Count >= PlayerInfomation.Instance.BagCapacity)
        {
            // SureFullDeck handles the answer: OK opens the mall to buy bag space, and any other
            // answer opens the card home.
            PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBagIsFullInQuest"),
                StringLoc.Loc("tBagFullInQuest_Increase"), StringLoc.Loc("tBagFullInQuest_Disciples"), SureFullDeck);
            // Show Confirmation Window
            return;
        }

        if (m_ShopItemInfo.moneyType == 3)
        {
            PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 0, onPopupEnd);
        }
        else if (m_ShopItemInfo.moneyType == 4)
        {
            PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 0, onPopupEnd);
        }
        else if (m_ShopItemInfo.moneyType == 2)
        {
            // 프리미엄 화폐 - Mightgem
            PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 5, onPopupEnd);
        }
    }

    void DelegateChange(GameObject fObject)
    {
        Debug.Log("Send ChangeBox");
        // Sends the change-box request and shows the waiting overlay.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.changeGachaBoxReq());
        PanelManagerCtrl.ShowWait();
    }

    void onPopupEnd(PopupEndResult res)
    {
        // Only an OK result sends the purchase, shows the waiting overlay and reports a "mall"
        // event with the item ID, currency and price.
        if (res == PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyCardBag(m_Info, 1));
            PanelManagerCtrl.ShowWait();

            Dictionary<string, string> tKeyValues = new Dictionary<string, string>();
            tKeyValues.Add("type", "mall");
            tKeyValues.Add("id", m_Info.itemID.ToString());
            tKeyValues.Add("moneytype", m_ShopItemInfo.moneyType.ToString());
            tKeyValues.Add("price", m_ShopItemInfo.price.ToString());

            MenuObject.Instance.On_UserEvent(tKeyValues);

        }

    }

    void SureFullDeck(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            // 카드가방 구매
            BringInMall_Panel();
        }
        else
        {
            // 병사 분해
            BringInCardHome_Panel();
        }
    }

    /// <summary>
    /// Any answer other than OK does nothing here.
    /// </summary>
    void SureNoEnough(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            // 병사 분해


            BringInCardHome_Panel();
        }

    }

    void BringInCardHome_Panel()
    {
        PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
        Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
        Panel_TopUI.Instance.SetTab(4);
    }
    /// <summary>
    /// Opens Mall_Panel on its tab 4 and sets top-bar tab 7.
    /// </summary>
    void BringInMall_Panel()
    {
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
        Panel_TopUI.Instance.SetTab(7);
    }
}
