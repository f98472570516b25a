/*
 * Fills a drop-list dialog with icons for the items obtainable on one map. When Panel_Quest.Model
 * is true, Set gathers non-zero ids from the hard-mode table; otherwise it uses the normal-mode
 * row for the map. It creates a card or equipment icon under the grid for each id, then lays the
 * grid out and titles it for the mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_SearchItem : MonoBehaviour
{

	[SerializeField]
	private NGUILabel m_titleLabel;
	[SerializeField]
	private NGUIGrid m_Grid;
	[SerializeField]
	private XUIButton m_CloseBtn;
	void Start()
	{
		m_CloseBtn.AddClickDelegate(CloseDelegate);
	}
	
	public void Set(int MapID)
	{
		List<int> tList = new List<int>();

		if(Panel_Quest.Model)
		{
			// Every hard entry whose MapList contains MapID contributes its own Id, so the list
			// holds one id per matching entry.
			foreach(KeyValuePair<int,SearchMapData> item in DataManager.Instance.SearchHardMapItemData)
			{
				SearchMapData tData = item.Value;
				if(tData.MapList.ContainsKey(MapID))
				{
					if(tData.Id != 0)
					{
						tList.Add(tData.Id);
					}
				}
			}

		}
		else
		{
			if(DataManager.Instance.SearchNormalMapItemData.ContainsKey(MapID))
			{
				SearchNormalMapItemData tData = DataManager.Instance.SearchNormalMapItemData[MapID];

				for(int i=0;i<tData.ItemList.Count;i++)
				{
					if(tData.ItemList[i] != 0)
					{
						tList.Add(tData.ItemList[i]);
					}
				}
			}
		}

		for(int i=0;i<tList.Count;i++)
		{
			CreateItem(tList[i]);
		}

		// Four or more icons use the grid's own layout. Fewer shift the grid left by 260 per icon
		// beyond the first, so three icons put it at x = -520.
		if(tList.Count >= 4)
		{
			m_Grid.Reposition();
			m_CloseBtn.AddClickDelegate(CloseDelegate);
		}
		else
		{
			m_Grid.transform.localPosition = new Vector3(-260*(tList.Count-1),0,0);
		}

		ResetTitle();
	}

	void ResetTitle()
	{
		if(Panel_Quest.Model)
		{
			m_titleLabel.text = StringLoc.Loc("tHardDropList");
		}
		else
		{
			m_titleLabel.text = StringLoc.Loc("tNormalDropList");
		}
	}

	void FindHardModelItem(int MapID,List<int> itemList)
	{

	}
	
	/// <summary>
	/// Ids in CardData become card icons. Other ids become equipment icons when ItemData marks them
	/// as split equipment or EquipmentData holds them; anything else adds no icon.
	/// </summary>
	void CreateItem(int fID)
	{
		
		if(DataManager.Instance.CardData.ContainsKey(fID))
		{
			CreateCardItem(fID);
		}
		else if(DataManager.Instance.ItemData[fID].ItemType == GameEnum.SplitEquipment)
		{
			CreateEquipmentItem(fID);
		}
		else if(DataManager.Instance.EquipmentData.ContainsKey(fID))
		{
			CreateEquipmentItem(fID);
		}
	}
	
	void CreateCardItem(int id)
	{
		GameObject icon = Instantiate(ResourceManager.Instance.CardPrefab) as GameObject;
		icon.transform.parent = m_Grid.transform;
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = Vector3.one;
		icon.transform.localRotation = Quaternion.identity;
		
		icon.AddComponent<NGUIDragPanelContents>();
		icon.GetComponent<CardItem>().Set(new CardInfo(id));
		
		// The card prefab's own NGUIPanel is destroyed when present, so the icon is not a separate
		// panel inside the grid.
		NGUIPanel panel = icon.GetComponent<NGUIPanel>();
		if(panel!=null){
			Destroy(panel);
		}
	}
	
	void CloseDelegate(GameObject fObj)
	{
		PanelManagerCtrl.DestroyDialog(gameObject.name);
	}
	
	void CreateEquipmentItem(int id)
	{
		GameObject icon = Instantiate(ResourceManager.Instance.EquipPrefab) as GameObject;
		icon.transform.parent = m_Grid.transform;
		icon.transform.localPosition = Vector3.zero;
		icon.transform.localScale = Vector3.one;
		icon.transform.localRotation = Quaternion.identity;
		
		icon.AddComponent<NGUIDragPanelContents>();
		icon.GetComponent<EquipItem>().Set(new EquipmentInfo(id));
		icon.GetComponent<EquipItem>().HideSplitInfo();
	}
}
