/*
 * Wraps a ClanCardSelectPanel as a dialog for choosing cards. One of the Init overloads sets the
 * texts, sort order, selection limit and callback, and sorted, filtered cards reach the inner
 * panel through UpdateCard or the order button's onOrderChange. Each selection change toggles the
 * process button and totals the donation contribution and liveness of the selected cards. The
 * process button passes the selected cards to onSelectFinish, while Back and the onClanQuit event
 * pass null instead. After onClanDonateLevelUp the list is reloaded from the bag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_ClanCardSelect : MonoBehaviour
{
   
    /// <summary>
    /// Receives the chosen cards, or null when the dialog is backed out of.
    /// </summary>
    public delegate void OnSelectFinish(List<CardInfo> itemList);
    public OnSelectFinish onSelectFinish;

    [SerializeField] private GameObject[] m_TopAndBottom;
    [SerializeField] private ClanCardSelectPanel m_CardSelect;
    [SerializeField] private XUIButton m_ProcessBtn;
    [SerializeField] private XUIButton m_BackBtn;
    [SerializeField] private OrderButton m_OrderBtn;
    [SerializeField] private NGUILabel m_BtnText;
    [SerializeField] private NGUILabel m_TitleText;
    [SerializeField] private NGUILabel m_TotalMoney;
    [SerializeField] private NGUILabel m_TotalGuildLivess;
    [SerializeField] private NGUILabel m_MyDonate;
    [SerializeField] private GameObject m_MoneyInfo;

    /// <summary>
    /// Set only by the overload that takes isShowExpCard; when true, Init strips non-battle cards
    /// from the list.
    /// </summary>
    private bool m_IsShowExpCard = false;
    private List<CardInfo> m_CardList;

    void Awake()
    {
        m_CardSelect.onSelectChange += OnSelectChange;
        m_OrderBtn.onOrderChange += OnOrderChange;
    }

    void Start()
    {
        m_ProcessBtn.AddClickDelegate(BtnClickDelegate);
        m_BackBtn.AddClickDelegate(BackDelegate);

        MenuObject.Instance.onBagUpdate += On_NotifyItemUpdate;
        MenuObject.Instance.onClanDonateLevelUp += OnSellSuccess;
        MenuObject.Instance.onClanQuit += On_BackButton;

    }

    void OnDestroy()
    {
        onSelectFinish = null;
        InputManager.Instance.UnRegister(On_BackButton);

        MenuObject.Instance.onBagUpdate -= On_NotifyItemUpdate;
        MenuObject.Instance.onClanDonateLevelUp -= OnSellSuccess;
        MenuObject.Instance.onClanQuit -= On_BackButton;
    }

    void UpdateMyDonate()
    {
        m_MyDonate.text = string.Format("{0}", PlayerInfomation.Instance.Clan.MyDedicate);
    }

    /// <summary>
    /// Refreshes each held card's Attribute from the player's current data after a bag update.
    /// BagID 1 reads DeckData and BagID 2 reads BagData, both keyed by bagSlot. A missing slot or
    /// any other BagID leaves the card as it is.
    /// </summary>
    void On_NotifyItemUpdate()
    {
        List<CardInfo> m_TempCards = new List<CardInfo>();
        foreach (var a in m_CardList)
        {
            m_TempCards.Add(a);
        }

        for (int i = 0; i < m_CardList.Count; i++)
        {
            CardInfo info = m_CardList[i];

            switch (info.BagID)
            {
                case 1:
                    if (PlayerInfomation.Instance.DeckData.ContainsKey(info.bagSlot))
                        info.Attribute = PlayerInfomation.Instance.DeckData[info.bagSlot].Attribute; 
                    break;

                case 2:
                    if (PlayerInfomation.Instance.BagData.ContainsKey(info.bagSlot))
                        info.Attribute = PlayerInfomation.Instance.BagData[info.bagSlot].Attribute; 
                    break;

                default: break;
            }
        }

    }

    public void UpBox()
    {
        NGUITools.SetActive(m_ProcessBtn.gameObject, false);
        m_CardSelect.UpBox();
    }

    /// <summary>
    /// Sets the item prefab and the exp-card flag, then chains down to the isShowMoney overload
    /// with isShowMoney false.
    /// </summary>
    public void Init(List<CardInfo> cardlist, GameObject itemPrefab, int maxSelect, string buttonText, string title, CardCompare defaultOrder, OnSelectFinish finishDel, bool isShowExpCard)
    {
        m_CardSelect.SetPrefab(itemPrefab);
        m_IsShowExpCard = isShowExpCard;

        Init(cardlist,maxSelect,buttonText,title,defaultOrder,finishDel);
    }

    /// <summary>
    /// Sets only the prefab; m_IsShowExpCard keeps whatever an earlier call set.
    /// </summary>
    public void Init(List<CardInfo> cardlist, GameObject itemPrefab, int maxSelect, string buttonText, string title, CardCompare defaultOrder, OnSelectFinish finishDel)
    {
        m_CardSelect.SetPrefab(itemPrefab);

        Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel);
    }

    public void Init(List<CardInfo> cardlist, int maxSelect, string buttonText, string title, CardCompare defaultOrder, OnSelectFinish finishDel)
    {
        Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel,false);
    }

    /// <summary>
    /// Keeps the caller's list by reference, so RemoveExpCard, UpdateCard and OnOrderChange change
    /// that same list. The inner panel's cards are not set here.
    /// </summary>
    public void Init(List<CardInfo> cardlist, int maxSelect, string buttonText, string title, CardCompare defaultOrder, OnSelectFinish finishDel, bool isShowMoney)
    {
        m_CardList = cardlist;
        if (m_IsShowExpCard)
        {
            RemoveExpCard();
        }

        m_BtnText.text = buttonText;
        m_TitleText.text = title;

        m_OrderBtn.SetOrder(defaultOrder);
        m_CardSelect.MaxSelect = maxSelect;
        onSelectFinish = finishDel;

        // The money fields start at zero, and CalculationMoney fills them on the first selection
        // change.
        if (isShowMoney  &&  m_MoneyInfo != null)
        {
            m_MoneyInfo.SetActive(true);           
            m_TotalMoney.text = "0";
            m_TotalGuildLivess.text = "0";
        }
        UpdateMyDonate();
    }

    void RemoveExpCard()
    {
        // Walks backward so that removing a card does not shift the indices still to be visited.
        for (int i = m_CardList.Count - 1; i >= 0; i--)
        {
            var card = m_CardList[i];
            if (!GameEnum.IsBattleCard(card))
            {
                m_CardList.Remove(card);
            }
        }
    }

    public void UpdateCard(List<CardInfo> cardlist)
    {
        m_CardList = cardlist;
        // The full list is sorted, but the inner panel gets a new list that holds only the cards
        // passing the current filter.
        m_CardList.Sort(m_OrderBtn.CurrentOrder);
        m_CardSelect.Init(m_CardList.FindAll((x) => { return m_OrderBtn.CurrentFilter.Predicate(x); }));
    }

    public void UpdateMaxSelect(int max)
    {
        m_CardSelect.MaxSelect = max;
    }

    void OnOrderChange(CardCompare order, CardFilter cf)
    {
        m_CardList.Sort(order);
        m_CardSelect.Init(m_CardList.FindAll((x) => { return cf.Predicate(x); }));
    }

    void OnSelectChange(List<CardInfo> cardlist)
    {
        if (cardlist.Count == 0)
            m_ProcessBtn.isEnabled = false;
        else
           m_ProcessBtn.isEnabled = true;

        CalculationMoney(cardlist);
    }

    /// <summary>
    /// Sums each selected card's Contribution and Liveness from GuildDonateData, keyed by card ID.
    /// For example, two cards with contributions 10 and 15 show 25, and an empty selection shows 0
    /// for both.
    /// </summary>
    void CalculationMoney(List<CardInfo> cardlist)
    {
        float totalmoney = 0;
        int totalGuildLiveness = 0;
        foreach (var item in cardlist)
        {
            totalmoney += DataManager.Instance.GuildDonateData[item.ID].Contribution;
            totalGuildLiveness += DataManager.Instance.GuildDonateData[item.ID].Liveness;
        }
        m_TotalMoney.text = totalmoney.ToString();
        m_TotalGuildLivess.text = totalGuildLiveness.ToString();
    }

    void BtnClickDelegate(GameObject obj)
    {
        List<CardInfo> cardlist = new List<CardInfo>();

        foreach (var item in m_CardSelect.SelectItems)
        {
            cardlist.Add(item.Card.Info);
        }

        onSelectFinish(cardlist);
    }

    /// <summary>
    /// Null tells the owner that the dialog was cancelled; the callback is then cleared.
    /// </summary>
    void BackDelegate(GameObject obj)
    {
        onSelectFinish(null);
        onSelectFinish = null;
    }

    void On_BackButton()
    {
        BackDelegate(null);
    }

    void OnSellSuccess()
    {
        // A fresh copy of the bag's cards replaces the list, and the limit becomes the bag size so
        // every card can be selected.
        UpdateCard(new List<CardInfo>(PlayerInfomation.Instance.BagData.Values));
        UpdateMaxSelect(PlayerInfomation.Instance.BagData.Count);
        UpdateMyDonate();
    }
}
