/*
 * Shows a list of equipment for the player to pick from, sorted and filtered through an order menu
 * button, and hands the chosen items to a callback the caller supplies. Init stores the list and
 * the callback and sets the labels and the selection limit. UpdateCard and OnOrderChange sort the
 * stored list in place and give the selection panel a filtered subset. Each selection change
 * enables the process button only for a non-empty selection and totals contribution and liveness
 * from the guild donate table. The process button reports the selected items; back, the input back
 * action or quitting the clan report null instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class Panel_ClanEquipmentSelect : MonoBehaviour
{
    public delegate void OnSelectFinish(List<EquipmentInfo> itemList);
    public OnSelectFinish onSelectFinish;

    [SerializeField]
    private GameObject[] m_TopAndBottom;
    [SerializeField]
    private ClanEquipmentSelectPanel m_EquipmentSelect;
    [SerializeField]
    private XUIButton m_ProcessBtn;
    [SerializeField]
    private XUIButton m_BackBtn;
    [SerializeField]
    private OrderEquipMenuButton m_OrderBtn;
    [SerializeField]
    private NGUILabel m_BtnText;
    [SerializeField]
    private NGUILabel m_TitleText;
    [SerializeField]
    private NGUILabel m_TotalMoney;
    [SerializeField]
    private NGUILabel m_TotalGuildLivess;
    [SerializeField]
    private GameObject m_MoneyInfo;
    [SerializeField]
    private NGUILabel m_MyDonate;
    private bool m_IsShowExpCard;
    private List<EquipmentInfo> m_EquipmentList;

    void Awake()
    {
        // Hooked in Awake, which runs before Start, so child panel events reach this panel as soon
        // as it exists.
        m_EquipmentSelect.onSelectChange += new ClanEquipmentSelectPanel.OnSelectChange(OnSelectChange);
        m_OrderBtn.onOrderChange += new OrderEquipMenuButton.OnOrderChange(OnOrderChange);
    }
    void Start()
    {
        m_ProcessBtn.AddClickDelegate(BtnClickDelegate);
        m_BackBtn.AddClickDelegate(BackDelegate);
        // Every subscription here is undone in OnDestroy. Removing a freshly created delegate
        // still works because C# delegate removal matches by target and method.
        InputManager.Instance.Register(On_BackButton);
        MenuObject.Instance.onBagUpdate += On_NotifyItemUpdate;
        MenuObject.Instance.onClanDonateLevelUp += new MenuObject.voidDelegate(OnSellSuccess);
        MenuObject.Instance.onClanQuit += On_BackButton;
    }
    void OnDestroy()
    {
        // Dropping the callback stops a destroyed panel from keeping the caller's handler alive.
        onSelectFinish = null;
        InputManager.Instance.UnRegister(On_BackButton);
        MenuObject.Instance.onBagUpdate -= On_NotifyItemUpdate;
        MenuObject.Instance.onClanDonateLevelUp -= new MenuObject.voidDelegate(OnSellSuccess);
        MenuObject.Instance.onClanQuit -= On_BackButton;
    }

    void UpdateMyDonate()
    {
        m_MyDonate.text = string.Format("{0}",PlayerInfomation.Instance.Clan.MyDedicate);
    }
    void On_NotifyItemUpdate()
    {
        List<EquipmentInfo> temp = new List<EquipmentInfo>();
        foreach (var card in m_EquipmentList)
        {
            temp.Add(card);
        }
        for (int i = 0; i < m_EquipmentList.Count; i++)
        {
            EquipmentInfo card = m_EquipmentList[i];
            switch (card.BagID)
            {
                case (int)EBagType.EBT_BANK:
                    continue;
                case (int)EBagType.EBT_CARD:
                    continue;
                case (int)EBagType.EBT_EQUIP:
                    continue;
                default:
                    break;
            }
        }
    }
    public void UpBox()
    {
        NGUITools.SetActive(m_ProcessBtn.gameObject, false);
        m_EquipmentSelect.UpBox();
    }
    /// <summary>
    /// The Init overloads chain into the last one. Only this overload sets m_IsShowExpCard, so the
    /// others keep whatever value it already had.
    /// </summary>
    public void Init(List<EquipmentInfo> cardlist, GameObject itemPrefab, int maxSelect, string buttonText, string title, EquipCompare defaultOrder, OnSelectFinish finishDel, bool isShowExpCard)
    {
        m_EquipmentSelect.SetPrefab(itemPrefab);
        m_IsShowExpCard = isShowExpCard;
        Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel);
    }
    public void Init(List<EquipmentInfo> cardlist, GameObject itemPrefab, int maxSelect, string buttonText, string title, EquipCompare defaultOrder, OnSelectFinish finishDel)
    {
        m_EquipmentSelect.SetPrefab(itemPrefab);
        Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel);
    }
    /// <summary>
    /// isShowMoney defaults to false, which leaves the money box in its current state.
    /// </summary>
    public void Init(List<EquipmentInfo> cardlist, int maxSelect, string buttonText, string title, EquipCompare defaultOrder, OnSelectFinish finishDel)
    {
        Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel, false);
    }
    public void Init(List<EquipmentInfo> cardlist, int maxSelect, string buttonText, string title, EquipCompare defaultOrder, OnSelectFinish finishDel, bool isShowMoney)
    {
        // The list is kept by reference, so later sorts also reorder the caller's list.
        m_EquipmentList = cardlist;
        if (m_IsShowExpCard)
        {
            RemoveExpCard();
        }
        m_BtnText.text = buttonText;
        m_TitleText.text = title;
        m_OrderBtn.SetOrder(defaultOrder);
        m_EquipmentSelect.MaxSelect = maxSelect;
        onSelectFinish = finishDel;
        // Money totals are reset to "0" only when they are requested and the money object is
        // assigned.
        if (isShowMoney && m_MoneyInfo != null)
        {
            m_MoneyInfo.SetActive(true);
            m_TotalMoney.text = "0";
            m_TotalGuildLivess.text = "0";
        }
        UpdateMyDonate();
    }
    void RemoveExpCard()
    {
        for (int i = m_EquipmentList.Count - 1; i >= 0; i--)
        {
            EquipmentInfo card = m_EquipmentList[i];

        }
    }
    public void UpdateCard(List<EquipmentInfo> equipment)
    {
        m_EquipmentList = equipment;
        // FindAll returns a new list. The selection panel therefore gets a filtered copy, while
        // m_EquipmentList keeps every item in sorted order.
        m_EquipmentList.Sort(m_OrderBtn.CurrentOrder);
        m_EquipmentSelect.Init(m_EquipmentList.FindAll(x => m_OrderBtn.CurrentFilter.Predicate(x)));
    }
    public void UpdateMaxSelect(int max)
    {
        m_EquipmentSelect.MaxSelect = max;
    }
    void OnOrderChange(EquipCompare order, EquipmenuFilter cf)
    {
        // Sorts with the order passed in by the event rather than reading it from the button.
        m_EquipmentList.Sort(order);
		m_EquipmentSelect.Init(m_EquipmentList.FindAll(x => cf.Predicate(x)));
    }
    void OnSelectChange(List<EquipmentInfo> cardlist)
    {
        // An empty selection disables the process button, so a confirm normally carries at least
        // one item.
        if (cardlist.Count == 0)
        {
            m_ProcessBtn.isEnabled = false;
        }
        else
        {
            m_ProcessBtn.isEnabled = true;
        }
        CalculationMoney(cardlist);
    }
    void CalculationMoney(List<EquipmentInfo> cardlist)
    {
        // For example, two selected items with Contribution 5 and 3 and Liveness 2 and 1 show "8"
        // and "3".
        float TotalPrice = 0;
        int TotalEXP = 0;
        foreach (var card in cardlist)
        {
            TotalPrice += DataManager.Instance.GuildDonateData[card.ID].Contribution;
            TotalEXP += DataManager.Instance.GuildDonateData[card.ID].Liveness;
        }
        m_TotalMoney.text = TotalPrice.ToString();
        m_TotalGuildLivess.text = TotalEXP.ToString();
    }
    void BtnClickDelegate(GameObject obj)
    {
        // The result follows the selection panel's SelectItems order and takes each item's
        // Equip.Info.
        List<EquipmentInfo> result = new List<EquipmentInfo>();
        foreach (var card in m_EquipmentSelect.SelectItems)
        {
            result.Add(card.Equip.Info);
        }
       
        onSelectFinish(result);
    }
    void BackDelegate(GameObject obj)
    {
        // Passing null tells the caller the selection was cancelled, as opposed to an empty list.
        onSelectFinish(null);
        onSelectFinish = null;
    }
    void On_BackButton()
    {
        BackDelegate(null);
    }
    void OnSellSuccess()
    {
        // Rebuilds from a copy of the bag's values, and sets the limit to the bag's size so every
        // item can be selected.
        UpdateCard(new List<EquipmentInfo>(PlayerInfomation.Instance.EquipmentBagData.Values));
        UpdateMaxSelect(PlayerInfomation.Instance.EquipmentBagData.Count);
        UpdateMyDonate();
    }
}
