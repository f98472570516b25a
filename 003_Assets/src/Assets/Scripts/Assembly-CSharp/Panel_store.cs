/*
 * Builds the shop and VIP screens out of small NGUI components, each wired up in Start and
 * reacting to clicks or to MenuObject events. StoreVipItem shows one VIP shop slot, either locked
 * or holding an item; it checks bag space, asks for confirmation and then sends an unlock or buy
 * request. All slots share a sold-out bitmask in Panel_VipShop.State and a static id for the last
 * purchase. TenSummon follows the same confirm-then-send path for summon purchases and also
 * reports a user event. The other classes fill VIP benefit labels, show the next tournament
 * reward, fade a background or toggle buttons from player data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// One VIP shop slot. Set fills it from a VIPShopData entry and SetIndex shows it as a locked
/// position. The buy button routes through BuyDelegate, a confirm popup and onPopupEnd, which sends
/// the matching protocol request.
/// </summary>
public class StoreVipItem : MonoBehaviour {
    [SerializeField]
    private XUIButton m_BuyButton = null;
    [SerializeField]
    private GameObject m_holder = null;
    [SerializeField]
    private GameObject m_PreFabBagItem = null;
    [SerializeField]
    private NGUILabel m_PriceText = null;
    /// <summary>
    /// The single display object currently parented under m_holder, created by one of the Create
    /// methods and removed by ClearItem.
    /// </summary>
    private GameObject m_CurrentObj = null;
    [SerializeField]
    private GameObject m_SoldOutObj = null;
    [SerializeField]
    private GameObject m_LockObj = null;
    /// <summary>
    /// Item shown in the slot, copied from VIPShopData in Set and reset to 0 by SetIndex.
    /// </summary>
    private int ItemID;
    /// <summary>
    /// Key into DataManager.Instance.VIPShopData. SetIndex sets it to 0 for locked slots.
    /// </summary>
    private int LostIsLandShopID;
    /// <summary>
    /// Slot position, taken from the entry's Type in Set or given directly to SetIndex. It is sent
    /// with the unlock request.
    /// </summary>
    private int ShopPositionIndex;
    private bool IsLock;
    /// <summary>
    /// Static, so it is shared by every slot. onPopupEnd stores the id being bought, and
    /// UpdateBuyState then marks only the slot whose id matches it as sold out.
    /// </summary>
    private static int CurrentBuyID;

    private void BringInCardHome_Panel()
    {
        PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
        Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
        Panel_TopUI.Instance.SetTab(4);
    }

    private void BringInMall_Panel()
    {
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
        Panel_TopUI.Instance.SetTab(7);
    }

    /// <summary>
    /// Click handler. A locked slot goes straight to the unlock confirmation. An unlocked slot
    /// first checks the bag that matches the item kind and offers navigation instead if that bag is
    /// full.
    /// </summary>
    private void BuyDelegate(GameObject Obj)
    {
        if (this.IsLock)
        {
            PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreItem"), 5, new PopUpEndEvent(this.onPopupEnd));
        }
        else
        {
            // A value of 0 means Set has not given this unlocked slot a shop entry, so there is
            // nothing to buy.
            if (this.LostIsLandShopID == 0)
            {
                return;
            }
            if (GameEnum.isCard(this.ItemID))
            {
                // For cards, buying is refused while the card bag count has reached BagCapacity.
                // SureFullDeck then decides where to send the player.
                if (PlayerInfomation.Instance.BagData.Count >= PlayerInfomation.Instance.BagCapacity)
                {
                    PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBagIsFullInQuest"), StringLoc.Loc("tBagFullInQuest_Increase"), StringLoc.Loc("tBagFullInQuest_Disciples"), new PopUpEndEvent(this.SureFullDeck));
                    return;
                }
            }
            else if (GameEnum.isEquipment(this.ItemID) && (PlayerInfomation.Instance.EquipmentBagData.Count >= PlayerInfomation.Instance.BagRealEquipCapacity))
            {
                // The equipment bag is checked against BagRealEquipCapacity. The OK button leads
                // to GoToDisciples and Cancel does nothing.
                PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tEquipmentBagIsFullInQuest"), StringLoc.Loc("tBagFullInQuest_Equipmenet"), StringLoc.Loc("Cancel"), new PopUpEndEvent(this.GoToDisciples));
                return;
            }
            PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreItem"), 5, new PopUpEndEvent(this.onPopupEnd));
        }
    }

    private void ClearItem()
    {
        if (this.m_CurrentObj != null)
        {
            // Unparenting first removes the object from the holder's children right away, because
            // Unity's Destroy only takes effect at the end of the frame.
            this.m_CurrentObj.transform.parent = null;
            UnityEngine.Object.Destroy(this.m_CurrentObj);
            this.m_CurrentObj = null;
        }
    }

    private void CreateBagItem(int ID)
    {
        GameObject obj2 = UnityEngine.Object.Instantiate(this.m_PreFabBagItem) as GameObject;
        // The bag item shows the quantity from the slot's shop entry, so LostIsLandShopID must
        // already be set.
        obj2.GetComponent<BagItem>().Set(ID, DataManager.Instance.VIPShopData[this.LostIsLandShopID].Count);
        obj2.transform.parent = this.m_holder.transform;
        obj2.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj2.transform.localScale = new Vector3(1f, 1f, 1f);
        this.m_CurrentObj = obj2;
    }

    private void CreateCard(int ID)
    {
        GameObject obj2 = UnityEngine.Object.Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
        CardInfo info = new CardInfo(ID, false);
        obj2.GetComponent<CardItem>().Set(info);
        // The collider is added at runtime so the card can receive clicks. At the 0.4 scale below,
        // its 728 by 1012 size covers about 291 by 405 units of holder space.
        BoxCollider collider = obj2.AddComponent<BoxCollider>();
        collider.center = new Vector3(0f, 0f, 8f);
        collider.size = new Vector3(728f, 1012f, 0f);
        obj2.transform.parent = this.m_holder.transform;
        obj2.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj2.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
        this.m_CurrentObj = obj2;
    }

    private void CreateEquipment(int ID)
    {
        GameObject obj2 = UnityEngine.Object.Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
        EquipmentInfo info = new EquipmentInfo(ID);
        obj2.GetComponent<EquipItem>().Set(info, true);
        // Uses the same collider size and scale as CreateCard, so equipment and cards take the
        // same area in the slot.
        BoxCollider collider = obj2.AddComponent<BoxCollider>();
        collider.center = new Vector3(0f, 0f, 8f);
        collider.size = new Vector3(728f, 1012f, 0f);
        obj2.transform.parent = this.m_holder.transform;
        obj2.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj2.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
        this.m_CurrentObj = obj2;
    }

    private void GoToDisciples(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
            Panel_TopUI.Instance.SetTab(4);
        }
    }

    /// <summary>
    /// Runs only when the player confirms. Which request is sent depends on IsLock, and both paths
    /// show the wait overlay until a reply comes back.
    /// </summary>
    private void onPopupEnd(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            if (this.IsLock)
            {
                Debug.LogError("ShopPositionIndex:" + this.ShopPositionIndex);
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.UnlockVIPShop(this.ShopPositionIndex));
                PanelManagerCtrl.ShowWait();
            }
            else
            {
                // Recorded before sending so that UpdateBuyState can later tell which slot was
                // bought.
                CurrentBuyID = this.LostIsLandShopID;
                Debug.LogError("LostIsLandShopID:" + this.LostIsLandShopID);
                CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyVIPShopItem(this.LostIsLandShopID));
                PanelManagerCtrl.ShowWait();
            }
        }
    }

    public int GetPositionIndex()
    {
        return this.ShopPositionIndex;
    }

    private void SetDesaturate(bool Desaturate)
    {
    }

    /// <summary>
    /// The entry's Type selects one bit of Panel_VipShop.State. Type 1 tests bit value 1 and type 3
    /// tests bit value 4. A set bit shows the sold-out marker and disables the button.
    /// </summary>
    private void SetEnable()
    {
        new BitSet(Panel_VipShop.State);
        int type = DataManager.Instance.VIPShopData[this.LostIsLandShopID].Type;
        int num2 = 1 << (type - 1);
        if ((num2 & Panel_VipShop.State) == 0)
        {
            NGUITools.SetActive(this.m_SoldOutObj, false);
            this.m_BuyButton.isEnabled = true;
        }
        else
        {
            NGUITools.SetActive(this.m_SoldOutObj, true);
            this.m_BuyButton.isEnabled = false;
            this.SetDesaturate(true);
        }
    }

    /// <summary>
    /// Order matters here: the shop id is stored first, then the old display object is cleared,
    /// then a new one is built for the item kind, then the price and sold-out state are applied.
    /// </summary>
    public void Set(int ID)
    {
        this.IsLock = false;
        this.LostIsLandShopID = ID;
        NGUITools.SetActive(this.m_LockObj, false);
        this.ShopPositionIndex = DataManager.Instance.VIPShopData[this.LostIsLandShopID].Type;
        this.ItemID = DataManager.Instance.VIPShopData[this.LostIsLandShopID].ItemID;
        this.ClearItem();
        // The checks run in this order: equipment, card, entry in ItemData, currency. Any other id
        // is logged and no display object is created, but the price and enable state are still
        // set.
        if (GameEnum.isEquipment(this.ItemID))
        {
            this.CreateEquipment(this.ItemID);
        }
        else if (GameEnum.isCard(this.ItemID))
        {
            this.CreateCard(this.ItemID);
        }
        else if (DataManager.Instance.ItemData.ContainsKey(this.ItemID))
        {
            this.CreateBagItem(this.ItemID);
        }
        else if (GameEnum.isCurrency(this.ItemID))
        {
            this.CreateBagItem(this.ItemID);
        }
        else
        {
            Debug.LogError("Item ID is Error" + this.ItemID);
        }
        // The price always uses money type 2, whatever the item is.
        this.m_PriceText.text = DataManager.Instance.VIPShopData[ID].Money + GameEnum.GetMoneyType(2);
        this.SetEnable();
    }

    /// <summary>
    /// Turns the slot into a locked position. With shop id 0, BuyDelegate takes the unlock path,
    /// and onPopupEnd sends this Index.
    /// </summary>
    public void SetIndex(int Index)
    {
        this.IsLock = true;
        this.LostIsLandShopID = 0;
        this.ItemID = 0;
        this.ShopPositionIndex = Index;
        NGUITools.SetActive(this.m_LockObj, true);
        NGUITools.SetActive(this.m_SoldOutObj, false);
        // Uses the unlock price of the first entry, in dictionary enumeration order, whose Type
        // equals the position. If no entry matches, the price label keeps its previous text.
        using (Dictionary<int, VIPShopData>.Enumerator enumerator = DataManager.Instance.VIPShopData.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                VIPShopData data = enumerator.Current.Value;
                if (data.Type == this.ShopPositionIndex)
                {
                    this.m_PriceText.text = data.UnLockMoney + GameEnum.GetMoneyType(2);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Popup result for the full card bag: OK opens tab 4 of the mall, and any other result opens
    /// the card home screen.
    /// </summary>
    private void SureFullDeck(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            this.BringInMall_Panel();
        }
        else
        {
            this.BringInCardHome_Panel();
        }
    }

    private void SureNoEnough(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            this.BringInCardHome_Panel();
        }
    }

    private void Start()
    {
        this.m_BuyButton.AddClickDelegate(new NGUIEventListener.VoidDelegate(this.BuyDelegate));
    }

    /// <summary>
    /// Sets the sold-out bit only on the slot whose shop id matches the last bought id, then
    /// refreshes that slot's button through SetEnable.
    /// </summary>
    public void UpdateBuyState()
    {
        if (this.LostIsLandShopID == CurrentBuyID)
        {
            int type = DataManager.Instance.VIPShopData[this.LostIsLandShopID].Type;
            int num2 = 1 << (type - 1);
            Panel_VipShop.State |= num2;
            this.SetEnable();
        }
    }
}

/// <summary>
/// Fades a sprite in over 0.3 seconds, fires onHalfFinish at full opacity, then fades it out over
/// 0.3 seconds and deactivates the game object.
/// </summary>
public class SwitchBg : MonoBehaviour
{
    private NGUITweener m_Tween;
    private NGUITweener m_TweenEnd;
    [SerializeField]
    private NGUISprite m_sprite;
    private bool m_Inverse;
    /// <summary>
    /// Backing delegate for onHalfFinish. It is cleared after it fires, so listeners must subscribe
    /// again before each StartSwitch.
    /// </summary>
    private on_Finish mw;

    public event on_Finish onHalfFinish
    {
        // Synchronized accessors lock on the instance while they combine or remove handlers.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            this.mw = (on_Finish) Delegate.Combine(this.mw, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            this.mw = (on_Finish) Delegate.Remove(this.mw, value);
        }
    }

    /// <summary>
    /// Called when the fade-in ends. It invokes the listeners once, unhooks itself from the tween
    /// and starts the fade-out from alpha 1.
    /// </summary>
    private void FadeInDelegate(NGUITweener tween)
    {
        if (this.mw != null)
        {
            this.mw();
            this.mw = null;
        }
        // Unhooking stops a later tween on the same sprite from calling this handler a second
        // time.
        tween.onFinished -= new NGUITweener.OnFinished(this.FadeInDelegate);
        this.m_sprite.alpha = 1f;
        this.m_TweenEnd = TweenAlpha.Begin(this.m_sprite.gameObject, 0.3f, 0f);
        this.m_TweenEnd.onFinished += new NGUITweener.OnFinished(this.FadeOutDelegate);
    }

    private void FadeOutDelegate(NGUITweener tween)
    {
        // The end of the whole switch: the background object is hidden until StartSwitch runs
        // again.
        NGUITools.SetActive(base.gameObject, false);
    }

    private void Start()
    {
    }

    public void StartSwitch()
    {
        // The sprite starts fully transparent so that the first tween fades it in from alpha 0 to
        // 1.
        this.m_sprite.alpha = 0f;
        this.m_Tween = TweenAlpha.Begin(this.m_sprite.gameObject, 0.3f, 1f);
        this.m_Tween.onFinished += new NGUITweener.OnFinished(this.FadeInDelegate);
    }

    public delegate void on_Finish();
}

/// <summary>
/// Destroys its own game object when clicked.
/// </summary>
public class TapDestroy : MonoBehaviour
{
    private void OnClick()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }
}

/// <summary>
/// Summon purchase button. Set stores the shop entry and builds the buy request. A click checks
/// stock and bag space, shows a confirm popup whose arguments depend on the currency, and
/// onPopupEnd sends the request.
/// </summary>
public class TenSummon : MonoBehaviour
{
    /// <summary>
    /// Set to true here and not changed anywhere in this class, so BuyDelegate always runs its
    /// purchase checks.
    /// </summary>
    private bool m_CardSummon = true;
    [SerializeField]
    private XUIButton m_BuyTenButton = null;
    [SerializeField]
    private NGUILabel m_PriceText = null;
    /// <summary>
    /// Request payload sent with BuyCardBag. Set fills its item id, currency and a count of 1.
    /// </summary>
    private SBuyItemInfo m_Info = new SBuyItemInfo();
    public SShopItemInfo m_ShopItemInfo { get; private set; }

    private void BringInCardHome_Panel()
    {
        PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
        Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
        Panel_TopUI.Instance.SetTab(4);
    }

    private void BringInMall_Panel()
    {
        PanelManagerCtrl.BringIn("Mall_Panel", SwitchType.Move);
        PanelManagerCtrl.GetPanelComponent<Panel_Mall>("Mall_Panel").SetTab(4);
        Panel_TopUI.Instance.SetTab(7);
    }

    private void BuyDelegate(GameObject obj)
    {
        if (m_CardSummon)
        {
            // Sub shop type 6 is refused with a popup while BoxSummonItem.AllCardNum is 0.
            if ((m_ShopItemInfo.subShopType == 6) && (BoxSummonItem.AllCardNum == 0))
            {
                PanelManagerCtrl.ShowPopup(StringLoc.Loc("tCardZero"), null);
            }
            else
            {
                Debug.LogError("1111" + m_Info.itemID);
                // The two equipment summon ids check the equipment bag. Every other id checks the
                // card bag.
                if ((m_Info.itemID == GameEnum.EquipmentSummonID) || (m_Info.itemID == GameEnum.EquipmentTenSummonID))
                {
                    if (PlayerInfomation.Instance.EquipmentBagData.Count >= PlayerInfomation.Instance.BagRealEquipCapacity)
                    {
                        PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tEquipmentBagIsFullInQuest"), StringLoc.Loc("tBagFullInQuest_Equipmenet"), StringLoc.Loc("Cancel"), new PopUpEndEvent(this.GoToDisciples1));
                        return;
                    }
                }
                else if (PlayerInfomation.Instance.BagData.Count >= PlayerInfomation.Instance.BagCapacity)
                {
                    PanelManagerCtrl.ShowConfirm(StringLoc.Loc("tBagIsFullInQuest"), StringLoc.Loc("tBagFullInQuest_Increase"), StringLoc.Loc("tBagFullInQuest_Disciples"), new PopUpEndEvent(this.SureFullDeck));
                    return;
                }
                // Money types 3 and 4 pass 0 as the second popup argument, and type 2 passes 5.
                // Any other money type shows no popup, so nothing is bought.
                if (m_ShopItemInfo.moneyType == 3)
                {
                    PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 0, new PopUpEndEvent(this.onPopupEnd));
                }
                else if (m_ShopItemInfo.moneyType == 4)
                {
                    PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 0, new PopUpEndEvent(this.onPopupEnd));
                }
                else if (m_ShopItemInfo.moneyType == 2)
                {
                    PanelManagerCtrl.ShowWaitingConfirm(StringLoc.Loc("cBuyStoreCard"), 5, new PopUpEndEvent(this.onPopupEnd));
                }
            }
        }
    }

    private void GoToDisciples1(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            PanelManagerCtrl.BringIn("CardHome_Panel", SwitchType.Move);
            Panel_TopUI.Instance.SetBackPanel("StartNew_Panel");
            Panel_TopUI.Instance.SetTab(4);
        }
    }

    /// <summary>
    /// After confirmation, the buy request goes out and then the purchase is reported through
    /// MenuObject.On_UserEvent, with the type, item id, money type and price as strings.
    /// </summary>
    private void onPopupEnd(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.BuyCardBag(this.m_Info, 0));
            PanelManagerCtrl.ShowWait();
            Dictionary<string, string> content = new Dictionary<string, string>();
            content.Add("type", "mall");
            content.Add("id", this.m_Info.itemID.ToString());
            content.Add("moneytype", this.m_ShopItemInfo.moneyType.ToString());
            content.Add("price", this.m_ShopItemInfo.price.ToString());
            MenuObject.Instance.On_UserEvent(content);
        }
    }

    private void SureFullDeck(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            this.BringInMall_Panel();
        }
        else
        {
            this.BringInCardHome_Panel();
        }
    }

    private void SureNoEnough(PopupEndResult res)
    {
        if (res == PopupEndResult.OK)
        {
            this.BringInCardHome_Panel();
        }
    }

    /// <summary>
    /// Must be called before a click can work, because BuyDelegate and onPopupEnd read
    /// m_ShopItemInfo and m_Info. The button is reactivated on every call.
    /// </summary>
    public void Set(SShopItemInfo info)
    {
        this.m_ShopItemInfo = info;
        this.m_BuyTenButton.gameObject.SetActive(true);
        this.m_Info.itemID = info.ID;
        this.m_Info.currencyType = (sbyte) info.moneyType;
        this.m_Info.count = 1;
        if (this.m_PriceText != null)
        {
            // A price of 0 shows the localized free text instead of a number and a currency.
            if (info.price == 0)
            {
                this.m_PriceText.text = StringLoc.Loc("tFree");
            }
            else
            {
                this.m_PriceText.text = info.price + GameEnum.GetMoneyType(info.moneyType);
            }
        }
    }

    private void Start()
    {
        this.m_BuyTenButton.AddClickDelegate(new NGUIEventListener.VoidDelegate(this.BuyDelegate));
    }

    /// <summary>
    /// Rebuilds the price label from the stored shop entry, using the same free-or-price rule as
    /// Set.
    /// </summary>
    public void UpdateMoney()
    {
        if (this.m_PriceText != null)
        {
            if (this.m_ShopItemInfo.price == 0)
            {
                this.m_PriceText.text = StringLoc.Loc("tFree");
            }
            else
            {
                this.m_PriceText.text = this.m_ShopItemInfo.price + GameEnum.GetMoneyType(this.m_ShopItemInfo.moneyType);
            }
        }
    }
}

/// <summary>
/// Shows the tooltip object while the pointer is held down and hides it when released.
/// </summary>
public class ToolTipObject : MonoBehaviour
{
    [SerializeField]
    private GameObject m_ToolTipObject = null;

    private void OnPress(bool press)
    {
        this.OnTooltip(press);
    }

    private void OnTooltip(bool show)
    {
        this.m_ToolTipObject.SetActive(show);
    }
}

/// <summary>
/// Shows the next tournament reward threshold above the player's PVP points and one reward for it.
/// It refreshes whenever MenuObject reports a rank update.
/// </summary>
public class TournametRewardCompontent : MonoBehaviour {
    [SerializeField]
    private NGUILabel m_Require = null;
    [SerializeField]
    private BagItem m_bagItem = null;

    /// <summary>
    /// Removes the handler added in Start, so the MenuObject singleton does not keep calling into a
    /// destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        MenuObject.Instance.onPlayerRankUpdate -= new MenuObject.voidDelegate(this.UpdateEPInfo);
    }

    private void Start()
    {
        this.UpdateEPInfo();
        MenuObject.Instance.onPlayerRankUpdate += new MenuObject.voidDelegate(this.UpdateEPInfo);
    }

    /// <summary>
    /// TournamentRewardData is read with keys 1 to Count, so every key in that range must exist.
    /// </summary>
    public void UpdateEPInfo()
    {
        int num = 0;
        for (int i = 0; i < DataManager.Instance.TournamentRewardData.Count; i++)
        {
            TournamentRewardData data = DataManager.Instance.TournamentRewardData[i + 1];
            // Picks the first tier whose score is above the player's points. With tier scores 100,
            // 200, 300 and 150 points, num becomes 1 and key 2 is shown. If no tier's score is
            // above the points, num stays 0 and key 1 is shown.
            if (data.TournamentScore > PlayerInfomation.Instance.PVPPoint)
            {
                num = i;
                break;
            }
        }
        TournamentRewardData data2 = DataManager.Instance.TournamentRewardData[num + 1];
        this.m_Require.text = string.Format(StringLoc.Loc("UI_Arena_NextPoint"), data2.TournamentScore);
        // Only one reward is shown. The order tried is crystal, coin, gold, then item slots 1 to
        // 3, and the first non-zero amount wins. If all are zero, the bag item is left unchanged.
        if (data2.crystal != 0)
        {
            this.m_bagItem.Set(0x186a2, data2.crystal);
        }
        else if (data2.coin != 0)
        {
            this.m_bagItem.Set(0x1869f, data2.coin);
        }
        else if (data2.gold != 0)
        {
            this.m_bagItem.Set(0x186a0, data2.gold);
        }
        else if (data2.itemidcount1 != 0)
        {
            this.m_bagItem.Set(data2.itemid1, data2.itemidcount1);
        }
        else if (data2.itemidcount2 != 0)
        {
            this.m_bagItem.Set(data2.itemid2, data2.itemidcount2);
        }
        else if (data2.itemidcount3 != 0)
        {
            this.m_bagItem.Set(data2.itemid3, data2.itemidcount3);
        }
    }
}

/// <summary>
/// Fills one page of the VIP benefits table for a VIP level. Each benefit gets a name label and a
/// value label. Benefits the level lacks are shown in gray using NGUI color tags.
/// </summary>
public class VIPTextItem : MonoBehaviour
{
    /// <summary>
    /// VIP level whose data is shown. It is used as the key into both VIPnewVIPData and
    /// VIPLevelData.
    /// </summary>
    public int Page;
    [SerializeField]
    private NGUILabel m_Title = null;
    [SerializeField]
    private NGUILabel m_FastEnd1 = null;
    [SerializeField]
    private NGUILabel m_FastEnd2 = null;
    [SerializeField]
    private NGUILabel m_FastEnd3 = null;
    [SerializeField]
    private NGUILabel m_BossQuest1 = null;
    [SerializeField]
    private NGUILabel m_BossQuest2 = null;
    [SerializeField]
    private NGUILabel m_BossQuest3 = null;
    [SerializeField]
    private NGUILabel m_LostIsLand1 = null;
    [SerializeField]
    private NGUILabel m_LostIsLand2 = null;
    [SerializeField]
    private NGUILabel m_LostIsLand3 = null;
    [SerializeField]
    private NGUILabel m_Skill1 = null;
    [SerializeField]
    private NGUILabel m_Skill2 = null;
    [SerializeField]
    private NGUILabel m_Skill3 = null;
    [SerializeField]
    private NGUILabel m_Silverdrop1 = null;
    [SerializeField]
    private NGUILabel m_Silverdrop2 = null;
    [SerializeField]
    private NGUILabel m_FriendPoint1 = null;
    [SerializeField]
    private NGUILabel m_FriendPoint2 = null;
    [SerializeField]
    private NGUILabel m_crystal1 = null;
    [SerializeField]
    private NGUILabel m_crystal2 = null;
    [SerializeField]
    private NGUILabel m_HonourCoin1 = null;
    [SerializeField]
    private NGUILabel m_HonourCoin2 = null;
    [SerializeField]
    private NGUILabel m_VipShop1 = null;
    [SerializeField]
    private NGUILabel m_VipShop2 = null;
    [SerializeField]
    private NGUILabel m_PVPAttack1 = null;
    [SerializeField]
    private NGUILabel m_PVPAttack2 = null;
    [SerializeField]
    private NGUILabel m_PVPAttack3 = null;

    /// <summary>
    /// Positive values show plain text, for example 3 becomes "3×". Zero or negative values wrap
    /// both labels in the [424242] color tag, closed by [-].
    /// </summary>
    private void SetText(NGUILabel tLabel1, NGUILabel tLabel2, int Num, string tText)
    {
        string str = "[424242]";
        string str2 = "[-]";
        string format = "{0}{1}{2}";
        string str4 = "{0}{1}{2}{3}";
        if (Num > 0)
        {
            tLabel1.text = tText;
            tLabel2.text = Num.ToString() + '×';
        }
        else
        {
            tLabel1.text = string.Format(format, str, tText, str2);
            tLabel2.text = string.Format(str4, new object[] { str, Num.ToString(), '×', str2 });
        }
    }

    /// <summary>
    /// Float version of the same rule, used for BattleScroll.
    /// </summary>
    private void SetText(NGUILabel tLabel1, NGUILabel tLabel2, float Num, string tText)
    {
        string str = "[424242]";
        string str2 = "[-]";
        string format = "{0}{1}{2}";
        string str4 = "{0}{1}{2}{3}";
        if (Num > 0f)
        {
            tLabel1.text = tText;
            tLabel2.text = Num.ToString() + '×';
        }
        else
        {
            tLabel1.text = string.Format(format, str, tText, str2);
            tLabel2.text = string.Format(str4, new object[] { str, Num.ToString(), '×', str2 });
        }
    }

    /// <summary>
    /// Shows the value plus one, so 0.5 is displayed as "1.5×". A value of 0 is grayed out but
    /// still reads "1×".
    /// </summary>
    private void SetText1(NGUILabel tLabel1, NGUILabel tLabel2, float Num, string tText)
    {
        string str = "[424242]";
        string str2 = "[-]";
        string format = "{0}{1}{2}";
        string str4 = "{0}{1}{2}{3}";
        if (Num > 0f)
        {
            tLabel1.text = tText;
            tLabel2.text = (Num + 1f).ToString() + '×';
        }
        else
        {
            tLabel1.text = string.Format(format, str, tText, str2);
            tLabel2.text = string.Format(str4, new object[] { str, (Num + 1f).ToString(), '×', str2 });
        }
    }

    private void Start()
    {
    }

    public void Set(int tPage)
    {
        this.Page = tPage;
        this.UpdateText();
    }

    /// <summary>
    /// Both data tables must contain the page key, or the lookups throw.
    /// </summary>
    private void UpdateText()
    {
        int page = this.Page;
        VIPnewVIPData data = DataManager.Instance.VIPnewVIPData[page];
        string str = string.Format(StringLoc.Loc("UI_VIPInfoTitle"), DataManager.Instance.VIPLevelData[page].Title);
        this.m_Title.text = str;
        string str2 = "[424242]";
        string str3 = "[-]";
        string format = "{0}{1}{2}";
        // The third label of each row is tinted white when the benefit is present and dark gray
        // when it is not, matching the grayed text that SetText produces.
        if (data.FastEnd > 0)
        {
            this.m_FastEnd3.color = new Color(1f, 1f, 1f);
        }
        else
        {
            this.m_FastEnd3.color = new Color(0.2509804f, 0.2509804f, 0.2509804f);
        }
        this.SetText(this.m_FastEnd1, this.m_FastEnd2, data.FastEnd, StringLoc.Loc("UI_VIPInfoFastEnd"));
        if (data.BossQuest > 0)
        {
            this.m_BossQuest3.color = new Color(1f, 1f, 1f);
        }
        else
        {
            this.m_BossQuest3.color = new Color(0.2509804f, 0.2509804f, 0.2509804f);
        }
        this.SetText(this.m_BossQuest1, this.m_BossQuest2, data.BossQuest, StringLoc.Loc("UI_VIPInfoBossQuest"));
        if (data.LostIsLand > 0)
        {
            this.m_LostIsLand3.color = new Color(1f, 1f, 1f);
        }
        else
        {
            this.m_LostIsLand3.color = new Color(0.2509804f, 0.2509804f, 0.2509804f);
        }
        this.SetText(this.m_LostIsLand1, this.m_LostIsLand2, data.LostIsLand, StringLoc.Loc("UI_VIPInfoLostIsLand"));
        if (data.BattleScroll > 0f)
        {
            this.m_PVPAttack3.color = new Color(1f, 1f, 1f);
        }
        else
        {
            this.m_PVPAttack3.color = new Color(0.2509804f, 0.2509804f, 0.2509804f);
        }
        this.SetText(this.m_PVPAttack1, this.m_PVPAttack2, data.BattleScroll, StringLoc.Loc("UI_VIPInfoBattleScroll"));
        if (data.Skill > 0)
        {
            this.m_Skill3.color = new Color(1f, 1f, 1f);
        }
        else
        {
            this.m_Skill3.color = new Color(0.2509804f, 0.2509804f, 0.2509804f);
        }
        this.SetText(this.m_Skill1, this.m_Skill2, data.Skill, StringLoc.Loc("UI_VIPInfoSkill"));
        // These four rows use SetText1 and have no third label to tint.
        this.SetText1(this.m_Silverdrop1, this.m_Silverdrop2, data.Silverdrop, StringLoc.Loc("UI_VIPInfoSilverdrop"));
        this.SetText1(this.m_FriendPoint1, this.m_FriendPoint2, data.FriendPoint, StringLoc.Loc("UI_VIPInfoFriendPoint"));
        this.SetText1(this.m_crystal1, this.m_crystal2, data.crystal, StringLoc.Loc("UI_VIPInfocrystal"));
        this.SetText1(this.m_HonourCoin1, this.m_HonourCoin2, data.HonourCoin, StringLoc.Loc("UI_VIPInfoHonourCoin"));
        // The VIP shop row shows open or closed text instead of a number, grayed out when closed.
        if (data.VipShop > 0)
        {
            this.m_VipShop1.text = StringLoc.Loc("UI_VIPInfoVipShop");
            this.m_VipShop2.text = StringLoc.Loc("UI_VIPOpen");
        }
        else
        {
            this.m_VipShop1.text = string.Format(format, str2, StringLoc.Loc("UI_VIPInfoVipShop"), str3);
            this.m_VipShop2.text = string.Format(format, str2, StringLoc.Loc("UI_VIPClose"), str3);
        }
    }
}

/// <summary>
/// Shows or hides the VIP shop entry button depending on whether the player's VIP level unlocks the
/// VIP shop. It re-checks whenever MenuObject reports a VIP info update.
/// </summary>
public class VIPshowBtn : MonoBehaviour
{
    [SerializeField]
    private Transform m_Obj = null;
    [SerializeField]
    private NGUITexture m_Texture = null;
    [SerializeField]
    private XUIButton m_Button = null;

    private void OnDestroy()
    {
        MenuObject.Instance.onUpdateVIPinfo -= new MenuObject.voidDelegate(this.onUpdateVIPinfo);
    }

    /// <summary>
    /// A VIP level with no entry in VIPnewVIPData hides the button.
    /// </summary>
    private void onUpdateVIPinfo()
    {
        if (DataManager.Instance.VIPnewVIPData.ContainsKey(PlayerInfomation.Instance.VIPLevel))
        {
            this.Show(DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].VipShop > 0);
        }
        else
        {
            this.Show(false);
        }
    }

    /// <summary>
    /// Hides the button by moving it to x -3000 rather than deactivating it, so the object stays
    /// active and keeps its event subscription.
    /// </summary>
    private void Show(bool isShow)
    {
        if (!isShow)
        {
            this.m_Obj.localPosition = new Vector3(-3000f, 0f, 0f);
        }
        else
        {
            this.m_Obj.localPosition = new Vector3(250f, -669f, 0f);
        }
    }

    /// <summary>
    /// Calls the check once before subscribing, so the button starts in the right state. OnDestroy
    /// removes the subscription.
    /// </summary>
    private void Start()
    {
        ResourceManager.LoadTexture(this.m_Texture, "Vip_Store");
        this.m_Button.AddClickDelegate(new NGUIEventListener.VoidDelegate(this.VipDelegate));
        this.onUpdateVIPinfo();
        MenuObject.Instance.onUpdateVIPinfo += new MenuObject.voidDelegate(this.onUpdateVIPinfo);
    }

    private void VipDelegate(GameObject tObj)
    {
        PanelManagerCtrl.BringIn("VIPShop_Panel", SwitchType.Move);
    }
}

/// <summary>
/// Opens the VIP package dialog on click. The button is enabled only once TutorialState is greater
/// than 0x1d, and this is re-evaluated on each tutorial state update.
/// </summary>
public class VipButton : MonoBehaviour
{
    private void OnClick()
    {
        PanelManagerCtrl.ShowDialog("VipPackage_Dlg");
    }

    private void onUpdateTutorialState()
    {
        if (PlayerInfomation.Instance.TutorialState > 0x1d)
        {
            base.GetComponent<XUIButton>().isEnabled = true;
        }
        else
        {
            base.GetComponent<XUIButton>().isEnabled = false;
        }
    }

    private void OnDestroy()
    {
        MenuObject.Instance.onUpdateTutorialState -= new MenuObject.voidDelegate(this.onUpdateTutorialState);
    }

    private void Start()
    {
        this.onUpdateTutorialState();
        MenuObject.Instance.onUpdateTutorialState += new MenuObject.voidDelegate(this.onUpdateTutorialState);
    }
}

/// <summary>
/// One row of the VIP package list, filled from VipPackageData by position.
/// </summary>
public class VipPackageItem : MonoBehaviour
{
    [SerializeField]
    private NGUILabel m_NameText = null;
    [SerializeField]
    private NGUILabel m_PriceText = null;
    public int VipType;

    /// <summary>
    /// An index at or beyond VipPackageData.Count deactivates the row, so a list of fixed rows
    /// hides the unused ones.
    /// </summary>
    public void Set(int i)
    {
        if (i < DataManager.Instance.VipPackageData.Count)
        {
            ShopItemData data = DataManager.Instance.VipPackageData[i];
            this.m_NameText.text = string.Format(StringLoc.Loc("fVipPackageName"), data.Id);
            this.m_PriceText.text = data.Price + "[gold]";
            // Stores the package id so other code can read which package this row stands for.
            this.VipType = data.Id;
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }
}
