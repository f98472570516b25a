// Stands in for the Unity player: builds the Main scene's root objects in code (and a battle scene's when the game loads a level),
// runs frames at the game's 25 a second, and reads commands on stdin in place of the touch screen:
// click NAME, type NAME TEXT, wait SECONDS, screen, pause, resume, quit.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
	// prefab names whose class is not named the other way round (Panel_X <-> X_Panel / X_Dlg): the class the game's code
	// asks of that name (GetPanelComponent / GetDialogComponent), else the panel the name plainly is; a panel with nothing
	// of its own is a bare NGUIPanel
	static readonly Dictionary<string, Type> s_Exceptions = new Dictionary<string, Type>
	{
		{ "CardDetailN_Dlg", typeof(Panel_CardDetail) }, { "CardDetail_Dlg", typeof(Panel_CardDetailManage) }, { "BossList2_Panel", typeof(Panel_BossList) },
		{ "VipPackageM_Dlg", typeof(Panel_VipPackage) }, { "Wait_Dlg", typeof(GUI_Wait) }, { "Popup_Dlg", typeof(GUI_PopUp) },
		{ "PopupS_Dlg", typeof(GUI_PopUp) }, { "PopupAuto_Dlg", typeof(GUI_PopUp) }, { "PopupWait_Dlg", typeof(GUI_PopUpWait) },
		{ "Loading_Dlg", typeof(Loading) }, { "PanelSwitch_Dlg", typeof(PanelSwitch) }, { "PanelSwitchM_Dlg", typeof(PanelSwitch) },
		{ "CardDetailMap_Dlg", typeof(Panel_CardInMap) }, { "CardEquipDeck_Panel", typeof(Panel_EquipDeck) }, { "CardHome_Panel", typeof(Panel_Home) },
		{ "ClanBossRanking_Dlg", typeof(Panel_ClanBossranking) }, { "ClanCoinExchange_Dlg", typeof(Panel_ClanExchange) },
		{ "ClanGoldExchange_Dlg", typeof(Panel_ClanExchange) }, { "ConfirmCompound_Dlg", typeof(Panel_ConfirmConpound) },
		{ "EquipDetial_Dlg", typeof(Panel_EquipDetailManage) }, { "EquipDetial1_Dlg", typeof(Panel_EquipDetailManage) },
		{ "EquipUpradeSucces_Dlg", typeof(Panel_EquipUpgradeResult) }, { "ExchangeCard_Panel", typeof(Panel_ExchangeHome) },
		{ "IngameMenu_Dlg", typeof(DialogBase) }, { "LevelUpSkill_Dlg", typeof(Panel_SkillLevelUp) },
		{ "LostIslandPrepare_Panel", typeof(Panel_LostIsLandPrepare) }, { "OrderEquipment_Dlg", typeof(Panel_EquipmentOrder) },
		{ "Order_Dlg", typeof(Panel_CardOrder) }, { "RandCardShow_Dlg", typeof(Panel_CardShow) }, { "Reward_Dlg", typeof(Panel_RewardList) },
		{ "RuneEvolve_Panel", typeof(Panel_RuneEvolove) }, { "WorldBoss_Dlg", typeof(Panel_WorldBossRank) },
		{ "ArenaShop_Panel", typeof(Panel_AreanShop) }, { "CardMain_Panel", typeof(Panel_CardManage) }, { "CardShardBag_Panel", typeof(Panel_CardshardBag) },
		{ "CatchGameV_Panel", typeof(Panel_CatchGameVIP) }, { "CatchMain_Panel", typeof(Panel_Catch) }, { "EventRanking_Dlg", typeof(Panel_EventRankKing) },
		{ "MatchEndLose_Dlg", typeof(Panel_MatchEnd) }, { "RedeemHome_Panel", typeof(Panel_Redeem) }, { "Social_Panel", typeof(Panel_FriendHome) },
		{ "VIPInfo_Dlg", typeof(Panel_VipInfo) }, { "VIPShop_Panel", typeof(Panel_VipShop) },
		{ "Empty_Panel", typeof(NGUIPanel) }, { "Support_Panel", typeof(NGUIPanel) },
		{ "SearchMap", typeof(Panel_SearchMap) },
	};

	// prefab objects that sit in a group the game switches through their parent: prefab, object, group
	static readonly string[,] s_Groups =
	{
		{ "StartNew_Panel", "m_ServerIPInput", "m_ServerIPPanel" }, { "TopUI_Dlg", "m_TicketAllNumText", "TicketGroup" },
		{ "CardUpgradeAnimation_Panel", "m_ExpBar", "ExpGroup" },
		{ "Activity_Panel", "m_InfoPanel", "InfoGroup" }, { "Quest_Panel/VIPshowBtn", "m_Button", "m_Obj" },
		// a stage's attempts left, in the object its QuestArea shows only for a stage reached with a daily limit
		{ "Quest_Panel/m_InfoPanel/m_ListButton0", "m_AttackNum", "m_AttackObj" }, { "Quest_Panel/m_InfoPanel/m_ListButton1", "m_AttackNum", "m_AttackObj" },
		{ "Quest_Panel/m_InfoPanel/m_ListButton2", "m_AttackNum", "m_AttackObj" }, { "Quest_Panel/m_InfoPanel/m_ListButton3", "m_AttackNum", "m_AttackObj" },
		{ "Quest_Panel/m_InfoPanel/m_ListButton4", "m_AttackNum", "m_AttackObj" },
		// the quest map's two maps, which Panel_Quest switches: the big map with its areas and mode switch, and an area's small map
		// with its own, its stages, the back button that leaves it and the start of a stage
		{ "Quest_Panel", "m_BigArea0", "m_BigMapPanel" }, { "Quest_Panel", "m_ModelTypeHard", "m_BigMapPanel" }, { "Quest_Panel", "m_AreaBtn0", "m_SmallMapPanel" },
		{ "Quest_Panel", "m_AreaBtn1", "m_SmallMapPanel" }, { "Quest_Panel", "m_AreaBtn2", "m_SmallMapPanel" }, { "Quest_Panel", "m_AreaBtn3", "m_SmallMapPanel" },
		{ "Quest_Panel", "m_AreaBtn4", "m_SmallMapPanel" }, { "Quest_Panel", "m_AreaBtn5", "m_SmallMapPanel" }, { "Quest_Panel", "m_SmallAreaGroup0", "m_SmallMapPanel" },
		{ "Quest_Panel", "m_InfoPanel", "m_SmallMapPanel" }, { "Quest_Panel", "m_SmallModelTypeHard", "m_SmallMapPanel" }, { "Quest_Panel", "m_BackBtn", "m_SmallMapPanel" },
		{ "Quest_Panel", "m_StartBtn", "m_SmallMapPanel" },
		// the start screen's panels that Panel_StartNew.mUIState switches, each with its own buttons (the saved name and password
		// inputs stay out: they read what was saved on start, which a continued login sends)
		{ "StartNew_Panel", "m_GuestLoginBtn", "m_SelectLoginButtons" }, { "StartNew_Panel", "m_RegisterBtn", "m_SelectLoginButtons" },
		{ "StartNew_Panel", "m_ExistingUserBtn", "m_SelectLoginButtons" }, { "StartNew_Panel", "m_SelectLoginButtons", "m_SelectLoginPanel" },
		{ "StartNew_Panel", "m_TransferBtn", "m_SelectLoginPanel" }, { "StartNew_Panel", "m_SaveSetting", "m_LoginPanel" }, { "StartNew_Panel", "m_StartBtn", "m_LoginPanel" },
		{ "StartNew_Panel", "m_LoginCancelBtn", "m_LoginPanel" }, { "StartNew_Panel", "m_ServerIPPanel", "m_LoginPanel" },
		{ "StartNew_Panel", "m_ContinueLoginText", "m_ContinueLoginPanel" }, { "StartNew_Panel", "m_StartContinue", "m_ContinueLoginPanel" },
		{ "StartNew_Panel", "m_ProgressBar", "m_ProgressPanel" }, { "StartNew_Panel", "m_ProgressPanel", "m_StatusPanel" },
		{ "StartNew_Panel", "m_StatusText", "m_StatusPanel" }, { "StartNew_Panel", "m_RetryButton", "m_StatusPanel" },
	};

	// serialized arrays and lists that the game indexes up to a count it knows: prefab (* every prefab object), field, count
	static readonly (string prefab, string field, int count)[] s_Lists =
	{
		("Loading_Dlg", "m_HintGroup", 2), ("CardEnhance_Panel", "m_Items", 9), ("DayReward_Dlg", "m_Items", 31),
		("CardHome_Panel", "m_DeckItems", 4), ("*", "m_SkillItem", 4), ("ResourceManager/CardPrefab", "m_SkillItem", 4), ("Shop_Panel", "m_Items", 3), ("CardDeck_Panel", "m_EquipSlots", 4),
		("Quest_Panel", "m_BigArea", 1), ("Quest_Panel", "m_AreaBtn", 6), ("Quest_Panel", "m_SmallAreaGroup", 1), ("Quest_Panel/m_InfoPanel", "m_ListButton", 5),
		("Quest_Panel/m_InfoPanel/m_MissionModelShow/m_HardModel", "mListObject", 4),
		("PVPPrepare_Panel", "m_OppEquipSlots", 4), ("PVPPrepare_Panel", "m_MyEquipSlots", 4), ("PVPRanking_Dlg", "m_Items", 10),
		("Reward_Dlg", "m_RareCountText", 4), ("Reward_Dlg", "m_Items", 10), ("Reward_Dlg", "m_EquipItems", 10),
		("CatchGame_Panel", "m_CardItems", 16), ("CatchGame_Panel", "m_CountDownVFX", 4),
		("CardSkill_Panel", "m_Items", 7), ("CardSkill_Panel", "m_CardSkillSlot", 4), ("CardRebirth_Panel", "m_Materials", 3),
		("CardUpgradeAnimation_Panel", "m_Items", 10), ("CardUpgradeAnimation_Panel", "m_CenterVFXPrefab", 5),
		("*", "m_VFX", 5), ("*", "m_CenterVFX", 5), ("ResourceManager/EquipPrefab", "m_SkillItem", 4),
		("EquipUpgrade_Panel", "m_Items", 5), ("ClanHome_Panel", "m_Tabs", 6), ("ClanHome_Panel/m_ClanDonationPanel", "m_Icons", 4), ("Activity_Panel", "m_AreaBtn", 1), ("Activity_Panel/m_InfoPanel", "m_ListButton", 1),
		("Mall_Panel", "m_Tabs", 4), ("Mall_Panel", "m_Pages", 4),
		("CardSkill_Panel/m_Card", "m_SkillItem", 4), ("HomeLostIsland_Panel", "m_AreaBtn", 1), ("HomeLostIsland_Panel", "m_bagList", 3),
		("HomeLostIsland_Panel/m_LostIsLandInfo", "m_ListButton", 2), ("Mission_Dlg", "m_ListMission", 4), ("RuneEvolve_Panel", "m_Items", 3), ("CardEquipDeck_Panel", "m_CheckBoxList", 5), ("CardEquipDeck_Panel", "m_EquipmentSlots", 5), ("ShareChoose_Dlg", "m_PlatformBtns", 2),
		("VFXManager", "CommonVFX", 7), ("VFXManager", "R3VFX", 3), ("VFXManager", "R4VFX", 3),
		("Plot_Dlg", "m_PlotText", 2), ("Plot_Dlg", "m_NameText", 2), ("Plot_Dlg", "m_StyleGroup", 2),
		("ClanQuest_Panel", "m_BigArea", 1), ("ClanQuest_Panel", "m_SmallAreaGroup", 1), ("ClanQuest_Panel", "m_AreaBtn", 2),
		("ClanQuest_Panel/m_InfoPanel/m_ClanModelDropOutItem", "mListObject", 7),
		("TurnCard_Dlg", "m_CardItems", 3),
		("EventRanking_Dlg", "m_Items", 10), ("WorldBoss_Dlg", "m_Items", 10), ("RandCardShow_Dlg", "m_Cards", 4), ("LevelUpReward_Dlg", "m_LevelUpRewardItemList", 5),
		("Collection_Panel/m_GridCard", "m_CardItems", 3), ("LostIslandPrepare_Panel", "m_OppSlots", 4), ("LostIslandPrepare_Panel", "m_MySlots", 4),
		("Order_Dlg", "m_ElementChecks", 4), ("Order_Dlg", "m_OrderButton", 8), ("ExchangeCard_Panel", "m_DeckItems", 5), ("DevilBlood_Panel", "m_Materials", 5),
		("EquipSkill_Dlg", "m_Items", 3), ("CatchGameV_Panel", "m_CardItems", 16), ("CatchGameV_Panel", "m_CountDownVFX", 4), ("VipPackageM_Dlg", "m_VipPackageList", 3),
		("Charge_Panel", "m_Items", 7), ("SearchMap", "m_ListMap", 3), ("SearchMap", "m_ListTitle", 1),
		("ClanBadgeChoose_Dlg", "m_Btns", 6),
	};

	// values set in a prefab (the quest map's area ids, from maplist; the home deck's cards open their details; the mall's items, from shop.Item): object, component, field, value
	// (a path as the value of a component field: the object there, e.g. the button a tutorial tip points at; null: the prefab has none)
	static readonly (string path, Type component, string field, object value)[] s_Values =
	{
		("Quest_Panel/m_BigArea0", typeof(QuestBigArea), "ID", 1), ("Quest_Panel/m_AreaBtn0", typeof(QuestArea), "mapID", 10),
		("Quest_Panel/m_AreaBtn1", typeof(QuestArea), "mapID", 20), ("Quest_Panel/m_AreaBtn2", typeof(QuestArea), "mapID", 30),
		("Quest_Panel/m_AreaBtn3", typeof(QuestArea), "mapID", 40), ("Quest_Panel/m_AreaBtn4", typeof(QuestArea), "mapID", 50),
		("Quest_Panel/m_AreaBtn5", typeof(QuestArea), "mapID", 60),
		("Activity_Panel/m_AreaBtn0", typeof(QuestArea), "mapID", 440),
		("BattleHistory_Panel", typeof(Panel_BattleHistory), "m_MaxNum", 5),
		("Mall_Panel/m_Pages0/BuyButton0", typeof(BuyButton), "ID", 30001), ("Mall_Panel/m_Pages0/BuyButton1", typeof(BuyButton), "ID", 70001),
		("HomeLostIsland_Panel/m_AreaBtn0", typeof(QuestArea), "mapID", 550),
		("ClanQuest_Panel/m_BigArea0", typeof(QuestBigArea), "ID", 650), ("ClanQuest_Panel/m_AreaBtn0", typeof(QuestArea), "mapID", 650), ("ClanQuest_Panel/m_AreaBtn1", typeof(QuestArea), "mapID", 651),
		("ClanBadgeChoose_Dlg/m_Btns0", typeof(ClanBadgeChooseItem), "m_Badge", 1), ("ClanBadgeChoose_Dlg/m_Btns1", typeof(ClanBadgeChooseItem), "m_Badge", 2),
		("ClanBadgeChoose_Dlg/m_Btns2", typeof(ClanBadgeChooseItem), "m_Badge", 3), ("ClanBadgeChoose_Dlg/m_Btns3", typeof(ClanBadgeChooseItem), "m_Badge", 4),
		("ClanBadgeChoose_Dlg/m_Btns4", typeof(ClanBadgeChooseItem), "m_Badge", 5), ("ClanBadgeChoose_Dlg/m_Btns5", typeof(ClanBadgeChooseItem), "m_Badge", 6),
		("CardHome_Panel/m_DeckItems0", typeof(CardHolder), "m_ShowDetailOnClick", true), ("CardHome_Panel/m_DeckItems0", typeof(CardHolder), "m_IsMyCard", true),
		("CardHome_Panel/m_DeckItems1", typeof(CardHolder), "m_ShowDetailOnClick", true), ("CardHome_Panel/m_DeckItems1", typeof(CardHolder), "m_IsMyCard", true),
		("CardHome_Panel/m_DeckItems2", typeof(CardHolder), "m_ShowDetailOnClick", true), ("CardHome_Panel/m_DeckItems2", typeof(CardHolder), "m_IsMyCard", true),
		("CardHome_Panel/m_DeckItems3", typeof(CardHolder), "m_ShowDetailOnClick", true), ("CardHome_Panel/m_DeckItems3", typeof(CardHolder), "m_IsMyCard", true),
		("TopUI_Dlg/TutorialTip", typeof(TutorialTip), "ID", 101), ("TopUI_Dlg/TutorialTip", typeof(TutorialTip), "m_Button", "TopUI_Dlg/m_QuestBtn"),
		("More_Panel/m_collection/CollectionNumBtn", typeof(CollectionNumBtn), "IsInit", true), ("CardHome_Panel/m_ManageEquipBtn/EquipmentCompoundNum", typeof(EquipmentCompoundNum), "isInit", true),
		("EquipSkill_Dlg/m_Items0", typeof(SkillItem_UnEquip), "Slot", 0), ("EquipSkill_Dlg/m_Items1", typeof(SkillItem_UnEquip), "Slot", 1), ("EquipSkill_Dlg/m_Items2", typeof(SkillItem_UnEquip), "Slot", 2),
		("CardSkill_Panel/m_CardSkillSlot1", typeof(EquipSkillSlot), "m_Slot", 1), ("CardSkill_Panel/m_CardSkillSlot2", typeof(EquipSkillSlot), "m_Slot", 2), ("CardSkill_Panel/m_CardSkillSlot3", typeof(EquipSkillSlot), "m_Slot", 3),
		("CardUpgrade_Panel/m_CardSelect", typeof(CardSelectPanel), "m_MaxSelectItem", 10), // as many as the upgrade's show (CardUpgradeAnimation_Panel) holds
		("Charge_Panel/m_Items0", typeof(ChargeItem), "m_ID", 100), ("Charge_Panel/m_Items1", typeof(ChargeItem), "m_ID", 305), ("Charge_Panel/m_Items2", typeof(ChargeItem), "m_ID", 1020),
		("Charge_Panel/m_Items3", typeof(ChargeItem), "m_ID", 2060), ("Charge_Panel/m_Items4", typeof(ChargeItem), "m_ID", 5210), ("Charge_Panel/m_Items5", typeof(ChargeItem), "m_ID", 10525),
		("Charge_Panel/m_Items6", typeof(ChargeItem), "m_ID", 1024), // the month card, shown when 3 or fewer of its days are left
		("Mall_Panel/m_Pages1/BuyButton0", typeof(BuyButton), "ID", 30004), ("Mall_Panel/m_Pages1/BuyButton1", typeof(BuyButton), "ID", 70002),
		("Mall_Panel/m_Pages1/BuyButton2", typeof(BuyButton), "ID", 70003), ("Mall_Panel/m_Pages1/BuyButton3", typeof(BuyButton), "ID", 70004), ("Mall_Panel/m_Pages1/BuyButton4", typeof(BuyButton), "ID", 99999),
		("Mall_Panel/m_Pages2/BuyButton0", typeof(BuyButton), "ID", 40001),
		("SearchMap/m_ListMap0", typeof(SearchMapEquipmentItem), "MapID", 101), ("SearchMap/m_ListMap1", typeof(SearchMapEquipmentItem), "MapID", 102),
		("SearchMap/m_ListMap2", typeof(SearchMapEquipmentItem), "MapID", 103), ("SearchMap/m_ListTitle0", typeof(SearchMapEquipmentItem), "MapID", 1),
		("Shop_Panel/m_StepItem", typeof(StepUpdateSummon), "m_StoreItem", "Shop_Panel/m_StepItem"),
		("EquipDetial_Dlg", typeof(Panel_EquipDetailManage), "m_title", null), // a whole item's detail: the fragments' title is EquipDetial1_Dlg's
	};

	// prefab objects held switched off until the game's code switches them on: the clan home's pages but the first (its tabs show them)
	static readonly string[] s_Off =
	{
		"ClanHome_Panel/m_MemberPanel", "ClanHome_Panel/m_InfoPanel", "ClanHome_Panel/m_StorePanel", "ClanHome_Panel/m_ApplicantPanel", "ClanHome_Panel/m_ClanDonationPanel",
	};

	// checkboxes that share their prefab (or an object of it) as radio root, so that checking one unchecks the others: prefab (or path), the checkboxes' objects
	static readonly (string prefab, string[] items)[] s_Radios =
	{
		("TopUI_Dlg", new[] { "m_CardHomeBtn", "m_QuestBtn", "m_CatchBtn", "m_ShopBtn", "m_ArenaBtn", "m_SocialBtn", "m_StoreBtn" }),
		("Order_Dlg", Enumerable.Range(0, 8).Select(i => "m_OrderButton" + i).ToArray()),
		("Mall_Panel", Enumerable.Range(0, 4).Select(i => "m_Tabs" + i).ToArray()), ("Option_Dlg", new[] { "m_ManualAutoChecBox", "m_DefaultChecBox" }),
		("Quest_Panel", Enumerable.Range(0, 6).Select(i => "m_AreaBtn" + i).ToArray()), ("Quest_Panel/m_InfoPanel", Enumerable.Range(0, 5).Select(i => "m_ListButton" + i).ToArray()),
		("ClanHome_Panel", Enumerable.Range(0, 6).Select(i => "m_Tabs" + i).ToArray()),
	};

	// components that sit beside a prefab object's own (or on a button of their own): prefab (or scene root), object, component
	// (no object: on the prefab itself)
	static readonly string[,] s_Components =
	{
		{ "TopUI_Dlg", "m_SocialBtn", "Dropdown_Social" }, { "ResourceManager", "CardPrefab", "CardItem" }, { "ResourceManager", "EquipPrefab", "EquipItem" },
		{ "Collection_Panel", "m_GridCard", "GridCards" }, { "Quest_Panel", "RaidBossButton", "RaidBossButton" },
		{ "Quest_Panel", "WorldBossButton", "WorldBossButton" }, { "Quest_Panel", "EventItem", "EventItem" }, { "Quest_Panel", "LostIslandItem", "LostIslandItem" },
		{ "TopUI_Dlg", "ChatHome", "Panel_ChatHome" }, { "TopUI_Dlg", "m_SocialBtn/m_NewGroup", "NGUILabel" }, { "More_Panel", "ClanShowBtn", "ClanShowBtn" }, { "More_Panel", "MissionBtn", "MissionBtn" }, { "More_Panel", "GiftButton", "GiftButton" },
		{ "Mall_Panel", "m_Pages0/BuyButton0", "BuyButton" }, { "Mall_Panel", "m_Pages0/BuyButton1", "BuyButton" },
		{ "Quest_Panel", "VIPshowBtn", "VIPshowBtn" }, { "Gift_Dlg", "HopeBonusItem", "HopeBonusItem" }, { "Arena_Panel", "TournametRewardCompontent", "TournametRewardCompontent" },
		{ "Charge_Panel", "MonthCardLeftDayItem", "MonthCardLeftDayItem" }, { "FriendHome_Panel", "SocialShareButton", "SocialShareButton" }, { "Support_Panel", "BrowserButton", "BrowserButton" },
		{ "TopUI_Dlg", "TutorialTip", "TutorialTip" },
		{ "Arena_Panel", "m_ChoosePrefab", "DeckItem_SelectPVP" }, { "PVPPrepare_Panel", "m_ChoosePrefab", "DeckItem_SelectPVP" },
		{ "Shop_Panel", "m_Items0", "ShopItemPrveiew" }, { "Shop_Panel", "m_Items1", "ShopItemPrveiew" }, { "Shop_Panel", "m_Items2", "ShopItemPrveiew" },
		{ "Achievement_Panel", "GameCenterButton", "GameCenterButton" }, { "TopUI_Dlg", "m_MoreBtn/MoreNum", "MoreNum" }, { "More_Panel", "m_collection/CollectionNumBtn", "CollectionNumBtn" },
		{ "CardHome_Panel", "m_ManageEquipBtn/EquipmentCompoundNum", "EquipmentCompoundNum" },
		{ "Quest_Panel", "m_InfoPanel/m_ListButton0", "QuestArea" }, { "Quest_Panel", "m_InfoPanel/m_ListButton1", "QuestArea" }, { "Quest_Panel", "m_InfoPanel/m_ListButton2", "QuestArea" },
		{ "Quest_Panel", "m_InfoPanel/m_ListButton3", "QuestArea" }, { "Quest_Panel", "m_InfoPanel/m_ListButton4", "QuestArea" },
		{ "Option_Dlg", "", "DialogBase" }, { "VipPackageM_Dlg", "", "DialogBase" }, { "Shop_Panel", "m_StepItem", "StepUpdateSummon" },
		{ "Mall_Panel", "m_Pages1/BuyButton0", "BuyButton" }, { "Mall_Panel", "m_Pages1/BuyButton1", "BuyButton" }, { "Mall_Panel", "m_Pages1/BuyButton2", "BuyButton" },
		{ "Mall_Panel", "m_Pages1/BuyButton3", "BuyButton" }, { "Mall_Panel", "m_Pages1/BuyButton4", "BuyButton" }, { "Mall_Panel", "m_Pages2/BuyButton0", "BuyButton" },
		{ "Mall_Panel", "m_Pages3/StoreItem0", "StoreItem" }, { "Mall_Panel", "m_Pages3/StoreItem1", "StoreItem" },
		{ "ClanBadgeChoose_Dlg", "m_Btns0", "ClanBadgeChooseItem" }, { "ClanBadgeChoose_Dlg", "m_Btns1", "ClanBadgeChooseItem" }, { "ClanBadgeChoose_Dlg", "m_Btns2", "ClanBadgeChooseItem" },
		{ "ClanBadgeChoose_Dlg", "m_Btns3", "ClanBadgeChooseItem" }, { "ClanBadgeChoose_Dlg", "m_Btns4", "ClanBadgeChooseItem" }, { "ClanBadgeChoose_Dlg", "m_Btns5", "ClanBadgeChooseItem" },
	};

	public static int Main(string[] args)
	{
		EngineLoop.LevelLoader = LoadLevel;
		if (args.Length > 0) BuildBehaviourScene(args);
		else BuildMainScene();

		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.Add("quit");
		}) { IsBackground = true }.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double next = 0, waitUntil = 0;
		while (true)
		{
			double now = clock.Elapsed.TotalSeconds;
			if (now < next) { Thread.Sleep(TimeSpan.FromSeconds(next - now)); continue; }
			next += 0.04;
			EngineLoop.Frame(0.04f);
			string command;
			while (now >= waitUntil && lines.TryTake(out command))
			{
				string[] words = command.Trim().Split(new[] { ' ' }, 2);
				if (words[0] == "wait") waitUntil = now + double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
				else Command(command);
				if (words[0] == "quit") return 0;
			}
		}
	}

	// a command standing in for the touch screen: click NAME, type NAME TEXT, screen; and for the phone: the app sent to the
	// background and back (pause, resume), and quit, each the message Unity sends every active object then
	public static void Command(string command)
	{
		string[] words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "screen": PrintScreen(); break;
			case "click": Click(words); break;
			case "type": Type(words); break;
			case "pause": SendToAll("OnApplicationPause", true); break;
			case "resume": SendToAll("OnApplicationPause", false); break;
			case "quit": SendToAll("OnApplicationQuit", null); break;
			default: Console.WriteLine("commands: click NAME, type NAME TEXT, wait SECONDS, screen, pause, resume, quit"); break;
		}
	}

	static void SendToAll(string message, object value)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	static T Root<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		Object.DontDestroyOnLoad(go);
		return go.AddComponent<T>();
	}

	// the Main scene, in the order its roots expect one another
	public static void BuildMainScene()
	{
		Root<ResourceManager>("ResourceManager");
		Root<SoundManager>("SoundManager");
		Root<InputManager>("InputManager");
		Root<VFXManager>("VFXManager");
		Root<Camera>("UICamera").gameObject.AddComponent<CameraTool>();
		Root<CS_Main>("CS_Main");
		Root<MenuObject>("MenuObject");
		Root<ChargeManager>("ChargeManager");
		Root<TutorialManager>("TutorialManager");
		Root<Notification>("Notification");
		Root<DragManager>("DragManager");

		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		Object.DontDestroyOnLoad(prefabs);
		List<GameObject> panels = new List<GameObject>(), dialogs = new List<GameObject>();
		foreach (var prefab in PrefabClasses())
		{
			GameObject go = new GameObject(prefab.Key);
			go.transform.parent = prefabs.transform;
			go.AddComponent(prefab.Value);
			(prefab.Key.EndsWith("_Panel") ? panels : dialogs).Add(go);
			Resources.Prefabs[(prefab.Key.EndsWith("_Panel") ? "Panels/" : "PanelSub/") + prefab.Key] = go;
		}
		for (int i = 0; i < s_Components.GetLength(0); i++)
			Resolve(prefabs.transform, s_Components[i, 0] + "/" + s_Components[i, 1]).gameObject.AddComponent(s_Components[i, 2]);
		foreach (var list in s_Lists)
			foreach (Transform t in list.prefab == "*" ? prefabs.GetComponentsInChildren<Transform>(true) : new[] { Resolve(prefabs.transform, list.prefab) })
				FillList(t, list.field, list.count);
		foreach (var v in s_Values)
		{
			Component c = prefabs.transform.Find(v.path).GetComponents<MonoBehaviour>().First(v.component.IsInstanceOfType);
			FieldInfo f = c.GetType().GetField(v.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (v.value == null) Object.Destroy(((Component)f.GetValue(c)).gameObject); // the blank removed: the field reads null, on clones too, as a reference to a removed object does in Unity
			else if (!(v.value is string path) || f.FieldType == typeof(string)) f.SetValue(c, v.value);
			else
			{
				(f.GetValue(c) as Component)?.gameObject.SetActive(false); // the blank the scene data gave it, left unused
				f.SetValue(c, Resolve(prefabs.transform, path).GetComponents<Component>().First(f.FieldType.IsInstanceOfType));
			}
		}
		foreach (var radio in s_Radios)
		{
			Transform root = prefabs.transform.Find(radio.prefab);
			foreach (Transform t in radio.items.Select(root.Find))
				(t.GetComponents<NGUICheckbox>().FirstOrDefault() ?? t.gameObject.AddComponent<NGUICheckbox>()).radioButtonRoot = root;
		}
		for (int i = 0; i < s_Groups.GetLength(0); i++)
			Group(prefabs.transform.Find(s_Groups[i, 0]), s_Groups[i, 1], s_Groups[i, 2]);
		foreach (string path in s_Off)
			prefabs.transform.Find(path).gameObject.SetActive(false);

		GameObject ui = new GameObject("PanelManagerCtrl");
		ui.SetActive(false);
		PanelManagerCtrl ctrl = ui.AddComponent<PanelManagerCtrl>();
		ctrl.m_MenuPanels = panels.ToArray();
		ctrl.m_MenuDialogs = dialogs.ToArray();
		ui.SetActive(true);
	}

	// a scene of just one behaviour, set up as a user does in the editor: its class name, then FIELD=FILE for each TextAsset field
	static void BuildBehaviourScene(string[] args)
	{
		GameObject go = new GameObject(args[0]);
		go.SetActive(false);
		Component c = go.AddComponent(typeof(PanelManagerCtrl).Assembly.GetType(args[0]));
		foreach (string[] field in args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)))
			c.GetType().GetField(field[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.SetValue(c, new TextAsset { name = System.IO.Path.GetFileNameWithoutExtension(field[1]), text = System.IO.File.ReadAllText(field[1]) });
		go.SetActive(true);
	}

	// puts the prefab's object into its group (made if the prefab has none), a child of the prefab
	static void Group(Transform prefab, string item, string groupName)
	{
		Transform group = prefab.Find(groupName) ?? new GameObject(groupName).transform;
		group.parent = prefab;
		prefab.Find(item).parent = group;
	}

	// a prefab's (else a scene root's) object by path, each part a child or a component field, given the scene data
	// below the depth the engine fills on creation
	static Transform Resolve(Transform prefabs, string path)
	{
		string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
		Transform t = prefabs.Find(parts[0]) ?? GameObject.Find(parts[0]).transform;
		foreach (string part in parts.Skip(1))
		{
			foreach (MonoBehaviour c in t.GetComponents<MonoBehaviour>())
			{
				FieldInfo f = c.GetType().GetField(part, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f == null || !typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(GameObject)) continue;
				GameObject go = f.GetValue(c) == null ? EngineLoop.SceneObject(part, t) : null;
				if (go != null) f.SetValue(c, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
				t = f.GetValue(c) is GameObject g ? g.transform : ((Component)f.GetValue(c)).transform;
				goto next;
			}
			t = t.Find(part) ?? EngineLoop.SceneObject(part, t).transform;
			next:;
		}
		return t;
	}

	// the items as children of the prefab, else of a holder (prefabs the game clones), each with the component given
	static void FillList(Transform prefab, string field, int count, Type component = null, Transform holder = null)
	{
		foreach (Component c in prefab.GetComponents<MonoBehaviour>())
		{
			FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null || !f.FieldType.IsArray && !f.FieldType.IsGenericType) continue;
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
			IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(t));
			for (int i = 0; i < count; i++)
			{
				GameObject go = (holder == null ? prefab.Find(field + i) : null)?.gameObject ?? EngineLoop.SceneObject(field + i, holder ?? prefab);
				if (component != null) go.AddComponent(component);
				items.Add(t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t));
			}
			if (f.FieldType.IsArray)
			{
				Array a = Array.CreateInstance(t, count);
				items.CopyTo(a, 0);
				f.SetValue(c, a);
			}
			else f.SetValue(c, items);
		}
	}

	static IEnumerable<KeyValuePair<string, Type>> PrefabClasses()
	{
		foreach (Type t in typeof(PanelManagerCtrl).Assembly.GetTypes())
		{
			if (!t.IsSubclassOf(typeof(MonoBehaviour)) || t.IsAbstract || !t.Name.StartsWith("Panel_")) continue;
			string name = t.Name.Substring("Panel_".Length);
			if (!s_Exceptions.ContainsKey(name + "_Panel")) yield return new KeyValuePair<string, Type>(name + "_Panel", t);
			if (!s_Exceptions.ContainsKey(name + "_Dlg")) yield return new KeyValuePair<string, Type>(name + "_Dlg", t);
		}
		foreach (var e in s_Exceptions) yield return e;
	}

	// a battle level: its camera, prefabs, game, UI and player creator (and the tutorial on the tutorial level)
	public static void LoadLevel(string name)
	{
		if (name == ResourceManager.EmptyLevel) return;
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<GameCamera>();
		GamePrefabs prefabs = new GameObject("GamePrefabs").AddComponent<GamePrefabs>();
		Transform assets = EngineLoop.SceneObject("(prefabs)", prefabs.transform).transform;
		assets.gameObject.SetActive(false);
		FillList(prefabs.transform, "healthBarPrefab", 2, typeof(IngameHealthBar), assets);
		FillList(prefabs.transform, "GObjectPrefabs", Enum.GetValues(typeof(TheGate.GObject.GO_TYPE)).Length, typeof(GObjectUnity), assets);
		FillList(prefabs.transform, "PickObjectPrefabs", 3, typeof(PickObject), assets);
		int[] drops = { 99999, 40001, 40002 }; // coin, card or equipment, other item: the ids the drop counter (IngameDropItem) counts
		for (int i = 0; i < drops.Length; i++)
		{
			PickObject drop = prefabs.PickObjectPrefabs[i].GetComponent<PickObject>();
			drop.itemId = drops[i];
			drop.m_PickType = (PickObject.PickObj_Type)i;
		}
		// a clip set for each model's rig, the part of the model's name after its '_'
		prefabs.AnimGroups = DataManager.Instance.ModelData.Values.Select(m => m.Name.Substring(m.Name.IndexOf('_') + 1)).Distinct()
			.Select(g => new GamePrefabs.AnimationGroup { GroupName = g, clips = Enum.GetNames(typeof(GamePrefabs.AnimationGroup.ClipType))
				.Select(c => new AnimationClip { name = g + c.Substring("Clip".Length) }).ToArray() }).ToArray();
		GameObject game = new GameObject("MainGameUnity");
		game.SetActive(false);
		if (name == "Tutorial") game.AddComponent<Tutorial>();
		game.AddComponent<MainGameUnity>();
		game.SetActive(true);
		// GameUI's prefab: the hint arrow beside it, its skill buttons (in the group auto hides) and its win effect
		GameObject ui = new GameObject("GameUI");
		ui.SetActive(false);
		ui.AddComponent<ComeoutHintArrow>();
		ui.AddComponent<GameUI>();
		FillList(ui.transform, "m_SkillItems", 16, null, ui.transform.Find("m_SkillGroup"));
		FillList(ui.transform, "m_WinVFX", 1);
		FillList(ui.transform.Find("m_ElementGage"), "m_Items", 4);
		FillList(ui.transform.Find("m_ElementGage"), "m_ButtonVFX", 4);
		FillList(ui.transform, "m_BlackBorder", 2);
		// the boss hint sits in a group the boss effect switches
		Group(ui.transform, "m_BossHint", "BossHintGroup");
		ui.SetActive(true);
		new GameObject("PlayerCreatorUnity").AddComponent<PlayerCreatorUnity>();
	}

	// the panels and dialogs on the screen: those of the panel manager that are active and not moved out of view;
	// then the other active scene roots (the battle's GameUI, the Brabevik frame, ...; a tool's scene has only these)
	static IEnumerable<Transform> OpenScreens()
	{
		PanelManagerCtrl ctrl = Object.FindObjectsOfType<PanelManagerCtrl>().FirstOrDefault();
		Transform root = ctrl == null ? null : ctrl.transform;
		for (int i = 0; root != null && i < root.childCount; i++)
		{
			Transform t = root.GetChild(i);
			if (t.gameObject.activeInHierarchy && t.localPosition.magnitude < 1000 && ctrl.m_MenuPanels.Concat(ctrl.m_MenuDialogs).Any(p => p.name == t.name)) yield return t;
		}
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
			if (t.parent == null && t != root) yield return t;
	}

	// not moved out of view, as the game hides an object by moving it to x -3000
	static bool Shown(Component c)
	{
		for (Transform t = c.transform; t != null; t = t.parent)
			if (t.localPosition.x <= -3000) return false;
		return true;
	}

	// the object of that name (or path below a named object, as a row's button Item001/m_Btn) on the screen (the topmost screen
	// first, the other roots after), else the button whose label reads so
	static GameObject Find(string name)
	{
		Transform[] screens = OpenScreens().Reverse().OrderBy(t => t.parent == null).ToArray();
		string[] path = name.Split('/');
		foreach (Transform screen in screens)
			foreach (Transform t in screen.GetComponentsInChildren<Transform>().Where(Shown))
				if (Named(t, path)) return t.gameObject;
		foreach (Transform screen in screens)
			foreach (NGUILabel label in screen.GetComponentsInChildren<NGUILabel>().Where(Shown))
				for (Transform t = label.transform; label.text == name && t != screen; t = t.parent)
					if (t.GetComponents<XUIButton>().Length > 0) return t.gameObject;
		Console.WriteLine("no " + name + " on the screen");
		return null;
	}

	static bool Named(Transform t, string[] path)
	{
		for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
			if (t == null || t.name != path[i]) return false;
		return true;
	}

	static void Click(string[] words)
	{
		GameObject go = words.Length > 1 ? Find(string.Join(" ", words.Skip(1))) : null; // a label may be more than one word
		if (go != null && go.transform.GetComponents<XUIButton>().All(b => b.isEnabled)) // a disabled button's collider is off: it takes no click
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	static void Type(string[] words)
	{
		GameObject go = words.Length > 1 ? Find(words[1]) : null;
		NGUIInput input = go == null ? null : go.transform.GetComponents<NGUIInput>().FirstOrDefault(); // as it is: a blank object would supply one
		if (input != null) { input.text = words.Length > 2 ? words[2] : ""; input.Submit(); } // typed in, then the keyboard's return
		else if (go != null) Console.WriteLine(words[1] + " is no input");
	}

	// each screen's labels with their text, then what can be tapped: the objects with an enabled behaviour that takes OnClick
	// (a checkbox with its state)
	static void PrintScreen()
	{
		foreach (Transform screen in OpenScreens())
		{
			NGUILabel[] labels = screen.GetComponentsInChildren<NGUILabel>().Where(l => !string.IsNullOrEmpty(l.text) && Shown(l)).ToArray();
			Transform[] buttons = screen.GetComponentsInChildren<Transform>().Where(t => Shown(t) && t.GetComponents<MonoBehaviour>().Any(b => b.enabled
				&& b.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes) != null)).ToArray();
			if (screen.parent == null && labels.Length + buttons.Length == 0) continue; // a root with nothing to see or tap
			Console.WriteLine(screen.name);
			foreach (NGUILabel label in labels)
				Console.WriteLine("  " + label.name + ": " + label.text);
			foreach (Transform button in buttons)
			{
				NGUICheckbox checkbox = button.GetComponents<NGUICheckbox>().FirstOrDefault();
				Console.WriteLine("  [" + button.name + "]" + (checkbox == null ? "" : checkbox.isChecked ? " on" : " off"));
			}
		}
	}
}
