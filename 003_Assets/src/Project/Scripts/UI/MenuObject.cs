/*
 * Acts as a scene-wide relay between incoming game results and the UI. Callers invoke its On_
 * methods, and each one forwards its arguments unchanged to a matching event or public delegate
 * that panels subscribe to. Most relays only check for a subscriber and invoke it, so raising one
 * with no subscriber does nothing. A few carry logic: login success sets the LogIn and
 * ServerConnected flags, combat start chooses and loads a scene, and logout resets player state
 * and then, through a popup callback, returns the UI to the start panel. The static Instance is
 * set only in Awake, so it is null until this component has awoken.
 */
using UnityEngine;
using System.Collections.Generic;

using TheGate;
using static TheGate.Agent;
using static TheGate.MainGame;

public class MenuObject : MonoBehaviour
{
    /// <summary>
    /// Set to the most recently awoken MenuObject. If a second copy wakes, it replaces the first,
    /// and nothing in this class sets it back to null.
    /// </summary>
    public static MenuObject Instance;

    /// <summary>
    /// LogIn becomes true in On_UserLoginOK and false only when the lost-connection popup closes.
    /// DoLoginOut reads it to decide whether to raise onLogOut and show that popup. ServerConnected
    /// below is set true at the same moment on login but is cleared at the start of DoLoginOut. So
    /// while the popup is open, ServerConnected is false and LogIn is still true.
    /// </summary>
    [HideInInspector]
    public bool LogIn;

    //是否與Server連上
    [HideInInspector]
    public bool ServerConnected = false;


    /// <summary>
    /// Members declared with the event keyword can be invoked only from inside MenuObject. Outside
    /// code can only add or remove handlers and must go through the matching On_ method to raise
    /// them. Several members further down omit the keyword and are plain delegate fields instead.
    /// </summary>
    public event on_GetBossList onGetBossList;
    public event on_BossOverNotify onBossOverNotify;
    public event on_RequestBossLeaderboardOK onRequestBossLeaderboardOK;
    public event on_GetLeaderboardDetailInfoResult onGetLeaderboardDetailInfoResult;
    public event on_UpdateCurrentBossEvent onUpdateCurrentBossEvent;
    public event on_UpdateBossRandNum onUpdateBossRandNum;
    /// <summary>
    /// This event and the next reuse on_UpdateBossRandNum, whose parameter is named rank. The int
    /// they carry is whatever the raising relay passes: a rate for this one and a revenge score for
    /// the next. The delegate's parameter name does not describe their values.
    /// </summary>
    public event on_UpdateBossRandNum onUpdateBossRandNumRate;
    public event on_UpdateBossRandNum onUpdateBossRevengeScore;

    public event on_RequestWorldBossLeaderboardOK onRequestWorldBossLeaderboardOK;
    public event on_RequestWorldBossRankResult onRequestWorldBossRankResult;

    public event voidDelegate onUserLoginOK;
    public event on_UserLoginStatus onUserLoginStatus;

    public event voidDelegate onMoneyUpdate;
    public event voidDelegate onCrystalUpdate;
    public event voidDelegate onEnergyUpdate;
    public event voidDelegate onBossEnergUpdate;
    public event voidDelegate onExpUpdate;
    public event voidDelegate OnUpdatePvpLeftNum;

    public event OnNotifyItemDestroy onNotifyItemDestroy;
    public event voidDelegate onBagUpdate;
    /// <summary>
    /// These are public delegate fields, not events. Outside code may invoke them directly,
    /// bypassing the On_ relays. Assigning with = instead of += replaces every handler already
    /// attached.
    /// </summary>
    public on_SwapItem onEquipItem;
    public on_SwapItem onUnequipItem;
    public on_SwapItem onSwapItem;
    public on_DestroyItem onDestroyItem;
    public on_LevelUpSkill onLevelUpSkill;
    public voidDelegate onEquipCardSkill;
    public on_LevelUpCardOK onLevelUpCardOK;
    public event voidDelegate onUpdateCollection;
    public event voidDelegate onCardEnhanceOK;
    public event voidDelegate onCardEvolveOK;
    public event voidDelegate onBuyItemOK;
    public event OnSellItemOK onSellItemOK;
    public event voidDelegate onUseItemOK;
    public event voidDelegate onUpdateTrainingNum;
    public event voidDelegate onUpdateTicket;

    public event on_CreateSmallGameOK onCreateSmallGameOK;
    public event voidDelegate onEndSmallGame;
    public event on_FlipCardResult onFilpCardResult;

    public event on_OnCombatStart onCombatStart;
    public event on_KillBossResultIsFailed OnKillBossResultIsFailed;
    public event on_AddNewBossNotify OnAddNewBossNotify;

    public event voidDelegate onCombatStartFailed;
    public event on_MatchStart onMatchStart;
    public event on_MatchEnd onMatchEnd;

    public event on_ShopUpdate onShopUpdate;
    public event on_GachaOK onGachaOK;
    public event voidDelegate onUpdateVIPinfo;
    public event voidDelegate onShowVip;
    public event on_BuyVIPResult onBuyVIPResult;
    public event voidDelegate onUpdateExtend;
    public event voidDelegate onNicknameUpdate;
    public event voidDelegate onChargeOK;

    public event on_changeGachaAck onChangeGachaAck;
    public event on_UpdateGachaInfo onUpdateGachaInfo;
    public event on_UpdateBoxGachaInfo onUpdateBoxGachaInfo;

    public event on_LevelUpSkillResultFail onLevelUpSkillResultFail;

    public event voidDelegate onCreatePVPRoom;
    public event on_FindOpponent onFindOpponent;
    public event on_BattleReportUpdate onNewAttackBattleReport;
    public event on_BattleReportUpdate onNewDefenceBattleReport;
    public event voidDelegate onAttackBattleReportUpdate;
    public event voidDelegate onDefenceBattleReportUpdate;
    public event voidDelegate onPlayerRankUpdate;
    public event voidDelegate onSkipPVPCooldown;

    public event on_GetLeaderboardPlayerList onGetLeaderboardList;

    public event voidDelegate onUpdateFriend;
    public event voidDelegate onUpdateFriendPoint;
    public event on_GetPlayerList onGetRandomFriendList;
    public event on_FriendUpdate onAddFriend;
    public event on_FriendUpdate onRemoveFriend;
    public event on_FriendUpdate onRemoveApplicant;
    public event on_FriendUpdate onFriendCooldownUpdate;
    public event on_ApplyFriendResult onApplyFriendResult;

    public event voidDelegate onSendMailOK;
    public event voidDelegate onMailUpdate;
    public event on_MailUpdate onDeleteMail;
    public event on_MailUpdate onGetMailItem;
    public event on_MailUpdate onNewMail;

    public event on_EventLeaderboardList onGetEventLeaderboardList;

    /// <summary>
    /// Another run of plain delegate fields mixed with events. The same = versus += caution applies
    /// to each member without the event keyword.
    /// </summary>
    public on_GetEventRank onGetEventRank;
    public on_GetEventData onGetEventData;
    public on_UpdateAchievement onUpdateAchievement;
    public on_GetDayOnlineReward onGetDayOnlineReward;
    public voidDelegate onUpdateDayOnlineReward;
    public event On_dayRewardRandomItemOK OndayRewardRandomItemOK;
    public voidDelegate OnTakeAllDayRewarItemAck;

    public On_MissionControlInfoUpdate OnMissionControlInfoUpdate;
    public event voidDelegate onMissionUpdate;
    public on_GetCurrentMission onGetCurrentMission;
    public On_AcceptMission onAcceptMission;

    public voidDelegate onInviteOK;
    public voidDelegate onInviteCountUpdate;

    public event on_LevelupEquipResult onLevelupEquipResult;

    public on_EquipmentEquipOK onEquipmentEquipOK;

    public event on_splitComposeAck onSplitComposeAck;
    public event voidDelegate on_splitComposeAckFail;

    public event on_SearchClanList onSearchClanList;
    public event on_ClanUpdate onClanUpdate;
    public event voidDelegate onClanApplicant;
    public event clanMemberDel onClanNewMember;
    public event clanMemberDel onClanRemoveMember;
    public event clanMemberDel onClanUpdateMember;
    public event voidDelegate onClanUpdateMemberJob;
    public event clanMemberInfoUpdate onClanMemberInfoUpdate;
    public event voidDelegate onClanCreate;
    public event voidDelegate onClanRequestPass;
    public event voidDelegate onClanQuit;
    public event voidDelegate onClanQuestUpdate;
    public event voidDelegate onClanLevelUp;
    public event voidDelegate onClanDonateLevelUp;
    public event on_RequestClanMarket onRequestClanMarket;
    public event on_GuildAuctionItemNewPrice onGuildAuctionItemNewPrice;
    public event on_RequestClanHistory onRequestClanHistory;
    public event on_ClanDesUpdate onClanDesUpdate;
    public event on_ClanPveLeaderBoardRequestOk onClanPveLeaderBoardRequestOk;

    public event voidDelegate onUpdatePvpMoney;

    public event on_WakeCardResult onWakeCardResult;

    public event on_ClosePanel onClosePanel;

    public event on_ResetPveMapCountResult onResetPveMapCountResult;
    public event voidDelegate onUpdateMonthCardLeftDay;
    public event voidDelegate onUpdateHonor;
    public event on_RequestLostShopResult onRequestLostShopResult;
    public event voidDelegate onBuyLostShopItemResult;
    public event on_UnlockLostShopResult onUnlockLostShopResult;

    public event on_RequestVIPShopResult onRequestVIPShopResult;
    public event voidDelegate onBuyVIPShopItemResult;
    public event on_UnlockVIPShopResult onUnlockVIPShopResult;
    public event voidDelegate onUpdateArena;
    public event on_RequestArenaShopResult onRequestArenaResult;
    public event voidDelegate onBuyArenaShopItemResult;
    public event on_UnlockArenaShopResult onUnlockArenaShopResult;

    public event voidDelegate onSendLostIslandData;
    public event voidDelegate onStartIslandGameResult;
    public event OnCreateIslandGameOk onCreateIslandGameOk;
    public event voidDelegate onResetLostIslandResultOK;

    public event voidDelegate onUpdateTodayHot;

    public event voidDelegate onUpdateEnergy;

    public event on_ExchangeSuperRareCardResult onExchangeSuperRareCardResult;
    public event voidDelegate onCloseSearchDlg;

    public event voidDelegate onAdvanceCard;

    public event on_ChatMessage onChatMessage;
    public event voidDelegate onClosePop;
    public event voidDelegate onLogOut;
    public event voidDelegate onConnectServerFailed;
    /// <summary>
    /// Runs before any other code can reach this object through Instance. It also forces
    /// Time.timeScale back to 1, so a scale left at any other value is restored whenever this
    /// component wakes.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        Time.timeScale = 1f;
    }

    /// <summary>
    /// Plain voidDelegate fields declared among the methods. Each is raised with no arguments by
    /// its own relay further down.
    /// </summary>
    public voidDelegate OnNoEnoughCoin;
    public voidDelegate OnNoEnoughGold;
    public voidDelegate onUpdateTutorialState;
    public voidDelegate onGetSendHopeEveryDayAck;

    //----------------------------------------------------
    public void On_GetBossList(mapBossInfo bossMap)
    {
        // Every relay follows this shape. The null check skips the call when nothing is
        // subscribed; otherwise the multicast delegate calls each handler in the order it was
        // added. If a handler throws, later handlers are not called and the exception propagates
        // to the caller of the relay.
        if (onGetBossList != null)
            onGetBossList(bossMap);
    }

    public void On_BossOverNotify(long bossID)
    {
        if (onBossOverNotify != null)
            onBossOverNotify(bossID);
    }

    /// <summary>
    /// The leaderboard type is passed through so one subscriber can serve several boards and tell
    /// them apart. World-boss results use a separate event with the same parameter list.
    /// </summary>
    public void On_RequestBossLeaderboardOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos leadboard)
    {
        if (onRequestBossLeaderboardOK != null)
            onRequestBossLeaderboardOK(leaderboardType, leadboard);
    }

    public void On_GetLeaderboardDetailInfoResult(SLeaderBoardDetailInfo leaderboardDetailInfo)
    {
        if (onGetLeaderboardDetailInfoResult != null)
            onGetLeaderboardDetailInfoResult(leaderboardDetailInfo);
    }

    public void On_UpdateCurrentBossEvent(SEventData eventData, bool isValid)
    {
        if (onUpdateCurrentBossEvent != null)
            onUpdateCurrentBossEvent(eventData, isValid);
    }

    public void On_UpdateBossRandNum(int rank)
    {
        if (onUpdateBossRandNum != null)
            onUpdateBossRandNum(rank);
    }

    public void On_UpdateBossRandNumRate(int trate)
    {
        if (onUpdateBossRandNumRate != null)
            onUpdateBossRandNumRate(trate);
    }

    public void On_UpdateBossRevengeScore(int trate)
    {
        if (onUpdateBossRevengeScore != null)
            onUpdateBossRevengeScore(trate);
    }

    public void On_RequestWorldBossLeaderboardOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos leadboard)
    {
        if (onRequestWorldBossLeaderboardOK != null)
            onRequestWorldBossLeaderboardOK(leaderboardType, leadboard);
    }

    public void On_RequestWorldBossRankResult(long bossDBID, int rank)
    {
        if (onRequestWorldBossRankResult != null)
            onRequestWorldBossRankResult(bossDBID, rank);
    }

    //玩家已登入
    public void On_UserLoginOK()
    {
        // Both flags are set before subscribers run, so any onUserLoginOK handler already sees
        // LogIn and ServerConnected as true.
        LogIn = true;
        ServerConnected = true;

        if (onUserLoginOK != null)
            onUserLoginOK();
    }

    /// <summary>
    /// Forwards the status string as received. Unlike On_UserLoginOK, it changes no flag.
    /// </summary>
    public void On_UserLoginStatus(string status)
    {
        if (onUserLoginStatus != null)
            onUserLoginStatus(status);
    }

    public void On_MoneyUpdate()
    {
        if (onMoneyUpdate != null)
            onMoneyUpdate();
    }

    public void On_CrystalUpdate()
    {
        if (onCrystalUpdate != null)
            onCrystalUpdate();
    }

    public void On_EnergyUpdate()
    {
        if (onEnergyUpdate != null)
            onEnergyUpdate();
    }

    public void On_BossEnergUpdate()
    {
        if (onBossEnergUpdate != null)
            onBossEnergUpdate();
    }

    public void On_ExpUpdate()
    {
        if (onExpUpdate != null)
            onExpUpdate();
    }

    public void On_UpdatePvpLeftNum()
    {
        if (OnUpdatePvpLeftNum != null)
            OnUpdatePvpLeftNum();
    }

    //通知有背包物品被刪除
    public void On_NotifyItemDestroy(byte bagID, int slot)
    {
        // The byte bag ID and int slot are forwarded untouched, as a pair identifying which bag
        // entry was removed.
        if (onNotifyItemDestroy != null)
            onNotifyItemDestroy(bagID, slot);
    }

    public void On_BagUpdate()
    {
        if (onBagUpdate != null)
            onBagUpdate();
    }

    /// <summary>
    /// Raises the plain delegate onEquipItem. It shares the on_SwapItem type with onUnequipItem and
    /// onSwapItem, so the two ints are read by the event that carries them: bag and equip slots
    /// here, source and destination slots in On_SwapItem.
    /// </summary>
    public void On_EquipItem(int bagSlot, int equipSlot)
    {
        if (onEquipItem != null)
            onEquipItem(bagSlot, equipSlot);
    }

    public void On_UnequipItem(int bagSlot, int equipSlot)
    {
        if (onUnequipItem != null)
            onUnequipItem(bagSlot, equipSlot);
    }

    public void On_SwapItem(int srcSlot, int dstSlot)
    {
        if (onSwapItem != null)
            onSwapItem(srcSlot, dstSlot);
    }

    public void On_DestroyItem(int bagSlot)
    {
        if (onDestroyItem != null)
            onDestroyItem(bagSlot);
    }

    public void On_LevelUpSkill(int skillID)
    {
        if (onLevelUpSkill != null)
            onLevelUpSkill(skillID);
    }

    public void On_EquipCardSkill()
    {
        if (onEquipCardSkill != null)
            onEquipCardSkill();
    }

    public void On_LevelUpCardOK(int totalExp)
    {
        if (onLevelUpCardOK != null)
            onLevelUpCardOK(totalExp);
    }

    public void On_UpdateCollection()
    {
        if (onUpdateCollection != null)
            onUpdateCollection();
    }

    public void On_CardEnhanceOK()
    {
        if (onCardEnhanceOK != null)
            onCardEnhanceOK();
    }

    public void On_CardEvolveOK()
    {
        if (onCardEvolveOK != null)
            onCardEvolveOK();
    }

    public void On_BuyItemOK()
    {
        if (onBuyItemOK != null)
            onBuyItemOK();
    }

    /// <summary>
    /// Despite the OK in the name, the argument is an EServerErrorType, passed on as is.
    /// Subscribers receive the result code and branch on it themselves.
    /// </summary>
    public void On_SellItemOK(EServerErrorType reason)
    {
        if (onSellItemOK != null)
            onSellItemOK(reason);
    }

    public void On_UseItemOK()
    {
        if (onUseItemOK != null)
            onUseItemOK();
    }

    public void On_UpdateTrainingNum()
    {
        if (onUpdateTrainingNum != null)
            onUpdateTrainingNum();
    }

    public void On_UpdateTicket()
    {
        if (onUpdateTicket != null)
            onUpdateTicket();
    }

    public void On_CreateSmallGameOK(ESmallGameType gameType, vectorInt cardList)
    {
        if (onCreateSmallGameOK != null)
            onCreateSmallGameOK(gameType, cardList);
    }

    public void On_EndSmallGame()
    {
        if (onEndSmallGame != null)
            onEndSmallGame();
    }

    /// <summary>
    /// The handler field is spelled onFilpCardResult. The ushort CardIndex is forwarded together
    /// with the result ID and the EFlipCardResult flag.
    /// </summary>
    public void On_FlipCardResult(ushort CardIndex, int resultID, EFlipCardResult resultFlag)
    {
        if (onFilpCardResult != null)
            onFilpCardResult(CardIndex, resultID, resultFlag);
    }

    //進入副本
    public void On_OnCombatStart(int mapID, int type, SBattlefieldReplyInfo _replay = null)
    {
        // The waiting indicator is hidden before any scene load starts, whichever branch runs.
        PanelManagerCtrl.HideWait();
        // mapID selects the scene. -1 loads Tutorial and fades in Ingame_Panel, 0 loads PVPArena,
        // and any other value looks up that level's BundleName. Only the last two branches record
        // the map through Panel_Quest.SetLastMapID, so a tutorial start leaves the last map
        // unchanged. Every branch passes false as the second LoadScene argument and passes type
        // and _replay through unchanged.
        if (mapID == -1)
        {
            Loading.LoadScene("Tutorial", false, type, _replay);
            PanelManagerCtrl.BringIn("Ingame_Panel", SwitchType.Fade);
        }
        else if (mapID == 0)
        {
            Loading.LoadScene("PVPArena", false, type, _replay);
            Panel_Quest.SetLastMapID(mapID);
        }
        else
        {
            Debug.Log("mapID:" + mapID);
            // For a level whose BundleName is null or empty, the load falls back to PVPArena while
            // still recording mapID. For example, mapID 5 with an empty BundleName loads PVPArena
            // and then calls SetLastMapID(5).
            string map = DataManager.Instance.LevelData[mapID].BundleName;
            // Testing null and string.Empty together matches string.IsNullOrEmpty.
            if (map != null && map != string.Empty)

                Loading.LoadScene(map, false, type, _replay);

            else
                Loading.LoadScene("PVPArena", false, type, _replay);

            Panel_Quest.SetLastMapID(mapID);
        }
        // Runs after the load request in all three branches and before subscribers are raised.
        // onCombatStart receives only mapID, not type or the replay info.
        NGUITools.SetActive(PanelManagerCtrl.Instance.m_BGObject, false); //进入游戏后背景图隐藏

        if (onCombatStart != null)
            onCombatStart(mapID);
    }

    public void On_KillBossResultIsFailed(EServerErrorType result)
    {
        if (OnKillBossResultIsFailed != null)
            OnKillBossResultIsFailed(result);
    }

    public void On_AddNewBossNotify(SBossInfo bossInfo)
    {
        if (OnAddNewBossNotify != null)
            OnAddNewBossNotify(bossInfo);
    }

    //進入副本失敗
    public void On_CombatStartFailed()
    {
        // Only relays the failure. Unlike On_OnCombatStart, it does not call
        // PanelManagerCtrl.HideWait, so any subscriber that needs the indicator gone handles that
        // itself.
        if (onCombatStartFailed != null)
            onCombatStartFailed();
    }

    public void On_MatchStart(int id, int difficult)
    {
        if (onMatchStart != null)
            onMatchStart(id, difficult);
    }

    /// <summary>
    /// Dictionary and List are reference types, so every subscriber receives the same reward,
    /// equipment and card collections. A handler that modifies them changes what later handlers
    /// see.
    /// </summary>
    public void On_MatchEnd(bool win, Dictionary<int, int> reward, List<EquipmentInfo> Equiplist, List<CardInfo> cardlist, int exp)
    {
        if (onMatchEnd != null)
            onMatchEnd(win, reward, Equiplist, cardlist, exp);
    }

    public void On_ShopUpdate(vectorShopItemInfos vectorShopItem)
    {
        if (onShopUpdate != null)
            onShopUpdate(vectorShopItem);
    }

    public void On_GachaOK(vectorInt itemList)
    {
        if (onGachaOK != null)
            onGachaOK(itemList);
    }

    public void On_UpdateVIPinfo()
    {
        if (onUpdateVIPinfo != null)
            onUpdateVIPinfo();
    }
    /// <summary>
    /// Unlike the On_ relays, ShowVip takes no arguments and simply raises onShowVip for whichever
    /// panels listen.
    /// </summary>
    public void ShowVip()
    {
        if (onShowVip != null)
            onShowVip();
    }
    public void On_BuyVIPResult(int month, EServerErrorType result)
    {
        if (onBuyVIPResult != null)
            onBuyVIPResult(month, result);
    }

    public void On_UpdateExtend()
    {
        if (onUpdateExtend != null)
            onUpdateExtend();
    }

    public void On_NicknameUpdate()
    {
        if (onNicknameUpdate != null)
            onNicknameUpdate();
    }

    public void On_ChargeOK()
    {
        if (onChargeOK != null)
            onChargeOK();
    }

    public void On_changeGachaAck(int num)
    {
        if (onChangeGachaAck != null)
            onChangeGachaAck(num);
    }

    /// <summary>
    /// The four ints are forwarded in the order cardNum, rate, money, moneyType.
    /// On_UpdateBoxGachaInfo below puts money before rate, so the two events differ in argument
    /// order.
    /// </summary>
    public void On_UpdateGachaInfo(int cardNum, int rate, int money, int moneyType)
    {
        if (onUpdateGachaInfo != null)
            onUpdateGachaInfo(cardNum, rate, money, moneyType);
    }
    public void On_UpdateBoxGachaInfo(mapIntInt ActivityCardMap, mapIntInt NotActivityCardMap, int money, int rate)
    {
        if (onUpdateBoxGachaInfo != null)
            onUpdateBoxGachaInfo(ActivityCardMap, NotActivityCardMap, money, rate);
    }


    public void On_LevelUpSkillResultFail(EServerErrorType result)
    {
        if (onLevelUpSkillResultFail != null)
            onLevelUpSkillResultFail(result);
    }

    public void On_CreatePVPRoom()
    {
        if (onCreatePVPRoom != null)
            onCreatePVPRoom();
    }


    /// <summary>
    /// onFindOpponent uses its own parameterless type, on_FindOpponent, rather than voidDelegate.
    /// </summary>
    public void On_FindOpponent()
    {
        if (onFindOpponent != null)
            onFindOpponent();
    }
    public void On_NewAttackBattleReport(long ID)
    {
        if (onNewAttackBattleReport != null)
            onNewAttackBattleReport(ID);
    }

    public void On_NewDefenceBattleReport(long ID)
    {
        if (onNewDefenceBattleReport != null)
            onNewDefenceBattleReport(ID);
    }

    public void On_AttackBattleReportUpdate()
    {
        if (onAttackBattleReportUpdate != null)
            onAttackBattleReportUpdate();
    }

    public void On_DefenceBattleReportUpdate()
    {
        if (onDefenceBattleReportUpdate != null)
            onDefenceBattleReportUpdate();
    }

    public void On_PlayerRankUpdate()
    {
        if (onPlayerRankUpdate != null)
            onPlayerRankUpdate();
    }

    public void On_SkipPVPCooldown()
    {
        if (onSkipPVPCooldown != null)
            onSkipPVPCooldown();
    }

    public void On_GetLeaderboardList(ELeaderboardType leaderboardType, List<PlayerInfo> playerlist)
    {
        if (onGetLeaderboardList != null)
            onGetLeaderboardList(leaderboardType, playerlist);
    }

    public void On_UpdateFriend()
    {
        if (onUpdateFriend != null)
            onUpdateFriend();
    }

    public void On_UpdateFriendPoint()
    {
        if (onUpdateFriendPoint != null)
            onUpdateFriendPoint();
    }

    public void On_GetRandomFriendList(List<PlayerInfo> playerlist)
    {
        if (onGetRandomFriendList != null)
            onGetRandomFriendList(playerlist);
    }

    public void On_AddFriend(string charaID)
    {
        if (onAddFriend != null)
            onAddFriend(charaID);
    }

    public void On_RemoveFriend(string charaID)
    {
        if (onRemoveFriend != null)
            onRemoveFriend(charaID);
    }

    public void On_RemoveApplicant(string charaID)
    {
        if (onRemoveApplicant != null)
            onRemoveApplicant(charaID);
    }

    public void On_FriendCooldownUpdate(string charaID)
    {
        if (onFriendCooldownUpdate != null)
            onFriendCooldownUpdate(charaID);
    }

    public void On_ApplyFriendResult(EServerErrorType result)
    {
        if (onApplyFriendResult != null)
            onApplyFriendResult(result);
    }

    public void On_SendMailOK()
    {
        if (onSendMailOK != null)
            onSendMailOK();
    }

    public void On_MailUpdate()
    {
        if (onMailUpdate != null)
            onMailUpdate();
    }

    /// <summary>
    /// Raises onDeleteMail. This event, onGetMailItem and onNewMail share on_MailUpdate, and each
    /// passes only the mail ID.
    /// </summary>
    public void On_DeleteMailOK(long mailID)
    {
        if (onDeleteMail != null)
            onDeleteMail(mailID);
    }

    public void On_GetMailItem(long mailID)
    {
        if (onGetMailItem != null)
            onGetMailItem(mailID);
    }

    public void On_RecvNewMail(long mailID)
    {
        if (onNewMail != null)
            onNewMail(mailID); ;
    }

    public void On_GetEventLeaderboardList(ELeaderboardType leaderboardType, List<PlayerInfo> playerlist)
    {
        if (onGetEventLeaderboardList != null)
            onGetEventLeaderboardList(leaderboardType, playerlist);
    }

    public void On_GetEventRank(int rank)
    {
        if (onGetEventRank != null)
            onGetEventRank(rank);
    }

    public void On_GetEventData(SEventData data, vectorEventPointReward eventRewardData, bool isValid)
    {
        if (onGetEventData != null)
            onGetEventData(data, eventRewardData, isValid);
    }

    public void On_UpdateAchievement()
    {
        if (onUpdateAchievement != null)
            onUpdateAchievement();
    }

    public void On_GetDayOnlineReward(int id)
    {
        if (onGetDayOnlineReward != null)
            onGetDayOnlineReward(id);
    }

    public void On_UpdateDayOnlineReward()
    {
        if (onUpdateDayOnlineReward != null)
            onUpdateDayOnlineReward();
    }

    public void On_DayRewardRandomItemOK(mapIntInt itemResultMap)
    {
        if (OndayRewardRandomItemOK != null)
            OndayRewardRandomItemOK(itemResultMap);
    }

    public void On_TakeAllDayRewarItemAck()
    {
        if (OnTakeAllDayRewarItemAck != null)
            OnTakeAllDayRewarItemAck();
    }

    /// <summary>
    /// OnMissionControlInfoUpdate is a plain delegate field, so anything holding Instance can also
    /// replace or invoke it directly.
    /// </summary>
    public void On_SMissionControlInfoUpdate(SMissionControlInfo missionControl)
    {
        if (OnMissionControlInfoUpdate != null)
            OnMissionControlInfoUpdate(missionControl);
    }

    public void On_MissionUpdate()
    {
        if (onMissionUpdate != null)
            onMissionUpdate();
    }

    public void On_GetCurrentMission(mapMissionControl missionMap)
    {
        if (onGetCurrentMission != null)
            onGetCurrentMission(missionMap);
    }

    /// <summary>
    /// Forwards the long mission database ID to onAcceptMission, another plain delegate field.
    /// </summary>
    public void On_AcceptMissionR(long missionDBID)
    {
        if (onAcceptMission != null)
            onAcceptMission(missionDBID);
    }

    public void On_InviteOK()
    {
        if (onInviteOK != null)
            onInviteOK(); ;
    }

    public void On_InviteCountUpdate()
    {
        if (onInviteCountUpdate != null)
            onInviteCountUpdate();
    }

    public void On_LevelupEquipResult(EServerErrorType result, byte srcbagID, int srcslot, int equipslot)
    {
        if (onLevelupEquipResult != null)
            onLevelupEquipResult(result, srcbagID, srcslot, equipslot);
    }

    public void On_EquipmentEquipOK(int cardBagID, int cardBagSlot, int equipBagSlot, int equipslot)
    {
        if (onEquipmentEquipOK != null)
            onEquipmentEquipOK(cardBagID, cardBagSlot, equipBagSlot, equipslot);
    }

    /// <summary>
    /// slot arrives here as a uint, unlike the int slots elsewhere, and is forwarded unchanged with
    /// the byte bag ID.
    /// </summary>
    public void On_splitComposeAck(byte bagID, uint slot)
    {
        if (onSplitComposeAck != null)
            onSplitComposeAck(bagID, slot);
    }

    /// <summary>
    /// The failure event carries no arguments, so a subscriber learns only that the split or
    /// compose did not succeed.
    /// </summary>
    public void On_splitComposeAckFail()
    {
        if (on_splitComposeAckFail != null)
            on_splitComposeAckFail();
    }

    public void On_SearchClanList(List<GuildInfo> clanList)
    {
        if (onSearchClanList != null)
            onSearchClanList(clanList);
    }

    /// <summary>
    /// Hands the player's own guild property and the full member vector to subscribers in one call.
    /// Single-member changes come through the relays below.
    /// </summary>
    public void On_ClanUpdate(GuildProperty SelfClanInfo, vectorGuildMemberInfos MemberDataInfos)
    {
        if (onClanUpdate != null)
            onClanUpdate(SelfClanInfo, MemberDataInfos);
    }

    public void On_ClanApplicant()
    {
        if (onClanApplicant != null)
            onClanApplicant();
    }

    /// <summary>
    /// New, removed and updated members share clanMemberDel, so one handler method can be attached
    /// to all three events.
    /// </summary>
    public void On_ClanNewMember(GuildMemberInfo member)
    {
        if (onClanNewMember != null)
            onClanNewMember(member);
    }

    public void On_ClanRemoveMember(GuildMemberInfo member)
    {
        if (onClanRemoveMember != null)
            onClanRemoveMember(member);
    }

    public void On_ClanUpdateMember(GuildMemberInfo member)
    {
        if (onClanUpdateMember != null)
            onClanUpdateMember(member);
    }

    public void On_ClanUpdateMemberJob()
    {
        if (onClanUpdateMemberJob != null)
            onClanUpdateMemberJob();
    }

    /// <summary>
    /// Only the member ID is forwarded; subscribers look up the rest of that member's data
    /// themselves.
    /// </summary>
    public void On_ClanMemberInfoUpdate(long MemberId)
    {
        if (onClanMemberInfoUpdate != null)
            onClanMemberInfoUpdate(MemberId);
    }

    public void On_ClanCreate()
    {
        if (onClanCreate != null)
            onClanCreate();
    }

    public void On_ClanRequestPass()
    {
        if (onClanRequestPass != null)
            onClanRequestPass();
    }

    public void On_ClanQuit()
    {
        if (onClanQuit != null)
            onClanQuit();
    }

    public void On_ClanQuestUpdate()
    {
        if (onClanQuestUpdate != null)
            onClanQuestUpdate();
    }

    public void On_ClanLevelUp()
    {
        if (onClanLevelUp != null)
            onClanLevelUp();
    }

    public void On_ClanDonateLevelUp()
    {
        if (onClanDonateLevelUp != null)
            onClanDonateLevelUp();
    }

    public void On_RequestClanMarket(vectorGuildAuctionItems itemList)
    {
        if (onRequestClanMarket != null)
            onRequestClanMarket(itemList);
    }

    /// <summary>
    /// Forwards the auction item ID and its new price as a pair.
    /// </summary>
    public void On_GuildAuctionItemNewPrice(long ItemId, int NewPrice)
    {
        if (onGuildAuctionItemNewPrice != null)
            onGuildAuctionItemNewPrice(ItemId, NewPrice);
    }

    public void On_RequestClanHistory(vectorGuildDynamicInfos itemList)
    {
        if (onRequestClanHistory != null)
            onRequestClanHistory(itemList);
    }

    public void On_ClanDesUpdate(string Des)
    {
        if (onClanDesUpdate != null)
            onClanDesUpdate(Des);
    }

    public void On_ClanPveLeaderBoardRequestOk(int PveMapId, vectorGuildPveRankings Rankings)
    {
        if (onClanPveLeaderBoardRequestOk != null)
            onClanPveLeaderBoardRequestOk(PveMapId, Rankings);
    }

    /// <summary>
    /// The HP change, pickup and kill relays use plain delegate fields rather than events. They
    /// pass AgentUnity references and a world position straight through.
    /// </summary>
    public on_AgentHPChange onAgentHPChange;
    public on_PickupObject onPickupObject;
    public on_AgentKill onAgentKill;

    //Agent HP有發生變化
    public void On_AgentHPChange(AgentUnity ag, int HPDelta, AgentUnity Sender, EMT_TYPE Element,
                                  AG_HURT_TYPE ChangeTyp, int resultFlag)
    {
        // All six values, including the signed HPDelta and the raw resultFlag, reach subscribers
        // unchanged. Sender is passed separately from ag, so handlers can tell the affected agent
        // from the source.
        if (onAgentHPChange != null)
            onAgentHPChange(ag, HPDelta, Sender, Element, ChangeTyp, resultFlag);
    }

    public void On_PickupObject(Vector3 positon, int ItemID, int count)
    {
        if (onPickupObject != null)
            onPickupObject(positon, ItemID, count);
    }

    //Agent被殺
    public void On_AgentKill(AgentUnity killer, AgentUnity ag, int elementPoint)
    {
        if (onAgentKill != null)
            onAgentKill(killer, ag, elementPoint);
    }

    //向第三方系統發送事件(目前：mixpanel)
    public void On_UserEvent(Dictionary<string, string> info)
    {
        // onUserEvent is declared just below this method. Field order inside a C# class does not
        // matter, so the relay works the same. The dictionary is passed by reference to every
        // subscriber.
        if (onUserEvent != null)
            onUserEvent(info);
    }

    public on_UserEvent onUserEvent;

    public void On_UpdatePvpMoney()
    {
        if (onUpdatePvpMoney != null)
            onUpdatePvpMoney();
    }

    /// <summary>
    /// OnNoEnoughCoin and OnNoEnoughGold are plain delegate fields raised with no arguments.
    /// </summary>
    public void On_NoEnoughCoin()
    {
        if (OnNoEnoughCoin != null)
            OnNoEnoughCoin();
    }

    public void On_NoEnoughGold()
    {
        if (OnNoEnoughGold != null)
            OnNoEnoughGold();
    }

    /// <summary>
    /// This relay is named OnUpdateTutorialState, without the underscore, while its field is
    /// onUpdateTutorialState. Callers must use the exact spelling.
    /// </summary>
    public void OnUpdateTutorialState()
    {
        if (onUpdateTutorialState != null)
            onUpdateTutorialState();
    }

    public void On_GetSendHopeEveryDayAck()
    {
        if (onGetSendHopeEveryDayAck != null)
            onGetSendHopeEveryDayAck();
    }

    public void On_WakeCardResult()
    {
        // onWakeCardResult has its own parameterless type, on_WakeCardResult. A voidDelegate
        // instance cannot be assigned to it without wrapping, although a method or lambda converts
        // to either.
        if (onWakeCardResult != null)
            onWakeCardResult();
    }

    public void On_ClosePanel()
    {
        if (onClosePanel != null)
            onClosePanel();
    }

    public void On_ResetPveMapCountResult(int MapID)
    {
        if (onResetPveMapCountResult != null)
            onResetPveMapCountResult(MapID);
    }

    public void On_UpdateMonthCardLeftDay()
    {
        if (onUpdateMonthCardLeftDay != null)
            onUpdateMonthCardLeftDay();
    }
    // 更新佣兵团勋章



    public void On_updateHonor()
    {
        // onUpdateHonor is raised from here and also from On_updateArena below.
        if (onUpdateHonor != null)
            onUpdateHonor();
    }

    // 请求迷失岛商店数据的答复
    public void On_RequestLostShopResult(vectorInt shoplist, int honor, ulong state, int refreshGold, int unlock,ulong freshTime)
    {
        // The six values keep the caller's order. Besides the shop list, state and freshTime are
        // ulong and the rest are int.
        if (onRequestLostShopResult != null)
            onRequestLostShopResult(shoplist, honor, state, refreshGold, unlock,freshTime);
    }

    // 购买迷失岛商店物品的答复
    public void On_BuyLostShopItemResult()
    {
        if (onBuyLostShopItemResult != null)
            onBuyLostShopItemResult();
    }

    public void On_UnlockLostShopResult(int Index)
    {
        if (onUnlockLostShopResult != null)
            onUnlockLostShopResult(Index);
    }

    // 请求VIP商店数据的答复
    public void On_RequestVIPShopResult(vectorInt viplist, ulong state, int refreshGold, int unlock, ulong freshTime)
    {
        // Same layout as the lost-island shop reply, but without an honor value, so this event has
        // five parameters.
        if (onRequestVIPShopResult != null)
            onRequestVIPShopResult(viplist, state, refreshGold, unlock, freshTime);
    }

    // 购买VIPShop物品的答复
    public void On_BuyVIPShopItemResult()
    {
        if (onBuyVIPShopItemResult != null)
            onBuyVIPShopItemResult();
    }

    // VIP商店是否解锁某物
    public void On_UnlockVIPShopResult(int Index)
    {
        if (onUnlockVIPShopResult != null)
            onUnlockVIPShopResult(Index);
    }

    // 更新竞技 => 改用迷失岛的更新处理
    public void On_updateArena()
    {
        // Raises onUpdateHonor, not onUpdateArena, so subscribers to the honor refresh also handle
        // arena updates.
        if (onUpdateHonor != null)
            onUpdateHonor();
    }

    // 请求竞技场商店数据的答复
    public void On_RequestArenaShopResult(vectorInt shoplist, int honor, ulong state, int refreshGold, int unlock, ulong freshTime)
    {
        // Arena shop data goes to onRequestArenaResult with the same six-value layout as the
        // lost-island shop.
        if (onRequestArenaResult != null)
            onRequestArenaResult(shoplist, honor, state, refreshGold, unlock, freshTime);
    }

    // 购买竞技场物品的答复
    public void On_BuyArenaShopItemResult()
    {
        if (onBuyArenaShopItemResult != null)
            onBuyArenaShopItemResult();
    }

    // 竞技场商店是否解锁某物
    public void On_UnlockArenaShopResult(int Index)
    {
        if (onUnlockArenaShopResult != null)
            onUnlockArenaShopResult(Index);
    }

    /// <summary>
    /// 迷失岛
    /// </summary>

    // 返回进度数据了
    public void On_SendLostIslandData()
    {
        if (onSendLostIslandData != null)
            onSendLostIslandData();
    }

    // 开始游戏返回
    public void On_StartIslandGameResult()
    {
        if (onStartIslandGameResult != null)
            onStartIslandGameResult();
    }

    /// <summary>
    /// Declared inside MenuObject, so code elsewhere refers to it as
    /// MenuObject.OnCreateIslandGameOk. The onCreateIslandGameOk event above uses it.
    /// </summary>
    public delegate void OnCreateIslandGameOk(vectorItemInfos cardVec);

    // 创建新的6关迷失之岛游戏完成了
    public void On_CreateIslandGameOk(vectorItemInfos cardVec)
    {
        if (onCreateIslandGameOk != null)
            onCreateIslandGameOk(cardVec);
    }

    public void On_ResetLostIslandResultOK()
    {
        if (onResetLostIslandResultOK != null)
            onResetLostIslandResultOK();
    }

    // 更新今日推荐
    public void On_UpdateTodayHot()
    {
        if (onUpdateTodayHot != null)
            onUpdateTodayHot();
    }

    // 更新体力
    public void On_UpdateEnergy()
    {
        // onUpdateEnergy is a separate event from onEnergyUpdate, which On_EnergyUpdate raises. A
        // panel listening to one is not notified by the other's relay.
        if (onUpdateEnergy != null)
            onUpdateEnergy();
    }

    // 稀有卡兑换返回
    public void On_ExchangeSuperRareCardResult(int ID)
    {
        if (onExchangeSuperRareCardResult != null)
            onExchangeSuperRareCardResult(ID);
    }

    //刷新后关闭搜索提示框
    public void CloseSearchDlg()
    {
        // Lacks the On_ prefix but works the same way: a parameterless raise of onCloseSearchDlg.
        if (onCloseSearchDlg != null)
            onCloseSearchDlg();
    }

    //升星了
    public void On_AdvanceCard()
    {
        if (onAdvanceCard != null)
            onAdvanceCard();
    }

    /// <summary>
    /// 接收聊天信息
    /// </summary>
    /// <param name="cMessage"></param>
    public void On_ChatMessage(ChatMessage cMessage)
    {
        if (onChatMessage != null)
        {
            onChatMessage(cMessage);
        }
    }

    public void OnClosePop()
    {
        if (onClosePop != null)
            onClosePop();
    }

    /// <summary>
    /// Shared teardown for both server-forced and ordinary logout. ServerConnected is cleared
    /// first, and the onLogOut event and lost-connection popup happen only when LogIn is true. The
    /// player-state reset at the end runs in every case. LogIn itself stays true here and is
    /// cleared only when the popup callback runs, so calling this twice before the popup closes
    /// shows the popup again.
    /// </summary>
    public void DoLoginOut()
    {
        ServerConnected = false;

        // Subscribers run before the popup is shown, so they see ServerConnected false and LogIn
        // still true.
        if (LogIn && onLogOut != null)
            onLogOut();

        if (LogIn)
        {
            // The guest-bind flag picks the bind-specific message key and is cleared at once, so
            // the next disconnection falls back to the plain tLostConnection message.
            if (Panel_Register.isGustBind) {
                Panel_Register.isGustBind = false;
                PanelManagerCtrl.ShowPopup(StringLoc.Loc("tLostConnectionBind"), onLostConnectionPopup);
            } else {
                PanelManagerCtrl.ShowPopup(StringLoc.Loc("tLostConnection"), onLostConnectionPopup);
            }
        }
		// Tutorial state goes to 0 and both last-quest IDs to 0 before PlayerInfomation.Reset
		// runs, whether or not the player was logged in.
		TutorialManager.Instance.SetTutorialState(0);
        PlayerInfomation.Instance.LastQuestID = 0;
        PlayerInfomation.Instance.LastQuestID_Hard = 0;
        PlayerInfomation.Instance.Reset();
    }

    // 伺服器連線失敗
    public void On_ConnectServerFailed()
    {
        if (onConnectServerFailed != null)
            onConnectServerFailed();
    }

    /// <summary>
    /// Callback for the lost-connection popup. It ignores res, so every way of closing the popup
    /// leads to the same return to StartNew_Panel.
    /// </summary>
    private void onLostConnectionPopup(PopupEndResult res)
    {
        // Level unloading and the time-scale reset run only when a MainGameUnity instance exists.
        // Otherwise the UI switches panels without unloading anything.
        if (MainGameUnity.Instance != null)
        {
            ResourceManager.UnloadLevel();
            Time.timeScale = 1f;
        }

        // Uses the static Instance rather than this, which is the same object once Awake has run
        // on it. The call raises onClosePop for its subscribers.
        Instance.OnClosePop();

        // Reverses the background hide done in On_OnCombatStart. It then hides the top bar with
        // zero duration and switches to StartNew_Panel without a transition.
        NGUITools.SetActive(PanelManagerCtrl.Instance.m_BGObject, true); //退出游戏后背景图显示
        Panel_TopUI.Instance.Hide(0.0f);
        PanelManagerCtrl.BringIn("StartNew_Panel", SwitchType.None);
        PanelManagerCtrl.HideWait();

        // Cleared only after the UI has switched. From here on, DoLoginOut neither raises onLogOut
        // nor shows the popup until the next On_UserLoginOK.
        LogIn = false;
    }

    // server強制斷線
    public void On_LogOutGame()
    {
        // Always tears down, even while a game scene is running, unlike On_LogOut.
        DoLoginOut();
    }

    public void On_LogOut()
    {
        // When a MainGameUnity instance exists, the request is dropped entirely: ServerConnected,
        // LogIn and player state are left as they are.
        if (MainGameUnity.Instance != null)
            return;

        DoLoginOut();
    }

    /// <summary>
    /// Unity calls this when the app is paused or resumed. Resuming calls
    /// NotificationManager.OnAppStart and pausing calls OnAppStop.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (!paused)
            NotificationManager.OnAppStart();

        else
            NotificationManager.OnAppStop();
    }

    /// <summary>
    /// These delegate types are nested in MenuObject. The using static directives at the top also
    /// let this file name types nested in TheGate.Agent and TheGate.MainGame without a prefix.
    /// </summary>
    public delegate void OnNotifyItemDestroy(byte bagID, int slot);
    public delegate void OnSellItemOK(EServerErrorType reason);
    public delegate void On_AcceptMission(long missionDBID);
    public delegate void On_MissionControlInfoUpdate(SMissionControlInfo missionControl);
    public delegate void On_dayRewardRandomItemOK(mapIntInt itemResultMap);
    public delegate void clanMemberDel(GuildMemberInfo member);
    public delegate void clanMemberInfoUpdate(long MemberId);
    public delegate void on_AddNewBossNotify(SBossInfo bossInfo);
    public delegate void on_AgentHPChange(AgentUnity ag, int HPDelta, AgentUnity Sender, EMT_TYPE Element, AG_HURT_TYPE ChangeTyp, int resultFlag);
    public delegate void on_AgentKill(AgentUnity killer, AgentUnity ag, int elementPoint);
    public delegate void on_ApplyFriendResult(EServerErrorType result);
    public delegate void on_BattleReportUpdate(long ID);
    public delegate void on_BossOverNotify(long bossID);
    public delegate void on_BuyVIPResult(int month, EServerErrorType result);
    public delegate void on_ChatMessage(ChatMessage cMessage);
    public delegate void on_ClanDesUpdate(string Des);
    public delegate void on_ClanPveLeaderBoardRequestOk(int PveMapId, vectorGuildPveRankings Rankings);
    public delegate void on_ClanUpdate(GuildProperty SelfClanInfo, vectorGuildMemberInfos MemberDataInfos);
    /// <summary>
    /// on_ClosePanel and the other parameterless types here have the same signature as
    /// voidDelegate, but C# delegate types are distinct. A delegate instance of one type cannot be
    /// stored in a field of another.
    /// </summary>
    public delegate void on_ClosePanel();
    public delegate void on_CreateSmallGameOK(ESmallGameType gameType, vectorInt cardList);
    public delegate void on_DestroyItem(int bagSlot);
    public delegate void on_EquipmentEquipOK(int cardBagID, int cardBagSlot, int equipBagSlot, int equipslot);
    public delegate void on_EventLeaderboardList(ELeaderboardType leaderboardType, List<PlayerInfo> playerlist);
    public delegate void on_ExchangeSuperRareCardResult(int ID);
    public delegate void on_FindOpponent();
    public delegate void on_FlipCardResult(ushort CardIndex, int resultID, EFlipCardResult resultFlag);
    public delegate void on_FriendUpdate(string charaID);
    public delegate void on_GachaOK(vectorInt itemList);
    public delegate void on_GetBossList(mapBossInfo bossMap);
    public delegate void on_GetCurrentMission(mapMissionControl missionMap);
    public delegate void on_GetDayOnlineReward(int id);
    public delegate void on_GetEventData(SEventData data, vectorEventPointReward eventRewardData, bool isValid);
    public delegate void on_GetEventRank(int rank);
    public delegate void on_GetLeaderboardDetailInfoResult(SLeaderBoardDetailInfo leaderboardDetailInfo);
    public delegate void on_GetLeaderboardPlayerList(ELeaderboardType leaderboardType, List<PlayerInfo> playerlist);
    public delegate void on_GetPlayerList(List<PlayerInfo> playerlist);
    public delegate void on_GuildAuctionItemNewPrice(long ItemId, int NewPrice);
    public delegate void on_KillBossResultIsFailed(EServerErrorType result);
    public delegate void on_LevelUpCardOK(int totalExp);
    public delegate void on_LevelUpSkill(int skillID);
    public delegate void on_LevelUpSkillResultFail(EServerErrorType result);
    public delegate void on_LevelupEquipResult(EServerErrorType result, byte srcbagID, int srcslot, int equipslot);
    public delegate void on_MailUpdate(long mailID);
    public delegate void on_MatchEnd(bool win, Dictionary<int, int> reward, List<EquipmentInfo> Equiplist, List<CardInfo> cardlist, int exp);
    public delegate void on_MatchStart(int id, int difficult);
    public delegate void on_OnCombatStart(int mapID);
    public delegate void on_PickupObject(Vector3 positon, int ItemID, int count);
    public delegate void on_RequestArenaShopResult(vectorInt shoplist, int honor, ulong state, int refreshGold, int unlock, ulong freshTime);
    public delegate void on_RequestBossLeaderboardOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos leadboard);
    public delegate void on_RequestClanHistory(vectorGuildDynamicInfos itemList);
    public delegate void on_RequestClanMarket(vectorGuildAuctionItems itemList);
    public delegate void on_RequestLostShopResult(vectorInt shoplist, int honor, ulong state, int refreshGold, int unlock, ulong freshTime);
    public delegate void on_RequestVIPShopResult(vectorInt viplist, ulong state, int refreshGold, int unlock, ulong freshTime);
    public delegate void on_RequestWorldBossLeaderboardOK(ELeaderboardType leaderboardType, vectorPvPLeaderBoardInfos leadboard);
    public delegate void on_RequestWorldBossRankResult(long bossDBID, int rank);
    public delegate void on_ResetPveMapCountResult(int MapID);
    public delegate void on_SearchClanList(List<GuildInfo> clanList);
    public delegate void on_ShopUpdate(vectorShopItemInfos vectorShopItem);
    /// <summary>
    /// The parameter names bagSlot and equipSlot are fixed by this type, but On_SwapItem passes
    /// source and destination slots through it.
    /// </summary>
    public delegate void on_SwapItem(int bagSlot, int equipSlot);
    public delegate void on_UnlockArenaShopResult(int Index);
    public delegate void on_UnlockLostShopResult(int Index);
    public delegate void on_UnlockVIPShopResult(int Index);
    public delegate void on_UpdateAchievement();
    /// <summary>
    /// Shared by three boss events, which carry a rank, a rate and a revenge score respectively.
    /// </summary>
    public delegate void on_UpdateBossRandNum(int rank);
    public delegate void on_UpdateBoxGachaInfo(mapIntInt ActivityCardMap, mapIntInt NotActivityCardMap, int money, int rate);
    public delegate void on_UpdateCurrentBossEvent(SEventData eventData, bool isValid);
    public delegate void on_UpdateGachaInfo(int cardNum, int rate, int money, int moneyType);
    public delegate void on_UserEvent(Dictionary<string, string> info);
    public delegate void on_UserLoginStatus(string status);
    public delegate void on_WakeCardResult();
    public delegate void on_changeGachaAck(int num);
    public delegate void on_splitComposeAck(byte bagID, uint slot);
    /// <summary>
    /// The parameterless type used by most notification-only events and fields in this class.
    /// </summary>
    public delegate void voidDelegate();
}
