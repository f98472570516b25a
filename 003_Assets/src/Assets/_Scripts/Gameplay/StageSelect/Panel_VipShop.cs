/*
 * Runs a shop panel built from server data. Start hooks the MenuObject result events and sends the
 * shop request. When the shop result arrives it stores the refresh cost, the refresh deadline, the
 * unlock cost and the state, then rebuilds the grid. The grid gets one item per server entry, plus
 * a placeholder for each type from 1 to MAXTYPE that no entry claimed. Buy results refresh every
 * item's buy state, unlock results re-set the matching slot, and Update redraws the countdown each
 * frame. OnDestroy removes exactly the handlers Start added.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Panel_VipShop : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_RefreshMoney;

    [SerializeField]
    private XUIButton m_RefreshBtn;

    [SerializeField]
    private NGUILabel m_RefreshTime;

    [SerializeField]
    private NGUIGrid m_Grid;

    [SerializeField]
    private StoreVipItem m_Prefab;

    /// <summary>
    /// Deadline passed to SyncTime.GetLeftTime; zero means no shop result has arrived yet, and
    /// UpdateRefreshTime does nothing in that case.
    /// </summary>
    private long m_freshTime;
    /// <summary>
    /// Instantiated item objects in creation order: server items first, then placeholders.
    /// ClearList empties it before each rebuild.
    /// </summary>
    private List<GameObject> ItemList = new List<GameObject>();

    /// <summary>
    /// Static, so the last received state and unlock cost are shared by all instances and survive
    /// this panel being destroyed.
    /// </summary>
    public static int State;
    public static int unlocMoney;
    /// <summary>
    /// Number of slot types; placeholders are considered for types 1 through MAXTYPE inclusive.
    /// </summary>
    int MAXTYPE = 10;
    // Use this for initialization
    void Start()
    {
        m_RefreshBtn.AddClickDelegate(RefreshDelegate);
        MenuObject.Instance.onRequestVIPShopResult += On_RequestLostShopResult;
        MenuObject.Instance.onBuyVIPShopItemResult += onBuyLostShopItemResult;
        MenuObject.Instance.onUnlockVIPShopResult += onUnlockLostShopResult;
        MenuObject.Instance.OnNoEnoughCoin += On_NoEnoughCoin;
        MenuObject.Instance.OnNoEnoughGold += On_NoEnoughGold;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RequestVIPShop());
        PanelManagerCtrl.ShowWait();

        Panel_TopUI.Instance.SetBackPanel("Quest_Panel");
    }

    void OnDestroy()
    {
        // Mirrors Start so MenuObject.Instance no longer calls into this destroyed component.
        MenuObject.Instance.onRequestVIPShopResult -= On_RequestLostShopResult;
        MenuObject.Instance.onUnlockVIPShopResult -= onUnlockLostShopResult;
        MenuObject.Instance.onBuyVIPShopItemResult -= onBuyLostShopItemResult;
        MenuObject.Instance.OnNoEnoughCoin -= On_NoEnoughCoin;
        MenuObject.Instance.OnNoEnoughGold -= On_NoEnoughGold;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateRefreshTime();
    }

    private void onBuyLostShopItemResult()
    {
        // The buy event carries no index, so every item re-evaluates its own buy state.
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].GetComponent<StoreVipItem>().UpdateBuyState();
        }
    }

    private void onUnlockLostShopResult(int index)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            // Slots are matched by position index against the Type of the unlocked shop entry, so
            // the placeholder holding that type is filled with the entry.
            if (ItemList[i].GetComponent<StoreVipItem>().GetPositionIndex() == DataManager.Instance.VIPShopData[index].Type)
            {
                ItemList[i].GetComponent<StoreVipItem>().Set(index);
            }
        }
        m_Grid.Reposition();
    }

	void RefreshDelegate(GameObject tObj)
	{
        PanelManagerCtrl.ShowWait();
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.RefreshVIPShop());
    }

    private void On_RequestLostShopResult(vectorInt shoplist, ulong state, int refreshGold, int unloc, ulong freshTime)
    {
        Debug.Log("shoplist:" + shoplist.Count + " state:" + state);
        // Shows the refresh cost followed by the label for money type 2.
        m_RefreshMoney.text = refreshGold + GameEnum.GetMoneyType(2);
        m_freshTime = (long)freshTime;
        unlocMoney = unloc;
        State = (int)state;
        CreateItemList(shoplist);
    }

    private void UpdateRefreshTime()
    {
        // Skips the countdown until a shop result has set a deadline.
        if (m_freshTime == 0)
        {
            return;
        }
        TimeSpan t = SyncTime.GetLeftTime(m_freshTime);
        // Only the Seconds component is tested, not the total. With a remainder such as 01:05:00,
        // neither branch writes, and the label keeps its previous text. 3725 seconds left displays
        // as "01:02:05". TotalHours is truncated, so 26 hours shows as "26".
        if (t.Seconds > 0)
        {
            m_RefreshTime.text = string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
        }
        else
        {
            if (t.TotalSeconds <= 0)
            {
                m_RefreshTime.text = "00:00:00";
            }
        }
    }

    private void CreateItemList(vectorInt shoplist)
    {
        int i = 0;
        ClearList();
        // Starts with every type from 1 to 10; types that server entries claim are removed from
        // this list below.
        vectorInt noIDShopList = new vectorInt();
        for (int index = 1; index < MAXTYPE + 1; index++)
        {
            noIDShopList.Add(index);
        }
        for (int index = 0; index < shoplist.Count; index++)
        {
            i++;
            CreateItem((int)shoplist[index], index);

            // Removes only the first matching type, then breaks. Two entries of the same type
            // therefore remove just one value. For example, entries of types 3 and 7 leave 1, 2,
            // 4, 5, 6, 8, 9, 10, giving eight placeholders.
            for (int j = 0; j < noIDShopList.Count; j++)
            {
                if ((int)noIDShopList[j] == DataManager.Instance.VIPShopData[(int)shoplist[index]].Type)
                {
                    noIDShopList.Remove(noIDShopList[j]);
                    break;
                }
            }
        }
        // Placeholders are created after all server items, for each type still left in the list.
        for (int index = 0; index < noIDShopList.Count; index++)
        {
            CreateItem1((int)noIDShopList[index]);
        }
        // Lays out server items and placeholders together after the rebuild.
        m_Grid.Reposition();
    }

    private void ClearList()
    {
        // Walks backwards because each object is removed from the list inside the loop.
        for (int i = ItemList.Count - 1; i >= 0; i--)
        {
            GameObject tObj = ItemList[i];
            ItemList.Remove(tObj);
            // Destroy takes effect only at the end of the frame, so the object is detached first;
            // otherwise the grid's immediate Reposition would still count the old children.
            tObj.transform.parent = null;
            Destroy(tObj);
        }
    }

    private void CreateItem(int ID, int name)
    {
        StoreVipItem tItem = Instantiate(m_Prefab) as StoreVipItem;
        tItem.Set(ID);
        tItem.transform.parent = m_Grid.transform;
        tItem.transform.localPosition = Vector3.zero;
        tItem.transform.localScale = Vector3.one;
        ItemList.Add(tItem.gameObject);

        // Destroys any NGUIPanel on the copy, so the item does not carry its own panel.
        NGUIPanel tPanel = tItem.GetComponent<NGUIPanel>();
        if (tPanel != null)
        {
            Destroy(tPanel);
        }
        // Named by its entry's Type as two digits, such as "03", the same scheme CreateItem1 uses
        // for placeholders.
        tItem.gameObject.name = string.Format("{0:00}",DataManager.Instance.VIPShopData[ID].Type);
    }

    /// <summary>
    /// Builds a placeholder for a type with no server entry. It calls SetIndex rather than Set, and
    /// is named by the type number.
    /// </summary>
    private void CreateItem1(int Index)
    {
        StoreVipItem tItem = Instantiate(m_Prefab) as StoreVipItem;
        tItem.gameObject.name = string.Format("{0:00}", Index);
        tItem.transform.parent = m_Grid.transform;
        tItem.transform.localPosition = Vector3.zero;
        tItem.transform.localScale = Vector3.one;
        tItem.SetIndex(Index);
        ItemList.Add(tItem.gameObject);

        NGUIPanel tPanel = tItem.GetComponent<NGUIPanel>();
        if (tPanel != null)
        {
            Destroy(tPanel);
        }
    }

    private void On_NoEnoughCoin()
    {
        // Error 36 is shown as a localized confirm dialog. Any open Popup_Dlg is destroyed first,
        // so the two dialogs do not stack.
        EServerErrorType txt = new EServerErrorType(36);
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");
        PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(txt), StringLoc.Loc("tGetMoneyCoin"), StringLoc.Loc("OK"), onLessCoinPopupOpenMall);
    }

    private void On_NoEnoughGold()
    {
        EServerErrorType txt = new EServerErrorType(37);
        PanelManagerCtrl.DestroyDialog("Popup_Dlg");
        PanelManagerCtrl.ShowConfirm(EServerErrorTypeLoc.GetLocalizedString(txt), StringLoc.Loc("tGetMoneyGold"), StringLoc.Loc("OK"), onLessGoldPopupOpenCharge);
    }

    /// <summary>
    /// Only an OK answer navigates: it opens the mall on tab 2 and sets the top bar to tab 7.
    /// </summary>
    private void onLessCoinPopupOpenMall(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
            PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(2);
            Panel_TopUI.Instance.SetTab(7);
        }
    }

    private void onLessGoldPopupOpenCharge(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("Charge_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetTab(7);
        }
    }
}
