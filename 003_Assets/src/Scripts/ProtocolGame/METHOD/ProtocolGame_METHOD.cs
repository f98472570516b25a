/// <summary>
/// Defines 425 named integer constants, each a public const int with an explicit literal value;
/// there are no methods, fields or state. Const members are implicitly static, so callers read them
/// as ProtocolGame_METHOD.uMethodID_Ping. The compiler copies each literal into the calling code,
/// so a changed value only takes effect in code that is recompiled against this class. Names come
/// in families that share a stem: a bare stem is often joined by variants ending in Result, OK,
/// Failed, Succeed, Response or Ack. The values within a family have no arithmetic link to each
/// other, so each one must be referenced by its own name, and the order of declaration changes no
/// value.
/// </summary>
public class ProtocolGame_METHOD
{
	/// <summary>
	/// Every value in the class is positive and below int.MaxValue, 2147483647. The largest,
	/// uMethodID_RequestPvPRankResult at 2140337398, leaves 7146249 of headroom. A new literal
	/// above that limit will not compile as an int without a cast. Pairs cannot be derived from one
	/// another: AcceptFriend is 487154416 and AcceptFriendResult is 1670184369, so adding or
	/// subtracting a fixed step from a bare stem's value does not give its reply.
	/// </summary>
	public const int uMethodID_AcceptFriend = 487154416;

	public const int uMethodID_AcceptFriendResult = 1670184369;

	public const int uMethodID_AcceptMissionRequest = 292113617;

	public const int uMethodID_AcceptMissionResult = 23119979;

	/// <summary>
	/// Not every stem has a reply-style partner. AddFriendNotify stands alone with no
	/// AddFriendNotifyResult, and so do BossOverNotify and BuyCardBag below. Code that pairs names
	/// by suffix has to allow for the partner being absent rather than assume one exists.
	/// </summary>
	public const int uMethodID_AddFriendNotify = 2016872670;

	public const int uMethodID_AdvanceCard = 791579144;

	public const int uMethodID_AdvanceCardResult = 1382459657;

	public const int uMethodID_ApplyFriend = 1462808802;

	public const int uMethodID_ApplyFriendResult = 1431541203;

	public const int uMethodID_BossOverNotify = 611559764;

	public const int uMethodID_BuyCardBag = 227777932;

	public const int uMethodID_BuyFreeVIPRequest = 1251121762;

	public const int uMethodID_BuyFreeVIPResult = 1522204102;

	/// <summary>
	/// BuyItem has two variants rather than one: BuyItemResult at 687750056 and BuyItemSuccAck at
	/// 1270854976. A family can therefore hold three values, and looking up only the Result name
	/// covers only part of it.
	/// </summary>
	public const int uMethodID_BuyItem = 1490811199;

	public const int uMethodID_BuyItemResult = 687750056;

	public const int uMethodID_BuyItemSuccAck = 1270854976;

	public const int uMethodID_BuyLostShopItem = 1693257213;

	public const int uMethodID_BuyLostShopItemResult = 1059314358;

	public const int uMethodID_BuyPvpNum = 924987612;

	public const int uMethodID_BuyPvpNumResult = 626618045;

	public const int uMethodID_BuyPvpShopItem = 83250367;

	public const int uMethodID_BuyPvpShopItemResult = 182289192;

	public const int uMethodID_BuyVIPRequest = 1485119082;

	public const int uMethodID_BuyVIPResult = 15833886;

	public const int uMethodID_BuyVIPShopItem = 252623918;

	public const int uMethodID_BuyVIPShopItemResult = 1815751999;

	public const int uMethodID_CancelMissionRequest = 701413491;

	public const int uMethodID_CancelMissionResult = 2026191009;

	/// <summary>
	/// The chat family uses Request, Response and Failed, where most other families use Result. A
	/// family's suffix set has to be read from its own names; it cannot be assumed from the others.
	/// </summary>
	public const int uMethodID_ChatFailed = 1334378059;

	public const int uMethodID_ChatRequest = 657265013;

	public const int uMethodID_ChatResponse = 749317875;

	public const int uMethodID_ClearOneDayDataNotify = 1902829056;

	public const int uMethodID_CommitMissionRequest = 342936108;

	public const int uMethodID_CommitMissionResult = 7114932;

	public const int uMethodID_CreateBossRevenge = 432969359;

	public const int uMethodID_CreateBossRevengeResult = 1032127608;

	public const int uMethodID_CreateFriendBoss = 1980349677;

	public const int uMethodID_CreateFriendBossResult = 20935718;

	public const int uMethodID_CreateIslandGame = 514690525;

	public const int uMethodID_CreateIslandGameResult = 712826774;

	/// <summary>
	/// Success and failure for CreateMissionGame are split into two separate values, Failed at
	/// 230053565 and OK at 1880450144, rather than one Result. Adding a new outcome to such a
	/// family means adding another named constant, not reusing an existing one.
	/// </summary>
	public const int uMethodID_CreateMissionGame = 212467816;

	public const int uMethodID_CreateMissionGameFailed = 230053565;

	public const int uMethodID_CreateMissionGameOK = 1880450144;

	public const int uMethodID_CreatePvPGame = 1352717898;

	public const int uMethodID_CreatePvPGameResult = 1314472699;

	public const int uMethodID_CreateSmallGame = 475444387;

	public const int uMethodID_CreateSmallGameFailed = 893441472;

	public const int uMethodID_CreateSmallGameOK = 810756979;

	public const int uMethodID_DelAttackBattlefieldReport = 789906837;

	public const int uMethodID_DelDefenceBattlefieldReport = 572466303;

	/// <summary>
	/// DelItem and the two DelAttack/DelDefence report names use the short prefix Del, while
	/// DeleteFriend and DeleteMail use Delete. A text search for one prefix does not find the
	/// other. Uppercase letters in a stem matter too, because C# identifiers are case-sensitive.
	/// </summary>
	public const int uMethodID_DelItem = 634009508;

	public const int uMethodID_DeleteFriend = 12048803;

	public const int uMethodID_DeleteFriendAppyNotify = 1550553680;

	public const int uMethodID_DeleteFriendNotify = 710611948;

	public const int uMethodID_DeleteFriendResult = 1757674604;

	public const int uMethodID_DeleteMail = 1464662328;

	public const int uMethodID_DeleteMailItem = 1581735963;

	public const int uMethodID_DeleteMailResult = 1357183161;

	public const int uMethodID_EndSmallGame = 742171620;

	public const int uMethodID_EquipCardSkill = 1053954215;

	public const int uMethodID_EquipCardSkillResult = 2098465488;

	public const int uMethodID_EvolveCard = 571363527;

	public const int uMethodID_EvolveCardResult = 741983728;

	public const int uMethodID_ExchangeSuperRareCard = 474983780;

	public const int uMethodID_ExchangeSuperRareCardResult = 702436869;

	public const int uMethodID_Extend = 1986304628;

	public const int uMethodID_ExtendResult = 1178859669;

	public const int uMethodID_FriendOnlineNotify = 1555558992;

	public const int uMethodID_GetBossList = 679083919;

	public const int uMethodID_GetBossListResult = 2003043704;

	public const int uMethodID_GetCardSetReward = 1151604977;

	public const int uMethodID_GetCardSetRewardResult = 1653989258;

	public const int uMethodID_GetCharInfoByNickname = 124313745;

	public const int uMethodID_GetCharInfoByNicknameResult = 1837168170;

	public const int uMethodID_GetCurrentBossEvent = 1683317288;

	public const int uMethodID_GetCurrentEvent = 1757398605;

	public const int uMethodID_GetCurrentTournament = 1333897050;

	public const int uMethodID_GetDayOnlineReward = 2022031246;

	public const int uMethodID_GetDayOnlineRewardResult = 971450783;

	public const int uMethodID_GetDayReward = 1775506231;

	public const int uMethodID_GetEnergy = 1511170328;

	public const int uMethodID_GetEnergyResult = 282387865;

	public const int uMethodID_GetLeaderboardDetailInfo = 243492744;

	public const int uMethodID_GetLeaderboardDetailInfoResult = 108194441;

	public const int uMethodID_GetLevelupReward = 184103522;

	public const int uMethodID_GetLevelupRewardAck = 1243493299;

	/// <summary>
	/// Numeric order says nothing about which member of a pair comes first. GetMailAll is
	/// 1019512650, while GetMailAllResult is smaller at 650464251. The declaration order here also
	/// places GetMailAllItems and its result between them, so a name's neighbours are not
	/// necessarily its pair.
	/// </summary>
	public const int uMethodID_GetMailAll = 1019512650;

	public const int uMethodID_GetMailAllItems = 1092765274;

	public const int uMethodID_GetMailAllItemsResult = 906686603;

	public const int uMethodID_GetMailAllResult = 650464251;

	public const int uMethodID_GetMailCrystal = 576198575;

	public const int uMethodID_GetMailCrystalResult = 58841240;

	public const int uMethodID_GetMailItem = 430292182;

	public const int uMethodID_GetMailItemResult = 1752134567;

	public const int uMethodID_GetMailKarma = 1080210297;

	public const int uMethodID_GetMailKarmaResult = 1095185618;

	public const int uMethodID_GetMissionControlMap = 2017026019;

	public const int uMethodID_GetPlayerMail = 612896876;

	public const int uMethodID_GetPlayerMailResult = 1093672909;

	/// <summary>
	/// GetPlayerMissionMap is declared before GetPlayerBrabevik, and later SendPlayerMissionInfo
	/// before SendPlayerBrabevikData. This breaks alphabetical order in both places. Since every
	/// constant has an explicit initializer, its position has no effect on any value, so it is safe
	/// to move declarations around when regrouping.
	/// </summary>
	public const int uMethodID_GetPlayerMissionMap = 1816916893;

	public const int uMethodID_GetPlayerBrabevik = 1938182306;

	public const int uMethodID_GetPveMapCountInfo = 1524340416;

	public const int uMethodID_GetPveMapCountInfoResult = 1455020289;

	public const int uMethodID_GetRandFriendList = 647837229;

	public const int uMethodID_GetRandFriendListResult = 1193999206;

	public const int uMethodID_GetRelationData = 2129363878;

	public const int uMethodID_GetRelationDataResult = 2090134007;

	public const int uMethodID_GetSendHopeEveryDay = 990359221;

	public const int uMethodID_GetSendHopeEveryDayAck = 1095659764;

	public const int uMethodID_GiveEnergy = 1425849399;

	public const int uMethodID_GiveEnergyNotify = 1758904160;

	public const int uMethodID_GiveEnergyResult = 658483168;

	/// <summary>
	/// The guild family uses the widest mix of suffixes: Request, Results, Failed, Succeed, Notify
	/// and _Update. For example, GuildCreateRequest is 1975772274, GuildCreateSucceed is 1787937517
	/// and GuildCreateFailed is 1934591178. Each outcome is its own value, so a new guild operation
	/// normally needs one constant for every outcome it can report.
	/// </summary>
	public const int uMethodID_GuildApplicantInvalid = 1833024834;

	public const int uMethodID_GuildApplicantListRequest = 1008680404;

	public const int uMethodID_GuildApplicantListResults = 1597800503;

	public const int uMethodID_GuildAuctionItemNewPriceNotify = 1722853115;

	public const int uMethodID_GuildAuctionPrice = 803764199;

	public const int uMethodID_GuildAuctionPriceFailed = 575768164;

	public const int uMethodID_GuildAuctionPriceSucceed = 2023265467;

	public const int uMethodID_GuildCreateFailed = 1934591178;

	public const int uMethodID_GuildCreateRequest = 1975772274;

	public const int uMethodID_GuildCreateSucceed = 1787937517;

	public const int uMethodID_GuildDataRequest = 784021516;

	public const int uMethodID_GuildDataResults = 1373141615;

	/// <summary>
	/// Some names carry an underscore segment, such as GuildDescription_Update here and
	/// GuildMemberUpdate_Lv below. These spellings are the identifiers that callers compile
	/// against. Renaming one breaks every file that references it until those files change too,
	/// even though the value stays the same.
	/// </summary>
	public const int uMethodID_GuildDescription_Update = 1778714417;

	public const int uMethodID_GuildDonationGoldFailed = 230184360;

	public const int uMethodID_GuildDonationGoldRequest = 2036778508;

	public const int uMethodID_GuildDonationGoldSucceed = 1848943751;

	public const int uMethodID_GuildDonationItemFailed = 1228615399;

	public const int uMethodID_GuildDonationItemRequest = 1834742089;

	public const int uMethodID_GuildDonationItemSucceed = 1646907332;

	public const int uMethodID_GuildDonationMoneyFailed = 61207586;

	public const int uMethodID_GuildDonationMoneyRequest = 1375657594;

	public const int uMethodID_GuildDonationMoneySucceed = 1187822837;

	public const int uMethodID_GuildDynamicRequest = 1083487357;

	public const int uMethodID_GuildDynamicResults = 1672607456;

	public const int uMethodID_GuildExit = 706227879;

	public const int uMethodID_GuildExitFailed = 703180580;

	public const int uMethodID_GuildExitSucceed = 1534422779;

	public const int uMethodID_GuildFireFailed = 567925444;

	public const int uMethodID_GuildFireMemberRequest = 1268975266;

	public const int uMethodID_GuildFireSucceed = 995869147;

	public const int uMethodID_GuildGetAuctionItemList = 1582791231;

	public const int uMethodID_GuildGetAuctionItemListFailed = 906349308;

	public const int uMethodID_GuildGetAuctionItemListSucceed = 232238723;

	public const int uMethodID_GuildGetPveProgress = 1075675155;

	public const int uMethodID_GuildGetPveProgressFailed = 433067952;

	public const int uMethodID_GuildGetPveProgressSucceed = 509406879;

	public const int uMethodID_GuildJoinFailed = 793754708;

	public const int uMethodID_GuildJoinMinLevel_Update = 1589965747;

	public const int uMethodID_GuildJoinOfPass = 1532920999;

	public const int uMethodID_GuildJoinOfReject = 789683509;

	public const int uMethodID_GuildJoinPassFailed = 1008757345;

	public const int uMethodID_GuildJoinPassSucceed = 762789682;

	public const int uMethodID_GuildJoinPassed = 64195615;

	public const int uMethodID_GuildJoinRejectFailed = 1820841383;

	public const int uMethodID_GuildJoinRejectSucceed = 1919099908;

	public const int uMethodID_GuildJoinRequest = 702566416;

	public const int uMethodID_GuildJoinSucceed = 514731659;

	/// <summary>
	/// The GuildLeaderTransfe names are used exactly as spelled across four constants. Any
	/// reference must match that spelling letter for letter, or it will not compile.
	/// </summary>
	public const int uMethodID_GuildLeaderTransfe = 957030485;

	public const int uMethodID_GuildLeaderTransfeFailed = 1361634722;

	public const int uMethodID_GuildLeaderTransfeNotify = 612615886;

	public const int uMethodID_GuildLeaderTransfeSucceed = 1892569461;

	public const int uMethodID_GuildLeaveUp = 786213549;

	public const int uMethodID_GuildLeaveUpFailed = 532312634;

	public const int uMethodID_GuildLeaveUpNotify = 1930777446;

	public const int uMethodID_GuildLeaveUpSucceed = 625558333;

	public const int uMethodID_GuildLivenessUpdateNotify = 1202145862;

	public const int uMethodID_GuildMemberBehaviorNotify = 247245622;

	public const int uMethodID_GuildMemberFire = 807107037;

	public const int uMethodID_GuildMemberLeave = 114557200;

	public const int uMethodID_GuildMemberUpdate_Dedicate = 320623772;

	public const int uMethodID_GuildMemberUpdate_Job = 974654442;

	public const int uMethodID_GuildMemberUpdate_Lv = 466444517;

	public const int uMethodID_GuildNewApplicantCame = 183799889;

	public const int uMethodID_GuildNewMemberCame = 1946274035;

	public const int uMethodID_GuildPveCompleteNotify = 695785668;

	/// <summary>
	/// The GuildPveRankings names end in lowercase _failed, _request and _succeed. Because
	/// identifiers are case-sensitive, uMethodID_GuildPveRankings_failed and a name ending in
	/// _Failed would be two distinct constants. A search that expects the capitalised suffix used
	/// elsewhere in the guild family will miss these three.
	/// </summary>
	public const int uMethodID_GuildPveRankings_failed = 2025609993;

	public const int uMethodID_GuildPveRankings_request = 1014335151;

	public const int uMethodID_GuildPveRankings_succeed = 826500394;

	public const int uMethodID_GuildPveResetNotify = 1670837342;

	public const int uMethodID_GuildRefreshRequest = 1559678973;

	public const int uMethodID_GuildRefreshResults = 1315424;

	public const int uMethodID_GuildRemoveApplicantInfo = 1854063875;

	public const int uMethodID_GuildResetPve = 1311984093;

	public const int uMethodID_GuildResetPveFailed = 300511722;

	public const int uMethodID_GuildResetPveSucceed = 324409933;

	public const int uMethodID_GuildSearchFailed = 841904090;

	public const int uMethodID_GuildSearchRequest = 567684514;

	public const int uMethodID_GuildSearchSucceed = 379849757;

	public const int uMethodID_GuildSetDescription = 1134655879;

	public const int uMethodID_GuildSetDescriptionFailed = 2136983300;

	public const int uMethodID_GuildSetDescriptionSucceed = 384018075;

	public const int uMethodID_GuildSetJobFailed = 1560207993;

	public const int uMethodID_GuildSetJobSucceed = 2135864186;

	public const int uMethodID_GuildSetJoinMinLevel = 781516573;

	public const int uMethodID_GuildSetJoinMinLevelFailed = 1945752874;

	public const int uMethodID_GuildSetJoinMinLevelSucceed = 1102636045;

	public const int uMethodID_GuildSetMemberJob = 197187446;

	public const int uMethodID_GuildStartPve = 284499878;

	public const int uMethodID_GuildStartPveFailed = 2120899659;

	public const int uMethodID_GuildStartPveSucceed = 424544752;

	public const int uMethodID_GuildTerminate = 549052956;

	public const int uMethodID_GuildTerminateFailed = 737977425;

	public const int uMethodID_GuildTerminateNotify = 2136442237;

	public const int uMethodID_GuildTerminateSucceed = 1797842178;

	public const int uMethodID_GuildWinPve = 2008107968;

	public const int uMethodID_InviteFriendCode = 338688886;

	public const int uMethodID_InviteFriendCodeResult = 113862983;

	public const int uMethodID_IsVIPNotify = 1661439782;

	public const int uMethodID_KillBoss = 1287425865;

	public const int uMethodID_KillBossResult = 942241826;

	public const int uMethodID_LeaveGame = 1886710663;

	public const int uMethodID_LeaveGameResult = 1516581552;

	public const int uMethodID_LevelUpCard = 1647581017;

	public const int uMethodID_LevelUpCardResult = 620592562;

	public const int uMethodID_LevelUpSkill = 1524107484;

	public const int uMethodID_LevelUpSkillResult = 876971709;

	public const int uMethodID_LevelupEquip = 2084339735;

	public const int uMethodID_LevelupEquipResult = 967135424;

	public const int uMethodID_NewBossNotify = 866392392;

	public const int uMethodID_NewCandidateFriend = 555513491;

	public const int uMethodID_NewFriendApplyNotify = 806566791;

	public const int uMethodID_NotifyItemDestroy = 257960904;

	public const int uMethodID_NotifyItemSwap = 1344490237;

	public const int uMethodID_NotifyItemUpdate = 174697375;

	public const int uMethodID_OpenMail = 1596511463;

	/// <summary>
	/// Ping is 1563151400 and Pong is 1563254366, a gap of 102966. Nothing in the class ties the
	/// two together, so each must be treated as an independent value rather than computed from the
	/// other.
	/// </summary>
	public const int uMethodID_Ping = 1563151400;

	public const int uMethodID_Pong = 1563254366;

	public const int uMethodID_PostGuildId = 1426274652;

	public const int uMethodID_ProcessBrabevik = 859433110;

	public const int uMethodID_ProcessBrabevikResult = 956680551;

	public const int uMethodID_PutOnEquip = 2018318160;

	public const int uMethodID_PutOnEquipResult = 686228241;

	public const int uMethodID_QuitIslandGame = 889273408;

	public const int uMethodID_QuitIslandGameResult = 517448321;

	public const int uMethodID_QuitPvPGame = 1379002659;

	public const int uMethodID_QuitPvPGameResult = 664641516;

	public const int uMethodID_QuitSmallGame = 576661828;

	public const int uMethodID_QuitSmallGameResult = 1321137893;

	public const int uMethodID_ReadBattlefieldReport = 99405642;

	public const int uMethodID_ReadBattlefieldReportResult = 495080443;

	public const int uMethodID_RechargeGold = 1546426989;

	public const int uMethodID_RecvNewMail = 1681302155;

	public const int uMethodID_RefreshLostShop = 1161272843;

	public const int uMethodID_RefreshLostShopResult = 88895636;

	public const int uMethodID_RefreshPvpShop = 323850743;

	public const int uMethodID_RefreshPvpShopResult = 179312544;

	public const int uMethodID_RefreshVIPShop = 1736780726;

	public const int uMethodID_RefreshVIPShopResult = 1253445511;

	public const int uMethodID_RefuseFriend = 1381423120;

	public const int uMethodID_RefuseFriendResult = 1751098833;

	public const int uMethodID_RenameNickname = 2069459166;

	public const int uMethodID_RenameNicknameFailed = 1133518019;

	public const int uMethodID_RenameNicknameOK = 1051671174;

	/// <summary>
	/// The Request* names show the same split between a single Result and an OK/Failed pair.
	/// RequestBagInfo has no reply name at all, while RequestBossLeaderboard has both Failed at
	/// 1646749148 and OK at 873055951. A caller must check which form a given stem uses.
	/// </summary>
	public const int uMethodID_RequestBagInfo = 272573989;

	public const int uMethodID_RequestBattlefieldReplyInfo = 62149831;

	public const int uMethodID_RequestBattlefieldReplyInfoFailed = 748380228;

	public const int uMethodID_RequestBattlefieldReplyInfoOK = 1401370807;

	public const int uMethodID_RequestBossLeaderboard = 1825931295;

	public const int uMethodID_RequestBossLeaderboardFailed = 1646749148;

	public const int uMethodID_RequestBossLeaderboardOK = 873055951;

	public const int uMethodID_RequestBossRank = 1506193730;

	public const int uMethodID_RequestBossRankResult = 460588851;

	public const int uMethodID_RequestDayOnlineRewardInfo = 1542097515;

	public const int uMethodID_RequestDayReward = 1003781258;

	public const int uMethodID_RequestDayRewardFailed = 2038834575;

	public const int uMethodID_RequestDayRewardOK = 923838354;

	public const int uMethodID_RequestEventLeaderboard = 393651840;

	public const int uMethodID_RequestEventLeaderboardFailed = 2054138133;

	public const int uMethodID_RequestEventLeaderboardOK = 1623163704;

	public const int uMethodID_RequestEventRank = 119213061;

	public const int uMethodID_RequestEventRankResult = 1384056702;

	public const int uMethodID_RequestLostShop = 359795555;

	public const int uMethodID_RequestLostShopResult = 1312253996;

	public const int uMethodID_RequestPlayerShopInfo = 428286030;

	public const int uMethodID_RequestPvPLeaderboard = 682175208;

	public const int uMethodID_RequestPvPLeaderboardFailed = 1421663549;

	public const int uMethodID_RequestPvPLeaderboardOK = 875389664;

	public const int uMethodID_RequestPvPOpponent = 1475557618;

	public const int uMethodID_RequestPvPOpponentFailed = 200724919;

	public const int uMethodID_RequestPvPOpponentOK = 1064599354;

	public const int uMethodID_RequestPvPRank = 22270525;

	public const int uMethodID_RequestPvPRankResult = 2140337398;

	public const int uMethodID_RequestPvpShop = 858701759;

	public const int uMethodID_RequestPvpShopResult = 1549270568;

	public const int uMethodID_RequestToken = 1790795016;

	public const int uMethodID_RequestTokenResult = 2117633033;

	public const int uMethodID_RequestVIPShop = 124148094;

	public const int uMethodID_RequestVIPShopResult = 475919887;

	public const int uMethodID_RequestWorldBossLeaderboard = 990576959;

	public const int uMethodID_RequestWorldBossLeaderboardFailed = 1525692924;

	public const int uMethodID_RequestWorldBossLeaderboardOK = 1958129903;

	public const int uMethodID_RequestWorldBossRank = 243026082;

	public const int uMethodID_RequestWorldBossRankResult = 2093512595;

	public const int uMethodID_ResetLostIsland = 1404073554;

	public const int uMethodID_ResetLostIslandResult = 1108132291;

	public const int uMethodID_ResetPveMapCount = 1517083685;

	public const int uMethodID_ResetPveMapCountResult = 840684190;

	public const int uMethodID_RevengePvPOpponent = 1099907683;

	public const int uMethodID_RevengePvPOpponentFailed = 260324736;

	public const int uMethodID_RevengePvPOpponentOK = 1281976115;

	/// <summary>
	/// SaleItem pairs with Failed and Succeed, while SwapItem further down has only SwapItemFailed
	/// at 502312129 and no success name. The set of outcomes is per stem, and a missing name means
	/// there is no constant to compare against.
	/// </summary>
	public const int uMethodID_SaleItem = 1751587804;

	public const int uMethodID_SaleItemFailed = 2001328145;

	public const int uMethodID_SaleItemSucceed = 1940545602;

	public const int uMethodID_SelectDayRewardNTF = 1800338347;

	public const int uMethodID_SendBagInfo = 2043675604;

	public const int uMethodID_SendCompleteAchievement = 298629068;

	public const int uMethodID_SendExtendInfo = 1005590562;

	public const int uMethodID_SendExtendInfoList = 1059361476;

	public const int uMethodID_SendFriendApllyList = 1681997448;

	public const int uMethodID_SendFriendBeApplyList = 936746861;

	public const int uMethodID_SendFriendList = 1483044758;

	public const int uMethodID_SendMail = 556837537;

	public const int uMethodID_SendMailResult = 2119364026;

	public const int uMethodID_SendMissionControlMap = 284635037;

	public const int uMethodID_SendPlayerMissionInfo = 51750251;

	public const int uMethodID_SendPlayerBrabevikData = 1751033394;

	public const int uMethodID_SendShopRareitemTrackInfo = 935064488;

	public const int uMethodID_SendmapCompletedAchievement = 2115909878;

	public const int uMethodID_SendmapCriteriaProgress = 1286995450;

	public const int uMethodID_ServerSystemTimeNotify = 1602838974;

	public const int uMethodID_SetIslandAttackCard = 898915429;

	public const int uMethodID_SetIslandAttackCardFailed = 2080014130;

	public const int uMethodID_SetIslandAttackCardOK = 912643909;

	public const int uMethodID_SetPlayerTutorial = 713506595;

	public const int uMethodID_SetPlayerTutorialResult = 2131068396;

	public const int uMethodID_SetPvPAttackCard = 1975379366;

	public const int uMethodID_SetPvPAttackCardFailed = 679227979;

	public const int uMethodID_SetPvPAttackCardOK = 1455926670;

	public const int uMethodID_SkillCooldownNotiry = 395915019;

	public const int uMethodID_SkipFriendCardCooldown = 1754402074;

	public const int uMethodID_SkipFriendCardCooldownResult = 44083531;

	public const int uMethodID_SpeedUpCardPvPCooldown = 1631355337;

	public const int uMethodID_SpeedUpCardPvPCooldownResult = 762414754;

	public const int uMethodID_SpeedUpSkillCooldown = 114981624;

	public const int uMethodID_SpeedUpSkillCooldownResult = 82261113;

	public const int uMethodID_StartIslandGame = 1664862175;

	public const int uMethodID_StartIslandGameResult = 563036488;

	public const int uMethodID_StartPvPGame = 2103100784;

	public const int uMethodID_StartPvPGameResult = 1278016561;

	public const int uMethodID_StartSmallGame = 1484197625;

	public const int uMethodID_StartSmallGameResult = 485442642;

	public const int uMethodID_SwapItem = 1646794764;

	public const int uMethodID_SwapItemFailed = 502312129;

	public const int uMethodID_TakeAllDayRewarItemAck = 474381417;

	public const int uMethodID_UnlockLostShop = 1338211200;

	public const int uMethodID_UnlockLostShopResult = 1682636737;

	public const int uMethodID_UnlockPvpShop = 472738462;

	public const int uMethodID_UnlockPvpShopResult = 683268655;

	public const int uMethodID_UnlockVIPShop = 1885668445;

	public const int uMethodID_UnlockVIPShopResult = 1757401622;

	/// <summary>
	/// The Update* names that start here mostly have no request or reply partner; UpdateExp at
	/// 2063120734 and UpdateMoneyInfo at 235951099 stand alone. Each is a single value, and adding
	/// a new one needs only one constant with a literal not already used in the class.
	/// </summary>
	public const int uMethodID_UpdateAccountDetailsInfo = 381265750;

	public const int uMethodID_UpdateAccountFriendCodeInfo = 1827885579;

	public const int uMethodID_UpdateAttackBattlefieldReport = 276064419;

	public const int uMethodID_UpdateAttackBattlefieldReportList = 1984610709;

	public const int uMethodID_UpdateBagCapacity = 880827175;

	public const int uMethodID_UpdateBossAttackHP = 194234428;

	public const int uMethodID_UpdateBossEnergy = 1078836472;

	public const int uMethodID_UpdateBossRandNum = 1798726901;

	public const int uMethodID_UpdateBossRevengeScore = 513037100;

	public const int uMethodID_UpdateBoxGachaInfo = 2130316520;

	public const int uMethodID_UpdateCardCollectInfo = 1269790009;

	public const int uMethodID_UpdateCardCollectInfoMap = 723810891;

	public const int uMethodID_UpdateCardSetCollectInfo = 940707829;

	public const int uMethodID_UpdateCardSetCollectInfoMap = 5944863;

	public const int uMethodID_UpdateCriteriaProgress = 984896135;

	public const int uMethodID_UpdateCurrentBossEvent = 550702895;

	public const int uMethodID_UpdateCurrentEvent = 1268360740;

	public const int uMethodID_UpdateCurrentTournament = 1137783279;

	public const int uMethodID_UpdateDayOnlineRewardInfo = 430739933;

	public const int uMethodID_UpdateDefenceBattlefieldReport = 1978586281;

	public const int uMethodID_UpdateDefenceBattlefieldReportList = 2175867;

	public const int uMethodID_UpdateDefenceBattlefieldReportState = 223474580;

	public const int uMethodID_UpdateElementPowerInfo = 503554034;

	public const int uMethodID_UpdateEnergyStone = 80679162;

	public const int uMethodID_UpdateEventMapID = 1169721936;

	public const int uMethodID_UpdateEventPoint = 2084579741;

	public const int uMethodID_UpdateExp = 2063120734;

	public const int uMethodID_UpdateFriendCardUsedTime = 635848503;

	public const int uMethodID_UpdateFriendMaxNum = 2033853735;

	public const int uMethodID_UpdateFriendNickname = 1912573299;

	public const int uMethodID_UpdateGachaInfo = 2041530889;

	public const int uMethodID_UpdateLostIslandLevel = 777958608;

	public const int uMethodID_UpdateMissionControl = 391442192;

	public const int uMethodID_UpdateMissionInfo = 1493390795;

	public const int uMethodID_UpdateMissionLeftNum = 301619834;

	public const int uMethodID_UpdateMoneyInfo = 235951099;

	public const int uMethodID_UpdateMonthCardLeftDay = 904033952;

	public const int uMethodID_UpdatePvpContinueWin = 1915555834;

	public const int uMethodID_UpdatePvpLeftNum = 2117163872;

	public const int uMethodID_UpdatePvpMoney = 1763202713;

	public const int uMethodID_UpdateSkillCooldownNum = 2083362561;

	public const int uMethodID_UpdateSkillTrainNum = 918653116;

	public const int uMethodID_UpdateStatTutorial = 1443395169;

	public const int uMethodID_UpdateTodayHot = 1811473047;

	public const int uMethodID_UpdateTournamentScore = 691233114;

	public const int uMethodID_UpdateUserEnergy = 557691234;

	public const int uMethodID_UpdateUserFirstFlag = 131916106;

	public const int uMethodID_UpdateUserMission = 880013850;

	public const int uMethodID_UpdateVIPInfo = 1040339868;

	public const int uMethodID_UseDevilFruit = 435033365;

	public const int uMethodID_UseDevilFruitResult = 452879886;

	public const int uMethodID_UseItem = 1812116768;

	public const int uMethodID_UseItemResult = 788969569;

	public const int uMethodID_UserCreateAccount = 243043076;

	/// <summary>
	/// UserCreateAccount has a Result, while UserLogin at 818 splits into Failed at 1964017113 and
	/// OK at 1470820028. These two neighbouring account families use different outcome forms, so
	/// each name must be taken as written.
	/// </summary>
	public const int uMethodID_UserCreateAccountResult = 894833317;

	public const int uMethodID_UserLogin = 216072932;

	public const int uMethodID_UserLoginFailed = 1964017113;

	public const int uMethodID_UserLoginOK = 1470820028;

	public const int uMethodID_UserLogout = 388370667;

	public const int uMethodID_UserNeedRecoverFight = 1451423879;

	public const int uMethodID_UserNeedRecoverFightResult = 1747793840;

	public const int uMethodID_UserNotifyInBattle = 111468739;

	public const int uMethodID_WakeCard = 1235684326;

	public const int uMethodID_WakeCardResult = 495593527;

	/// <summary>
	/// The names from here to the end begin with a lowercase letter after the prefix, as in
	/// changeGachaAck and updateCrystal. They sort after uppercase names in ordinal order, which
	/// places them after uMethodID_WakeCardResult. A case-sensitive search for uMethodID_Update
	/// misses updateCrystal, updateHonor and updatePopularity.
	/// </summary>
	public const int uMethodID_changeGachaAck = 637674265;

	public const int uMethodID_changeGachaBoxReq = 556284483;

	public const int uMethodID_dayRewardRandomItemOK = 1506941095;

	public const int uMethodID_dayRewardRandomItemReq = 1988326479;

	/// <summary>
	/// splitComposeAck is 1438442699 and splitComposeReq is 1438734704, a gap of 292005. As with
	/// Ping and Pong, the nearness of the two values is not enforced, and neither can be derived
	/// from the other.
	/// </summary>
	public const int uMethodID_splitComposeAck = 1438442699;

	public const int uMethodID_splitComposeReq = 1438734704;

	public const int uMethodID_updateCrystal = 114627607;

	public const int uMethodID_updateHonor = 2034822939;

	/// <summary>
	/// A new constant can be declared anywhere in the class. If these values serve as case labels
	/// in a single switch statement, two names with the same value cause a compile error there.
	/// Outside a switch, two names sharing a value compare equal and cannot be told apart by value,
	/// so a new literal should be checked against every existing one first.
	/// </summary>
	public const int uMethodID_updatePopularity = 929504752;

}
