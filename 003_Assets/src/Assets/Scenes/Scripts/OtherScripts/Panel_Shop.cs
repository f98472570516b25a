/*
 * Drives the summon shop panel. Start subscribes to MenuObject events, requests shop data from the
 * server and shows a wait indicator until the shop update arrives. The update handler places
 * incoming items into fixed banner slots, the ten-summon slot, the equipment slot and the step-up
 * and box items, then repositions the grid. A purchase result opens either the equipment or the
 * card gacha panel, and shortage events raise confirm popups that lead to the mall or charge
 * panel. OnDestroy removes every subscription made in Start.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class Panel_Shop : MonoBehaviour
{

    [SerializeField]
    private StoreItem m_StepItem;
    [SerializeField]
    private StoreItem m_EquipmentItem;
    [SerializeField]
    private StoreItem m_BoxItem;
    [SerializeField]
    private List<StoreItem> m_Items;
    [SerializeField]
    private NGUIGrid m_Grid;
    [SerializeField]
    private NGUILabel m_premiunText;

    [SerializeField]
    private NGUILabel m_FPText;
    [SerializeField]
    private NGUILabel m_BPText;
    [SerializeField]
    private GameObject m_ShowObj1;
    [SerializeField]
    private GameObject m_Ponit;

    void Start()
    {
        Panel_TopUI.Instance.SetBackPanel("");
        // Removal in OnDestroy works with fresh delegate instances because delegate equality
        // compares target and method.
        MenuObject.Instance.onShopUpdate += new MenuObject.on_ShopUpdate(On_ShopUpdate);
        MenuObject.Instance.onGachaOK += new MenuObject.on_GachaOK(On_BuySuccess);
        MenuObject.Instance.OnNoEnoughCoin += new MenuObject.voidDelegate(On_NoEnoughCoin);
        MenuObject.Instance.OnNoEnoughGold += new MenuObject.voidDelegate(On_NoEnoughGold);
        MenuObject.Instance.onUpdateGachaInfo += new MenuObject.on_UpdateGachaInfo(onChangeGachaAck);
        MenuObject.Instance.onUpdateBoxGachaInfo += new MenuObject.on_UpdateBoxGachaInfo(On_UpdateBoxGachaInfo);
        // The wait indicator shown next is hidden again by On_ShopUpdate or On_BuySuccess.
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestPlayerShopInfo(1));
        PanelManagerCtrl.ShowWait();

        m_FPText.text = string.Format(StringLoc.Loc("fShopCurrentFP"), PlayerInfomation.Instance.FriendPoint);
        m_BPText.text = string.Format(StringLoc.Loc("fShopCurrentBP"), PlayerInfomation.Instance.Crystal);
        NGUITools.SetActive(m_premiunText.gameObject, false);

        // The ticket count line stays hidden unless the bank bag holds at least one summon ticket.
        if (PlayerInfomation.Instance.BankBagData.GetNum(GameEnum.SummonTicketID) > 0)
        {
            m_premiunText.text = string.Format(StringLoc.Loc("fShopCurrentpremiun"), PlayerInfomation.Instance.BankBagData.GetNum(GameEnum.SummonTicketID));
            NGUITools.SetActive(m_premiunText.gameObject, true);
        }
    }

    void OnDestroy()
    {
        MenuObject.Instance.onShopUpdate -= new MenuObject.on_ShopUpdate(On_ShopUpdate);
        MenuObject.Instance.onGachaOK -= new MenuObject.on_GachaOK(On_BuySuccess);
        MenuObject.Instance.OnNoEnoughCoin -= new MenuObject.voidDelegate(On_NoEnoughCoin);
        MenuObject.Instance.OnNoEnoughGold -= new MenuObject.voidDelegate(On_NoEnoughGold);
        MenuObject.Instance.onUpdateGachaInfo -= new MenuObject.on_UpdateGachaInfo(onChangeGachaAck);
        MenuObject.Instance.onUpdateBoxGachaInfo -= new MenuObject.on_UpdateBoxGachaInfo(On_UpdateBoxGachaInfo);
    }

    /// <summary>
    /// Forwards the box gacha data unchanged to the BoxSummonItem component on m_BoxItem.
    /// </summary>
    public void On_UpdateBoxGachaInfo(mapIntInt ActivityCardMap, mapIntInt NotActivityCardMap, int money, int rate)
    {
        m_BoxItem.GetComponent<BoxSummonItem>().On_UpdateBoxGachaInfo(ActivityCardMap, NotActivityCardMap, money, rate);
    }

    public void onChangeGachaAck(int num, int rate, int money, int moneyType)
    {
        m_StepItem.GetComponent<StepUpdateSummon>().onChangeGachaAck(num, rate, money, moneyType);
    }

    void On_ShopUpdate(vectorShopItemInfos infos)
    {
        // Only the first entry's shopType is checked. If it isn't 1 the whole update is ignored.
        // An empty list falls through and hides every banner slot.
        if (infos.Count > 0)
        {
            SShopItemInfo info = (SShopItemInfo)infos[0];
            if (info.shopType != 1)
            {
                return;
            }
        }
        // idx counts filled banner slots and decides which slots are hidden afterwards;
        // bannerIndex picks the slot written next, and the two advance together.
        int idx = 0;
        int bannerIndex = 0;
        bool bactivity = false;
        foreach (SShopItemInfo info in infos)
        {
            if (info.ID == GameEnum.CardTenSummonID)
            {
                // The ten-summon entry always goes to the third slot, whatever bannerIndex is.
                m_Items[2].GetComponent<TenSummon>().Set(info);
            }
            else if (info.ID == GameEnum.EquipmentSummonID)
            {
                m_EquipmentItem.Set(info);
                m_EquipmentItem.gameObject.SetActive(true);
            }
            else if (info.ID == GameEnum.EquipmentTenSummonID)
            {
                m_EquipmentItem.GetComponent<TenSummon>().Set(info);
                m_EquipmentItem.gameObject.SetActive(true);
            }
            else
            {
                m_Items[bannerIndex].Set(info);
                m_Items[bannerIndex].gameObject.SetActive(true);
                // Step-up and box entries (subShopType 5 or 6) write a slot without advancing the
                // counters. The next banner then overwrites that slot; if none follows, the
                // trailing loop hides it. Example: for entries A, step, B, A fills slot 0, step
                // writes slot 1, B overwrites slot 1 and idx ends at 2.
                if (info.subShopType == 5 || info.subShopType == 6)
                {
                    bactivity = true;
                    continue;
                }
                // Slot 2 switches to the premium-ticket variant when the player owns a summon
                // ticket.
                if (bannerIndex == 2 && PlayerInfomation.Instance.BankBagData.GetNum(GameEnum.SummonTicketID) > 0)//十钻抽
                {
                    m_Items[bannerIndex].Setpremiuntic();
                }
                bannerIndex++;
                idx++;
                // Stops once every slot is filled, so any further banner entries are dropped.
                if (idx == m_Items.Count)
                    break;
            }
        }
        //隐藏多余的
        for (int i = idx; i < m_Items.Count; i++)
            m_Items[i].gameObject.SetActive(false);

        // Step and box items are hidden first and shown again only if a matching subShopType
        // appears in this update.
        m_StepItem.gameObject.SetActive(false);
        m_BoxItem.gameObject.SetActive(false);
         
        foreach (SShopItemInfo info in infos)
        {
            if (info.subShopType == 5)
            {
                m_StepItem.gameObject.SetActive(true);
                m_StepItem.Set(info);
            }
            if (info.subShopType == 6)
            {
                m_BoxItem.gameObject.SetActive(true);
                m_BoxItem.Set(info);
                m_BoxItem.GetComponent<BoxSummonItem>().Set(info);
            }
        }
        m_Grid.Reposition();
        PanelManagerCtrl.HideWait();
    }

    void On_BuySuccess(vectorInt cardlist)
    {
        // The wait indicator is hidden even when the result list is empty.
        PanelManagerCtrl.HideWait();

        if (cardlist.Count <= 0)
            return;

        // Only the first id picks the result screen. An equipment id, or an item of type
        // SplitEquipment, opens the equipment gacha panel; anything else is treated as cards.
        // Every id in the list is then converted the same way.
        if (DataManager.Instance.EquipmentData.ContainsKey((int)cardlist[0])
            || (DataManager.Instance.ItemData.ContainsKey((int)cardlist[0])
            && DataManager.Instance.ItemData[(int)cardlist[0]].ItemType == GameEnum.SplitEquipment)
            )
        {
            //装备了
            PanelManagerCtrl.BringIn("EquipGacha_Panel", SwitchType.None);
            Panel_TopUI.Instance.Hide();

            List<EquipmentInfo> retlist = new List<EquipmentInfo>();
            foreach (int ret in cardlist)
                retlist.Add(new EquipmentInfo(ret));
            PanelManagerCtrl.GetPanelComponent<Panel_EquipGacha>("EquipGacha_Panel").Set(retlist, string.Empty);
        }
        else
        {
            //英雄
            PanelManagerCtrl.BringIn("CardGacha_Panel", SwitchType.None);
            Panel_TopUI.Instance.Hide();

            List<CardInfo> retlist = new List<CardInfo>();
            foreach (int ret in cardlist)
                retlist.Add(new CardInfo(ret));
            PanelManagerCtrl.GetPanelComponent<Panel_CardGacha>("CardGacha_Panel").Set(retlist, string.Empty);
        }
    }

    void On_NoEnoughCoin()
    {
        EServerErrorType t = new EServerErrorType(36);
        // Removes any open Popup_Dlg before showing a confirm dialog whose OK leads to the mall.
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");
        PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(t),
                                                           StringLoc.Loc("tGetMoneyCoin"),
                                                           StringLoc.Loc("OK"),
                                                           onLessCoinPopupOpenMall
                                                           );
    }

    void On_NoEnoughGold()
    {
        EServerErrorType t = new EServerErrorType(37);
        // Same pattern as On_NoEnoughCoin, with the other error code and the charge panel as the
        // OK target.
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");
        PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(t),
                                                                   StringLoc.Loc("tGetMoneyGold"),
                                                                   StringLoc.Loc("OK"),
                                                                   onLessGoldPopupOpenCharge
                                                                   );
    }

    void onLessCoinPopupOpenMall(PopupEndResult res)
    {
        // Only an OK result navigates: the mall opens on tab 2 and the top bar switches to tab 7.
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
            PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(2);
            Panel_TopUI.Instance.SetTab(7);
        }
    }

    void onLessGoldPopupOpenCharge(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetTab(7);
        }
    }
    /// <summary>
    /// Does nothing when m_ShowObj1 is unassigned. Otherwise it shows m_ShowObj1 and pulses m_Ponit
    /// between its current scale and 1.5 times that, 0.4 seconds per leg.
    /// </summary>
    public void ShowShop()
    {
        if (this.m_ShowObj1)
        {
            NGUITools.SetActive(m_ShowObj1, true);
            TweenScale.Begin(m_Ponit, 0.4f, m_Ponit.transform.localScale * 1.5f);
            NGUITweener tw=m_Ponit.GetComponent<NGUITweener>();
            tw.method = NGUITweener.Method.EaseOut;
            tw.style = NGUITweener.Style.PingPong;
            StartCoroutine(DelayfiveXiaoshi());
        }
    }

    /// <summary>
    /// Waits one frame and then three seconds before hiding m_ShowObj1; the pulse on m_Ponit isn't
    /// stopped here.
    /// </summary>
    IEnumerator DelayfiveXiaoshi()
    {
        yield return null;

        yield return new WaitForSeconds(3f);
        NGUITools.SetActive(m_ShowObj1, false);
    }
}
