/*
 * Shows where a card can be obtained and sends the player there. Set stores the card id and the
 * opening object, then enables each of six source buttons from the card's Source1 to Source6 flags
 * through FindHaveCard. Each click handler checks an IsShow condition against player progress or
 * VIP data. If it passes, the handler opens the target panel, switches the top bar tab and calls
 * CloseAll; if not, it shows a localized popup. Set must run before any click, since the handlers
 * read CardID and CloseAll uses m_ParentObj.
 */
using UnityEngine;
using System;

public class Panel_SearchCard : MonoBehaviour
{
	[SerializeField]
	private XUIButton m_CloseBtn;
	[SerializeField]
	private XUIButton m_MissionBtn;
	[SerializeField]
	private XUIButton m_PVPBtn;
	[SerializeField]
	private XUIButton m_PremiumBtn;
	[SerializeField]
	private XUIButton m_LostShopBtn;
	[SerializeField]
	private XUIButton m_VIPShopBtn;
	[SerializeField]
	private XUIButton m_QuestBtn;
	private GameObject m_ParentObj = null;
	/// <summary>
	/// Key into SearchmaterailFindCardData; every check here looks up this row, and a missing key
	/// makes every source read as unavailable.
	/// </summary>
	int CardID;

	void Start()
	{
		m_MissionBtn.AddClickDelegate(MissionDelegate);
		m_PVPBtn.AddClickDelegate(PVPDelegate);
		m_PremiumBtn.AddClickDelegate(PremiumDelegate);
		m_LostShopBtn.AddClickDelegate(LostShopDelegate);
		m_VIPShopBtn.AddClickDelegate(VIPShopDelegate);
		m_QuestBtn.AddClickDelegate(QuestDelegate);

		m_CloseBtn.AddClickDelegate(CloseDelegate);
	}

	/// <summary>
	/// Records the card and the opener, then enables only the buttons whose flag is 1. Example: a
	/// row with Source1 = 1, Source3 = 1 and the rest 0 leaves only the mission and premium buttons
	/// enabled.
	/// </summary>
	public void Set(int pCardID,GameObject pParentObj)
	{
		CardID = pCardID;
		m_ParentObj = pParentObj;

		m_MissionBtn.isEnabled = FindHaveCard(1);
		m_PVPBtn.isEnabled = FindHaveCard(2);
		m_PremiumBtn.isEnabled = FindHaveCard(3);
		m_LostShopBtn.isEnabled = FindHaveCard(4);
		m_VIPShopBtn.isEnabled = FindHaveCard(5);
		m_QuestBtn.isEnabled = FindHaveCard(6);

	}

	void MissionDelegate(GameObject gObj)
	{
		// Passes only with the card's first source flag and MissionState of at least 120.
		if(IsShowMission())
		{

			PanelManagerCtrl.BringIn("Quest_Panel",SwitchType.Fade);
			PanelManagerCtrl.GetPanelComponent<Panel_Quest>("Quest_Panel").ShowMission();
			Panel_TopUI.Instance.SetQuestTab();
			
			CloseAll();
		}
		else
		{
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoSearchCardMission"));
		}
	}

	void PVPDelegate(GameObject gObj)
	{
		if(IsShowPvp())
		{
			CloseAll();
			PanelManagerCtrl.BringIn("Arena_Panel",SwitchType.Fade);
			PanelManagerCtrl.GetPanelComponent<Panel_Arena>("Arena_Panel").ShowPvp();
			Panel_TopUI.Instance.SetArenaTab();
		}
		else
		{
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoSearchCardPVP"));
		}
	}

	void PremiumDelegate(GameObject gObj)
	{
		if (IsShowPremium())
		{
			CloseAll();
			PanelManagerCtrl.BringIn("Shop_Panel", SwitchType.Fade);
			PanelManagerCtrl.GetPanelComponent<Panel_Shop>("Shop_Panel").ShowShop();
			Panel_TopUI.Instance.SetShopTab();

		}
		else
		{
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoSearchCardPremium"));
		}
	}

	void LostShopDelegate(GameObject gObj)
	{
		// Needs the fourth source flag and MissionState_Hard of at least
		// GameEnum.StartOpenLostIslandMissionHard.
		if (IsShowLostislandVIP())
		{
			PanelManagerCtrl.BringIn("HomeLostIsland_Panel",SwitchType.Fade);
			PanelManagerCtrl.GetPanelComponent<Panel_HomeLostIsland>("HomeLostIsland_Panel").ShowShop();
			Panel_TopUI.Instance.SetQuestTab();

			CloseAll();
		}
		else
		{
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoSearchCardLostislandVIP"));
		}
	}

	void VIPShopDelegate(GameObject gObj)
	{
		// Passes only when the card has the fifth source flag, the player's VIP level has a row in
		// VIPnewVIPData, and that row's VipShop is above 0.
		if (IsShowVIPShop())
		{
			PanelManagerCtrl.BringIn("Quest_Panel",SwitchType.Fade);
			PanelManagerCtrl.GetPanelComponent<Panel_Quest>("Quest_Panel").ShowVipYingdao();
			Panel_TopUI.Instance.SetQuestTab();
			
			CloseAll();
		}
		else
		{
			PanelManagerCtrl.ShowPopup(StringLoc.Loc("tNoSearchCardVIPShop"));
		}
	}

	void QuestDelegate(GameObject gObj)
	{
		if (IsShowQuest())
		{
			// With no row for the card, nothing opens and the dialog stays up.
			if (DataManager.Instance.SearchmaterailFindCardData.ContainsKey(CardID))
			{
				int tIndex = 0;
				SearchmaterailFindCardData tData = DataManager.Instance.SearchmaterailFindCardData[CardID];
				// MapID 1 to 4 are normal maps gated on MissionState, and 5 to 8 are hard maps
				// gated on MissionState_Hard, at above 101, then at least 120, 220 and 320.
				// MissionState must also reach SampleMapID. Each branch sets tIndex to MapID minus
				// 1 and stores a non-zero SampleMapID as the last normal or hard quest. It also
				// sets Panel_Quest.Model to false for normal or true for hard. Example: MapID 6,
				// MissionState_Hard 150, SampleMapID 0 gives tIndex 5 and Model true.
				if (tData.MapID == 1 && PlayerInfomation.Instance.MissionState > 101 && PlayerInfomation.Instance.MissionState >= tData.SampleMapID)
				{
					if (tData.SampleMapID != 0)
					{
						PlayerInfomation.Instance.LastQuestID = tData.SampleMapID;
					}
					tIndex = 0;
					Panel_Quest.Model = false;
				}
				else if (tData.MapID == 2 && PlayerInfomation.Instance.MissionState >= 120 && PlayerInfomation.Instance.MissionState >= tData.SampleMapID)
				{
					if (tData.SampleMapID != 0)
					{
						PlayerInfomation.Instance.LastQuestID = tData.SampleMapID;
					}
					tIndex = 1;
					Panel_Quest.Model = false;
				}
				else if (tData.MapID == 3 && PlayerInfomation.Instance.MissionState >= 220 && PlayerInfomation.Instance.MissionState >= tData.SampleMapID)
				{
					if (tData.SampleMapID != 0)
					{
						PlayerInfomation.Instance.LastQuestID = tData.SampleMapID;
					}
					tIndex = 2;
					Panel_Quest.Model = false;
				}
				else if (tData.MapID == 4 && PlayerInfomation.Instance.MissionState >= 320 && PlayerInfomation.Instance.MissionState >= tData.SampleMapID)
				{
					if (tData.SampleMapID != 0)
					{
						PlayerInfomation.Instance.LastQuestID = tData.SampleMapID;
					}
					tIndex = 3;
					Panel_Quest.Model = false;
				}
				else if (tData.MapID == 5 && PlayerInfomation.Instance.MissionState_Hard > 101 && PlayerInfomation.Instance.MissionState >= tData.SampleMapID)
				{
					if (tData.SampleMapID != 0)
					{
						PlayerInfomation.Instance.LastQuestID_Hard = tData.SampleMapID;
					}
					tIndex = 4;
					Panel_Quest.Model = true;
				}
				else if (tData.MapID == 6 && PlayerInfomation.Instance.MissionState_Hard >= 120 && PlayerInfomation.Instance.MissionState >= tData.SampleMapID)
				{
					if (tData.SampleMapID != 0)
					{
						PlayerInfomation.Instance.LastQuestID_Hard = tData.SampleMapID;
					}
					tIndex = 5;
					Panel_Quest.Model = true;
				}
				else if (tData.MapID == 7 && PlayerInfomation.Instance.MissionState_Hard >= 220 && PlayerInfomation.Instance.MissionState >= tData.SampleMapID)
				{
					if (tData.SampleMapID != 0)
					{
						PlayerInfomation.Instance.LastQuestID_Hard = tData.SampleMapID;
					}
					tIndex = 6;
					Panel_Quest.Model = true;
				}
				else if (tData.MapID == 8 && PlayerInfomation.Instance.MissionState_Hard >= 320 && PlayerInfomation.Instance.MissionState >= tData.SampleMapID)
				{
					if (tData.SampleMapID != 0)
					{
						PlayerInfomation.Instance.LastQuestID_Hard = tData.SampleMapID;
					}
					tIndex = 7;
					Panel_Quest.Model = true;
				}
				else
				{
					// No branch matched, so a popup names a level and the method returns without
					// closing anything. With no SampleMapID, the level comes from the map pair: 10
					// for maps 1 and 5, up to 40 for maps 4 and 8. Otherwise the sample level is
					// named only if LevelData holds it.
					if(tData.SampleMapID == 0)
					{
						int TempStr = 10;
						if(tData.MapID == 1 || tData.MapID == 5)
						{
							TempStr = 10;
						}
						else if(tData.MapID == 2 || tData.MapID == 6)
						{
							TempStr = 20;
						}
						else if(tData.MapID == 3 || tData.MapID == 7)
						{
							TempStr = 30;
						}
						else if(tData.MapID == 4 || tData.MapID == 8)
						{
							TempStr = 40;
						}

						PanelManagerCtrl.ShowPopup(string.Format(StringLoc.Loc("tNoSearchCardQuest"),DataManager.Instance.LevelData[TempStr].Name));

					}
					else if(DataManager.Instance.LevelData.ContainsKey(tData.SampleMapID))
					{
						PanelManagerCtrl.ShowPopup(string.Format(StringLoc.Loc("tNoSearchCardQuest"),DataManager.Instance.LevelData[tData.SampleMapID].Name));
					}
					return;
				}

				// Without a sample level, the quest panel opens on the map-select view at tIndex.
				// With one, Panel_AreaInfo.ShowFlagMap is raised before the quest panel opens,
				// after the last quest id was set above.
				if(tData.SampleMapID == 0)
				{
					PanelManagerCtrl.BringIn("Quest_Panel",SwitchType.Fade);
					PanelManagerCtrl.GetPanelComponent<Panel_Quest>("Quest_Panel").ShowSelectMap(tIndex);

					Panel_TopUI.Instance.SetQuestTab();
				}
				else
				{
					Panel_AreaInfo.ShowFlagMap = true;
					PanelManagerCtrl.BringIn("Quest_Panel",SwitchType.Fade);			
					Panel_TopUI.Instance.SetQuestTab();
				}


				CloseAll();
			}
		}
		else
		{
			PanelManagerCtrl.ShowPopup(string.Format(StringLoc.Loc("tNoSearchCardQuest1")));
		}
	}

	/// <summary>
	/// Closes only this dialog, leaving the opener and the menu's search dialog untouched.
	/// </summary>
	void CloseDelegate(GameObject gObj)
	{
		PanelManagerCtrl.DestroyDialog(gameObject.name);
	}

	bool IsShowMission()
	{
		if(FindHaveCard(1))
		{//MissionState
			if(PlayerInfomation.Instance.MissionState < 120)
			{
				return false;
			}
		}
		else
		{
			return false;
		}


		return true;
	}

	bool IsShowPvp()
	{
		if(FindHaveCard(2))
		{
			if(PlayerInfomation.Instance.TutorialState < 28)
			{
				return false;
			}
		}

		return true;
	}

	bool IsShowPremium()
	{
		return FindHaveCard(3);
	}

	bool IsShowLostislandVIP()
	{
		if(FindHaveCard(4))
		{
			if(PlayerInfomation.Instance.MissionState_Hard < GameEnum.StartOpenLostIslandMissionHard)
			{
				return false;
			}
		}
		else
		{
			return false;
		}

		return true;
	}

	bool IsShowVIPShop()
	{
		if(FindHaveCard(5))
		{
			if(DataManager.Instance.VIPnewVIPData.ContainsKey(PlayerInfomation.Instance.VIPLevel))
			{
				if(DataManager.Instance.VIPnewVIPData[PlayerInfomation.Instance.VIPLevel].VipShop <= 0)
					return false;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return false;
		}
	
		return true;
	}

	bool IsShowQuest()
	{
		return FindHaveCard(6);
	}


	/// <summary>
	/// The opener is destroyed only when its name does not end in "_Panel". Then this dialog is
	/// destroyed and MenuObject closes the search dialog.
	/// </summary>
	void CloseAll()
	{
		if(!m_ParentObj.gameObject.name.EndsWith("_Panel"))
		{
			PanelManagerCtrl.DestroyDialog(m_ParentObj.gameObject.name);
		}
		PanelManagerCtrl.DestroyDialog(gameObject.name);
		MenuObject.Instance.CloseSearchDlg();
	}

	/// <summary>
	/// Maps index 1 to 6 onto Source1 to Source6 and reports whether that flag equals 1. Index 0
	/// also reads Source1; any other index, or an unknown CardID, yields false.
	/// </summary>
	bool FindHaveCard(int Index)
	{
		if (DataManager.Instance.SearchmaterailFindCardData.ContainsKey(CardID))
		{
			SearchmaterailFindCardData tData = DataManager.Instance.SearchmaterailFindCardData[CardID];
			if(Index == 0)
			{
				return tData.Source1==1;
			}
			else if(Index == 1)
			{
				return tData.Source1==1;
			}
			else if(Index == 2)
			{
				return tData.Source2 == 1;
			}
			else if(Index == 3)
			{
				return tData.Source3 == 1;
			}
			else if(Index == 4)
			{
				return tData.Source4 == 1;
			}
			else if(Index == 5)
			{
				return tData.Source5 == 1;
			}
			else if(Index == 6)
			{
				return tData.Source6 == 1;
			}

		}

		return false;
	}
}
