/*
 * Wraps an EquipmentSelectPanel in a selection dialog. Init stores the candidate list, sets the
 * labels, sort order and selection limit, and registers the callback that receives the result.
 * Sorting and filtering are held by the order button. Whenever it reports a change, or UpdateCard
 * supplies a new list, the list is sorted in place and only entries passing the current filter are
 * handed to the inner panel. Each selection change from the inner panel toggles the confirm button
 * and re-totals the sell price. Confirming passes the chosen items' infos to onSelectFinish;
 * backing out, by button or back key, passes null and then drops the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_EquipmentSelect : MonoBehaviour
{
    /// <summary>
    /// Receives the chosen equipment on confirm, or null when the user backs out.
    /// </summary>
    public delegate void OnSelectFinish(List<EquipmentInfo> itemList);
    public OnSelectFinish onSelectFinish;

    [SerializeField]
    GameObject[] m_TopAndBottom;
    [SerializeField]
    EquipmentSelectPanel m_EquipmentSelect;
    [SerializeField]
    XUIButton m_ProcessBtn;
    [SerializeField]
    XUIButton m_BackBtn;
    [SerializeField]
    OrderEquipMenuButton m_OrderBtn;
    [SerializeField]
    NGUILabel m_BtnText;
    [SerializeField]
    NGUILabel m_TitleText;

    [SerializeField]
    NGUILabel m_TotalMoney;
    [SerializeField]
    GameObject m_MoneyInfo;

    bool m_IsShowExpCard = false;

    List<EquipmentInfo> m_EquipmentList;
    

    void Awake()
    {
        // These are subscribed in Awake, which runs on instantiation, so Init and later changes
        // made before Start still get selection and order callbacks.
        m_EquipmentSelect.onSelectChange += OnSelectChange;
        m_OrderBtn.onOrderChange += OnOrderChange;
    }

    void Start()
    {
        m_ProcessBtn.AddClickDelegate(BtnClickDelegate);
        m_BackBtn.AddClickDelegate(BackDelegate);
        // The back-key handler is unregistered in OnDestroy, and the two calls must stay paired so
        // the handler does not outlive the panel.
        InputManager.Instance.Register(On_BackButton);

        MenuObject.Instance.onBagUpdate += On_NotifyItemUpdate;
    }


    void OnDestroy()
    {
        this.onSelectFinish = null;
        InputManager.Instance.UnRegister(On_BackButton);
        MenuObject.Instance.onBagUpdate -= On_NotifyItemUpdate;
    }

   

    void On_NotifyItemUpdate()
    {
        List<EquipmentInfo> prelist = new List<EquipmentInfo>();
        foreach (var it in m_EquipmentList)
        {
            prelist.Add(it);
        }

        for (int i = 0; i < m_EquipmentList.Count; ++i)
        {
            EquipmentInfo tmpInfo = m_EquipmentList[i];
            switch (tmpInfo.BagID)
            {
                case (int)EBagType.EBT_EQUIP:
                    continue;
                case (int)EBagType.EBT_EQUIPMENT:
                    continue;
                case (int)EBagType.EBT_CARD:
                    continue;
            }
        }
    }


    /// <summary>
    /// Hides the confirm button before delegating to the inner panel's UpBox.
    /// </summary>
    public void UpBox()
    {
        NGUITools.SetActive(m_ProcessBtn.gameObject, false);
        m_EquipmentSelect.UpBox();
    }



    /// <summary>
    /// Every overload ends in the seven-argument Init. Only this overload sets m_IsShowExpCard,
    /// which then stays set for later Init calls on the same panel.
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

    public void Init(List<EquipmentInfo> cardlist, int maxSelect, string buttonText, string title, EquipCompare defaultOrder, OnSelectFinish finishDel)
    {
        Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel, false);
    }

    /// <summary>
    /// Keeps a reference to cardlist rather than a copy, so later sorts reorder the caller's list
    /// too. The money display is only switched on here; passing false leaves m_MoneyInfo as it was.
    /// </summary>
    public void Init(List<EquipmentInfo> cardlist, int maxSelect, string buttonText, string title, EquipCompare defaultOrder, OnSelectFinish finishDel, bool isShowMoney)
    {
        m_EquipmentList = cardlist;

        if (m_IsShowExpCard == true)
        {
            RemoveExpCard();
        }

        m_BtnText.text = buttonText;
        m_TitleText.text = title;
        m_OrderBtn.SetOrder(defaultOrder);
        m_EquipmentSelect.MaxSelect = maxSelect;
        onSelectFinish = finishDel;

        if (isShowMoney)
        {
            m_MoneyInfo.SetActive(true);
            m_TotalMoney.text = "0";
        }
    }

    void RemoveExpCard()
    {
        for (int i = m_EquipmentList.Count - 1; i >= 0; i--)
        {
            EquipmentInfo card = m_EquipmentList[i];
        }
    }

    /// <summary>
    /// Replaces the list and applies the current order and filter. For example, with a filter
    /// accepting one bag type, the inner panel receives only those entries in sorted order, while
    /// m_EquipmentList keeps all of them.
    /// </summary>
    public void UpdateCard(List<EquipmentInfo> equipment)
    {
        m_EquipmentList = equipment;
        m_EquipmentList.Sort(m_OrderBtn.CurrentOrder);
        m_EquipmentSelect.Init(m_EquipmentList.FindAll(x => m_OrderBtn.CurrentFilter.Predicate(x)));
    }

    public void UpdateMaxSelect(int max)
    {
        m_EquipmentSelect.MaxSelect = max;
    }

    /// <summary>
    /// Called by the order button with the new comparison and filter. The full list is sorted
    /// before filtering, so hidden items already hold their sorted place when the filter changes.
    /// </summary>
    void OnOrderChange(EquipCompare order, EquipmenuFilter cf)

    {
        m_EquipmentList.Sort(order);
        m_EquipmentSelect.Init(m_EquipmentList.FindAll(x => cf.Predicate(x)));
    }

    /// <summary>
    /// An empty selection disables confirm, so the confirm button never reports an empty list.
    /// </summary>
    void OnSelectChange(List<EquipmentInfo> cardlist)
    {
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

    /// <summary>
    /// Sums SellPrice over the selection; for example, items priced 100, 250 and 50 show 400. The
    /// label is updated even while the money info is hidden.
    /// </summary>
    void CalculationMoney(List<EquipmentInfo> cardlist)
    {
        int itemCost = 0;

        foreach (EquipmentInfo card in cardlist) // 아이템 총 비용
        {
            itemCost += card.SellPrice;
        }

        m_TotalMoney.text = itemCost.ToString();
    }

    void BtnClickDelegate(GameObject obj)
    {
        List<EquipmentInfo> cardlist = new List<EquipmentInfo>();

        // The selection is read from the inner panel at click time, not from the last list passed
        // to OnSelectChange.
        foreach (DeckEquipItem_Select item in m_EquipmentSelect.SelectItems)
        {
            cardlist.Add(item.Equip.Info);
        }

        onSelectFinish(cardlist);
    }

    /// <summary>
    /// Invokes the callback with null to signal a cancel, then clears the reference.
    /// </summary>
    void BackDelegate(GameObject obj)
    {
        onSelectFinish(null);
        onSelectFinish = null;
    }

    void On_BackButton() { BackDelegate(null); }

    public void HideFilte()
    {
        m_OrderBtn.gameObject.SetActive(false);
    }

} // end class
