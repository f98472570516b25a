/*
 * Shows the drop items of one level in fixed slots. Set stores the level ID and calls LoadData,
 * which destroys the BagItems from the previous call and reads LevelData. Depending on
 * Panel_Quest.Model it then uses DropIDList or NormalDropIDList. Each non-zero drop gets a new
 * BagItem in the slot with the same index, and that slot's ItemTipsBtn, if present, is pointed at
 * the same item. LoadRes picks a texture bundle name for a card or item ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HardModelDropOutItem : MonoBehaviour
{
	private int m_HardMissionID;

	[SerializeField]
	private BagItem m_BagPrefab;

	[SerializeField]
	private List<GameObject> mListObject = new List<GameObject>();

	private List<BagItem> m_TextureList = new List<BagItem>();

	private void Start()
	{
	}

	public void Set(int tHardMissionID)
	{
		m_HardMissionID = tHardMissionID;
		LoadData();
	}

	private void LoadData()
	{
		int num = 0;
		// num stays 0, so each pass removes the first item until the list is empty.
		while (num < m_TextureList.Count)
		{
			UnityEngine.Object.Destroy(m_TextureList[num].gameObject);
			m_TextureList.RemoveAt(num);
		}
		LevelData levelData = DataManager.Instance.LevelData[m_HardMissionID];
		// Model false selects NormalDropIDList, true selects DropIDList.
		if (!Panel_Quest.Model)
		{
			for (int i = 0; i < levelData.NormalDropIDList.Length; i++)
			{
				// Zero entries are skipped but keep their index, so drop i always goes to slot i;
				// mListObject needs at least as many slots as the list has entries.
				if (levelData.NormalDropIDList[i] == 0)
				{
					continue;
				}
				GameObject gameObject = NGUITools.AddChild(mListObject[i], m_BagPrefab.gameObject);
				BagItem component = gameObject.GetComponent<BagItem>();
				// Count 0 is passed for every drop item.
				component.Set(levelData.NormalDropIDList[i], 0);
				m_TextureList.Add(component);
				ItemTipsBtn component2 = mListObject[i].GetComponent<ItemTipsBtn>();
				if (component2 != null)
				{
					component2.Set(levelData.NormalDropIDList[i]);
				}
			}
			return;
		}
		for (int j = 0; j < levelData.DropIDList.Length; j++)
		{
			if (levelData.DropIDList[j] != 0)
			{
				GameObject gameObject2 = NGUITools.AddChild(mListObject[j], m_BagPrefab.gameObject);
				BagItem component3 = gameObject2.GetComponent<BagItem>();
				component3.Set(levelData.DropIDList[j], 0);
				m_TextureList.Add(component3);
				ItemTipsBtn component4 = mListObject[j].GetComponent<ItemTipsBtn>();
				if (component4 != null)
				{
					component4.Set(levelData.DropIDList[j]);
				}
			}
		}
	}

	private void LoadRes(int fId, NGUITexture fIcon)
	{
		string empty = string.Empty;
		if (DataManager.Instance.CardData.ContainsKey(fId))
		{
			CardData cardData = DataManager.Instance.CardData[fId];
			// Card IDs use the card's bundle name with "_9" appended.
			empty = $"{cardData.BundleName}{"_9"}";
		}
		else
		{
			try
			{
				empty = DataManager.Instance.ItemData[fId].BundleName;
			}
			catch (Exception)
			{
				// An ID found in neither table logs an error, and the texture load still runs with
				// the name left empty.
				Debug.LogError("Map matirial ID is :" + fId);
			}
		}
		ResourceManager.LoadTexture(fIcon, empty);
	}
}
