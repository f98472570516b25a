/*
 * Shows which hard-mode maps drop a given piece of equipment. Set stores the SearchHardMapItemData
 * key and refreshes the view. Every map entry and dynasty title is hidden first. Each map listed
 * in the entry's MapList is then shown with its dynasty title, with its button disabled if the map
 * is beyond the player's hard progress. Finally every table is repositioned.
 */
using UnityEngine;
using System.Collections.Generic;

public class Panel_SearchMap : MonoBehaviour
{
	[SerializeField]
	private XUIButton m_CloseBtn;
	[SerializeField]
	private List<SearchMapEquipmentItem> m_ListMap;
	[SerializeField]
	private List<SearchMapEquipmentItem> m_ListTitle;
	[SerializeField]
	private List<NGUITable> m_ListTable;
	private int m_SearchMapEquipmentID;
	
	void Start()
	{
		m_CloseBtn.AddClickDelegate(CloseBtn);
	}
	
	public void Set(int fSearchMapID)
	{
		m_SearchMapEquipmentID = fSearchMapID;
		UpdateSearchInfo();
	}
	
	void CloseBtn(GameObject fObj)
	{
		PanelManagerCtrl.DestroyDialog(gameObject.name);
	}
	
	void UpdateSearchInfo()
	{
		UpdateMap();
		SortTable();
	}
	
	void UpdateMap()
	{
		
		for (int i = 0; i < m_ListMap.Count; i++)
		{
			NGUITools.SetActive(m_ListMap[i].gameObject,false);
		}

		for (int i = 0; i < m_ListTitle.Count; i++)
		{
			NGUITools.SetActive(m_ListTitle[i].gameObject,false);
		}		

		SearchMapData SearchMapData = DataManager.Instance.SearchHardMapItemData[m_SearchMapEquipmentID];

		for (int i = 0; i < m_ListMap.Count; i++)
		{
			if(SearchMapData.MapList.ContainsKey(m_ListMap[i].MapID))
			{
				NGUITools.SetActive(m_ListMap[i].gameObject,true);

				// The dynasty is found by following BaseID twice through LevelData. Its title sits
				// at index DynastyID minus 1, so DynastyID 1 shows the first title.
				int BaseID = DataManager.Instance.LevelData[m_ListMap[i].MapID].BaseID;
				int DynastyID = DataManager.Instance.LevelData[BaseID].BaseID;

				NGUITools.SetActive(m_ListTitle[DynastyID-1].gameObject,true);

				if(!PassMap(m_ListMap[i].MapID))
				{
					m_ListMap[i].GetComponent<XUIButton>().isEnabled = false;
				}

			}

		}

		for (int i = 0; i < m_ListTitle.Count; i++)
		{
			if(SearchMapData.MapList.ContainsKey(m_ListMap[i].MapID))
			{
				NGUITools.SetActive(m_ListMap[i].gameObject,true);				
			}			
					
		}		


	}

	/// <summary>
	/// A map counts as reached when its id is at most the level after MissionState_Hard, or at most
	/// 101 when MissionState_Hard has no LevelData row. Example: with no hard progress, only ids up
	/// to 101 pass.
	/// </summary>
	bool PassMap(int MapID)
	{

		int CurLevelID = PlayerInfomation.Instance.MissionState_Hard;

		if(DataManager.Instance.LevelData.ContainsKey(CurLevelID))
		{
			CurLevelID = DataManager.Instance.LevelData[CurLevelID].NextID;
		}else{
			CurLevelID = 101;
		}



		if(MapID <= CurLevelID)
		{
			return true;
		}



		return false;
	}
	void SortTable()
	{
		for (int i = 0; i < m_ListTable.Count; i++)
		{
			m_ListTable[i].Reposition();
		}
	}
}
