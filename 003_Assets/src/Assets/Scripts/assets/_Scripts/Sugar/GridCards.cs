/*
 * Fills one page of card slots from CardSetData for the given page: slots past the set's card
 * count are hidden, collected cards are shown and uncollected ones emptied. FindCardS returns true
 * only when every card placed in a slot is in CollectInfo, so an empty set returns true.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridCards : MonoBehaviour
{
	[SerializeField]
	public List<CardHolder> m_CardItems;

	public int m_CurrentPage = 1;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public bool FindCardS(int page)
	{
		m_CurrentPage = page;
		bool result = true;
		CardSetData cardSetData = DataManager.Instance.CardSetData[m_CurrentPage];
		for (int i = 0; i < m_CardItems.Count; i++)
		{
			if (i < cardSetData.CardID.Length)
			{
				m_CardItems[i].gameObject.SetActive(true);
				int num = cardSetData.CardID[i];
				if (PlayerInfomation.Instance.CollectInfo.ContainsKey(num))
				{
					m_CardItems[i].Set(num);
				}
				else
				{
					m_CardItems[i].MakeEmpty();
					result = false;
				}
			}
			else
			{
				m_CardItems[i].gameObject.SetActive(false);
			}
		}
		return result;
	}
}
