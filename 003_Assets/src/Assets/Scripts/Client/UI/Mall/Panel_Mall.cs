using System.Collections.Generic;
using UnityEngine;

// The mall (Mall_Panel): tabs 1-4 (items, money, tickets, extensions), each a page of the store items the prefab holds
// (StoreItem, StoreBtn, BuyButton, ...); SetTab shows one page and checks its tab.
public class Panel_Mall : MonoBehaviour
{
    public enum EMallTab
    {
        MyFriends = 4, // the extension page, where the friend list grows
    }

    [SerializeField]
    List<XUIButton> m_Tabs;
    [SerializeField]
    List<GameObject> m_Pages;

    void Start()
    {
        for (int i = 0; i < m_Tabs.Count; i++)
            m_Tabs[i].AddClickDelegate(TabDelegate);
        // the extension page's store items offer the extensions (Extend.Basic), for gold; a store item of no shop type extends
        StoreItem[] extends = m_Pages[(int)EMallTab.MyFriends - 1].GetComponentsInChildren<StoreItem>(true);
        int n = 0;
        foreach (ShopItemData data in DataManager.Instance.ShopExtendData.Values)
            if (n < extends.Length)
                extends[n++].Set(new SShopItemInfo { ID = data.Id, price = data.Price, moneyType = 2, shopType = 0 });

        //Buy Item failed..
        MenuObject.Instance.OnNoEnoughCoin += On_NoEnoughCoin;
        MenuObject.Instance.OnNoEnoughGold += On_NoEnoughGold;
    }

    void OnDestroy()
    {
        MenuObject.Instance.OnNoEnoughCoin -= On_NoEnoughCoin;
        MenuObject.Instance.OnNoEnoughGold -= On_NoEnoughGold;
    }

    void TabDelegate(GameObject obj)
    {
        SetTab(m_Tabs.FindIndex(x => x.gameObject == obj) + 1);
    }

    public void SetTab(int tab)
    {
        for (int i = 0; i < m_Pages.Count; i++)
            NGUITools.SetActive(m_Pages[i], i == tab - 1);
        if (tab >= 1 && tab <= m_Tabs.Count)
            m_Tabs[tab - 1].GetComponent<NGUICheckbox>().isChecked = true;
    }

    void On_NoEnoughCoin()
    {
        EServerErrorType t = new EServerErrorType(36);
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");
        PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(t), StringLoc.Loc("tGetMoneyCoin"), StringLoc.Loc("OK"), onLessCoinPopupOpenMall);
    }

    void On_NoEnoughGold()
    {
        EServerErrorType t = new EServerErrorType(37);
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");
        PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(t), StringLoc.Loc("tGetMoneyGold"), StringLoc.Loc("OK"), onLessGoldPopupOpenCharge);
    }

    // the coins are on this mall's second page
    void onLessCoinPopupOpenMall(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
            SetTab(2);
    }

    void onLessGoldPopupOpenCharge(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetTab(7);
        }
    }
}
