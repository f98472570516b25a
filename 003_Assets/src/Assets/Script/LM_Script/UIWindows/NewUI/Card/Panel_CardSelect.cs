/*
 * Wraps a card selection list with order and filter, confirm and back controls, and reports the
 * outcome through onSelectFinish. A caller runs one of the Init overloads to set the list, limit
 * and texts, then UpdateCard to sort and filter the list into the selection panel; later order
 * changes re-sort the same list. Selection changes toggle the confirm button and total the sell
 * prices. Confirm passes the chosen CardInfo list, while the back button or back input passes
 * null. Bag updates and the back input are subscribed in Start and released in OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Panel_CardSelect : MonoBehaviour
{
	public delegate void OnSelectFinish(List<CardInfo> itemList);
	/// <summary>
	/// Receives the chosen cards on confirm, or null on back.
	/// </summary>
	public OnSelectFinish onSelectFinish;//传回选择的cards

	[SerializeField]
	private GameObject[] m_TopAndBottom;

	[SerializeField]
	private CardSelectPanel m_CardSelect;
	[SerializeField]
	private XUIButton m_ProcessBtn;
	[SerializeField]
	private XUIButton m_BackBtn;

	[SerializeField]
	private OrderButton m_OrderBtn;

	[SerializeField]
	private NGUILabel m_BtnText;
	[SerializeField]
	private NGUILabel m_TitleText;

	[SerializeField]
	private NGUILabel m_TotalMoney;
	[SerializeField]
	private GameObject m_MoneyInfo;

	/// <summary>
	/// Read by the shared Init; only the overload taking isShowExpCard changes it, and the value
	/// then carries over to later Init calls.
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
		InputManager.Instance.Register(On_BackButton);
		MenuObject.Instance.onBagUpdate += On_NotifyItemUpdate;
	}

	void OnDestroy()
	{
		onSelectFinish = null;
		InputManager.Instance.UnRegister(On_BackButton);
		MenuObject.Instance.onBagUpdate -= On_NotifyItemUpdate;
	}

	/// <summary>
	/// Refreshes each listed card's Attribute in place from the deck or bag entry at the same slot;
	/// cards whose slot is missing, and defensive cards, keep their old value.
	/// </summary>
	void On_NotifyItemUpdate()
	{
		List<CardInfo> cardMemoryInfos = new List<CardInfo>();
		foreach (CardInfo info in m_CardList)
		{
			cardMemoryInfos.Add(info);
		}

		for (int i = 0; i < m_CardList.Count; i++)
		{
			CardInfo cardInfo = m_CardList[i];
			switch (cardInfo.BagID)
			{
				case (int)EBagType.EBT_EQUIP:
					if (PlayerInfomation.Instance.DeckData.ContainsKey(cardInfo.bagSlot))
					{
						cardInfo.Attribute = PlayerInfomation.Instance.DeckData[cardInfo.bagSlot].Attribute;

					}
					break;
				case (int)EBagType.EBT_CARD:
					if (PlayerInfomation.Instance.BagData.ContainsKey(cardInfo.bagSlot))
					{
						cardInfo.Attribute = PlayerInfomation.Instance.BagData[cardInfo.bagSlot].Attribute;
					}
					break;
				case (int)EBagType.EBT_DEFENSIVE:
					break;

			}
		}
	}

	public void UpBox()
	{
		NGUITools.SetActive(m_ProcessBtn.gameObject, false);
		m_CardSelect.UpBox();
	}

	/// <summary>
	/// The flag is stored before delegating because the shared Init reads it to decide whether to
	/// strip cards.
	/// </summary>
	public void Init(List<CardInfo> cardlist, GameObject itemPrefab, int maxSelect, string buttonText, string title, CardCompare defaultOrder, OnSelectFinish finishDel, bool isShowExpCard)
	{
		m_CardSelect.SetPrefab(itemPrefab);
		m_IsShowExpCard = isShowExpCard;
		Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel);
	}
	public void Init(List<CardInfo> cardlist, GameObject itemPrefab, int maxSelect, string buttonText, string title, CardCompare defaultOrder, OnSelectFinish finishDel)
	{
		m_CardSelect.SetPrefab(itemPrefab);
		Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel);
	}

	public void Init(List<CardInfo> cardlist, int maxSelect, string buttonText, string title, CardCompare defaultOrder, OnSelectFinish finishDel)
	{
		Init(cardlist, maxSelect, buttonText, title, defaultOrder, finishDel, false);
	}
	public void Init(List<CardInfo> cardlist, int maxSelect, string buttonText, string title, CardCompare defaultOrder, OnSelectFinish finishDel, bool isShowMoney)
	{
		// The list is held by reference, so RemoveExpCard and later sorts also change the caller's
		// list.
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

		// The money display is only switched on here, never off; it starts at 0 and
		// CalculationMoney updates it on each selection change.
		if (isShowMoney)
		{
			m_MoneyInfo.SetActive(true);
			m_TotalMoney.text = "0";
		}
	}

	private void RemoveExpCard()
	{
		// Walks backwards so a removal cannot shift entries not yet checked; with three cards,
		// removing index 2 leaves indices 0 and 1 in place.
		for (int i = m_CardList.Count - 1; i >= 0; i--)
		{
			CardInfo card = m_CardList[i];
			if (!GameEnum.IsBattleCard(card))
			{
				m_CardList.Remove(card);
			}
		}
	}

	public void UpdateCard(List<CardInfo> cardlist)
	{
		m_CardList = cardlist;
		m_CardList.Sort(m_OrderBtn.CurrentOrder);
		// The full list stays sorted, while only the cards passing the current filter go to the
		// selection panel.
		m_CardSelect.Init(m_CardList.FindAll(x => m_OrderBtn.CurrentFilter.Predicate(x)));
	}

	public void UpdateMaxSelect(int max)
	{
		m_CardSelect.MaxSelect = max;
	}

	void OnOrderChange(CardCompare order, CardFilter cf)
	{
		m_CardList.Sort(order);
		m_CardSelect.Init(m_CardList.FindAll(x => cf.Predicate(x)));
	}

	void OnSelectChange(List<CardInfo> cardlist)
	{
		// Confirm stays disabled while nothing is selected.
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

	void CalculationMoney(List<CardInfo> cardlist)
	{
		int totalMoney = 0;

		foreach (var v in cardlist)
		{
			// Example: two selected cards selling for 100 and 250 show a total of 350.
			totalMoney += v.SellPrice;
		}

		m_TotalMoney.text = totalMoney.ToString();
	}

	void BtnClickDelegate(GameObject obj)
	{
		List<CardInfo> list = new List<CardInfo>();
		foreach (var v in m_CardSelect.SelectItems)
		{
			list.Add(v.Card.Info);
		}

		// Passes the CardInfo of each selected item's card, in the selection panel's order.
		onSelectFinish(list);
	}

	void BackDelegate(GameObject obj)
	{
		onSelectFinish(null);

		// Cleared after the call, so this panel no longer holds the handler.
		onSelectFinish = null;
	}

	void On_BackButton()
	{
		BackDelegate(null);
	}

	public void HideFilte()
	{
		m_OrderBtn.gameObject.SetActive(false);
	}
}
