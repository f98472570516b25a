/*
 * Wraps one int error code that travels through a Packet as a single int and can be turned back
 * into the name of its constant. The named constants run without gaps from 0 to 233, and
 * enumstrings lists their names in the same order, so GetString indexes the array directly with
 * the held value. Read builds a fresh instance with the parameterless constructor and then
 * overwrites its value with the int from the packet, while Write sends that value out unchanged.
 * Get, Set and the int constructor pass the raw int through with no range check, so an instance
 * can hold a code that has no name.
 */
using UnityEngine; 

/// <summary>
/// This is a class rather than a struct, so assigning an instance to another variable shares it:
/// Set through one reference changes what Get and GetString return through every other reference to
/// the same object.
/// </summary>
public class EServerErrorType {
    /// <summary>
    /// Read calls this constructor and then replaces the 0 at once, so this starting value only
    /// lasts in instances built directly in code.
    /// </summary>
    public EServerErrorType()
    {
        _value=(int)0;
    }
    /// <summary>
    /// Stores v as given, with no check against the constant range; a value such as 500 or -3 is
    /// kept, and GetString later returns its fallback text for it.
    /// </summary>
    public EServerErrorType(int v)
    {
        _value=v;
    }
    /// <summary>
    /// The parameterless constructor also sets 0, so an instance that was never set cannot be told
    /// apart from a real eSuccess through Get or GetString.
    /// </summary>
    public const int eSuccess = 0;
    /// <summary>
    /// Every value here is also an index into enumstrings. Inserting a constant between two others
    /// shifts each later value by one, so the matching name must go in at the same position in the
    /// array, or GetString returns a neighbour's name.
    /// </summary>
    public const int eUnknownError = 1;
    public const int eWrongAccountOrPwd = 2;
    public const int eUserAlreadyOnline = 3;
    public const int eAccountFreezed = 4;
    public const int eLoginProgress = 5;
    public const int eInvalidTicket = 6;
    public const int eSystemError = 7;
    public const int eWebLoginTimeOut = 8;
    public const int eUserBeAttacked = 9;
    public const int eNeedNickname = 10;
    public const int eNicknameInvalid = 11;
    /// <summary>
    /// eGS_NoError is 12, not 0. A test that compares Get() with eSuccess treats this code as a
    /// failure, and a test against eGS_NoError treats 0 as one.
    /// </summary>
    public const int eGS_NoError = 12;
    /// <summary>
    /// Example of the index rule: suppose a new code takes 13 here and eGS_InvalidPlayer and every
    /// later constant move up by one, but enumstrings is left as it is. GetString then returns
    /// "eGS_InvalidPlayer" for the new code and "eGS_NoCharacter" for eGS_InvalidPlayer, which is
    /// now 14.
    /// </summary>
    public const int eGS_InvalidPlayer = 13;
    public const int eGS_NoCharacter = 14;
    public const int eGS_AlreadyInSameGame = 15;
    public const int eGS_NoSuchGameServer = 16;
    public const int eGS_GameServerFull = 17;
    public const int eGS_NotInGameServer = 18;
    public const int eGS_AlreadyInSameChannel = 19;
    public const int eGS_AlreadyInChannel = 20;
    public const int eGS_NoSuchChannel = 21;
    public const int eGS_ChannelFull = 22;
    public const int eGS_AlreadyInSameRoom = 23;
    public const int eGS_NoSuchRoom = 24;
    public const int eGS_RoomFull = 25;
    public const int eGS_NoJoinableRoom = 26;
    public const int eGS_RoomStarted = 27;
    public const int eGS_RoomNameError = 28;
    public const int eGS_SeatPlayerExist = 29;
    public const int eGS_SeatIdxInvalid = 30;
    public const int eGS_NotRMoneyoomMaster = 31;
    public const int eGS_UserStateError = 32;
    public const int eGS_UserNotInChannel = 33;
    public const int eGS_UserNotInRoom = 34;
    public const int eGS_UserNotInline = 35;
    /// <summary>
    /// The four eGS_LessMoney_ codes are consecutive from 36 to 39 and are followed by
    /// eGS_LessEnergy at 40. eGS_NoEnergy is a separate code at 42, so a check for one of these
    /// energy codes does not catch the other.
    /// </summary>
    public const int eGS_LessMoney_Coin = 36;
    public const int eGS_LessMoney_Gold = 37;
    public const int eGS_LessMoney_FriendPoint = 38;
    public const int eGS_LessMoney_Crystal = 39;
    public const int eGS_LessEnergy = 40;
    public const int eGS_MapError = 41;
    public const int eGS_NoEnergy = 42;
    public const int eGS_FriendCardError = 43;
    public const int eGS_UserGameTypeError = 44;
    public const int eGS_CardRegionError = 45;
    public const int eGS_LevelNotMatch = 46;
    public const int eGS_CardNotmatch = 47;
    public const int eGS_LessPvPLeftNum = 48;
    /// <summary>
    /// Codes 49 to 51 break the eGS_ run, which picks up again at 52. eGS_ names sit at 12–48,
    /// 52–65, 165, 168, 176 and 177, so no single numeric range selects all of them.
    /// </summary>
    public const int eCreateAccount_ParamError = 49;
    public const int eCreateAccount_NicknameExist = 50;
    public const int eRename_NicknameExist = 51;
    public const int eGS_NOOpponent = 52;
    public const int eGS_SearchPvPTimeLimit = 53;
    public const int eGS_Report_NoExist = 54;
    public const int eGS_ChatTypeError = 55;
    public const int eGS_ChatInTime = 56;
    public const int eGS_ChatNoItem = 57;
    public const int eGS_ChatShutup = 58;
    /// <summary>
    /// The eGS_Skill codes 59 to 63 are separate from the eItemError_ skill codes 108 to 110. For
    /// example eGS_SkillColding is 61 and eItemError_SkillInCooldown is 109, so a check against one
    /// never matches the other.
    /// </summary>
    public const int eGS_SkillSing = 59;
    public const int eGS_SkillBeginSing = 60;
    public const int eGS_SkillColding = 61;
    public const int eGS_SkillExist = 62;
    public const int eGS_SkillIDInvalid = 63;
    public const int eGS_StatusIDInvalid = 64;
    public const int eGS_EffectIDInvalid = 65;
    /// <summary>
    /// The eFriendError_ codes form one unbroken block from 66 to 79, so the test 66 &lt;= code
    /// &amp;&amp; code &lt;= 79 selects exactly these 14 names. eFriendcodeError_NotExist, at 159,
    /// falls outside that range.
    /// </summary>
    public const int eFriendError_NoExist = 66;
    public const int eFriendError_AddSelf = 67;
    public const int eFriendError_Offline = 68;
    public const int eFriendError_NotFriend = 69;
    public const int eFriendError_AlreadyFriend = 70;
    public const int eFriendError_FullFriend = 71;
    public const int eFriendError_TargetFriendFull = 72;
    public const int eFriendError_DeleteFull = 73;
    public const int eFriendError_FullFriendApply = 74;
    public const int eFriendError_HaveApply = 75;
    public const int eFriendError_HaveBeApply = 76;
    public const int eFriendError_HaveGiveEnergy = 77;
    public const int eFriendError_HaveGetEnergy = 78;
    public const int eFriendError_NotBeApply = 79;
    /// <summary>
    /// The eItemError_ codes run from 80 through 125 with no other prefix between them. An entry
    /// added inside this block pushes eExtendError_Max and every later code up by one.
    /// </summary>
    public const int eItemError_rareItemSellOut = 80;
    public const int eItemError_NoExist = 81;
    public const int eItemError_BuyCantFindItem = 82;
    public const int eItemError_BuyCountBeyondLimit = 83;
    public const int eItemError_NotEnoughMoneny = 84;
    public const int eItemError_CantSellItem = 85;
    public const int eItemError_CantCarryMoreofThis = 86;
    public const int eItemError_BagFull = 87;
    public const int eItemError_CantSplitItem = 88;
    public const int eItemError_SplitMoreThanCount = 89;
    public const int eItemError_CantBeSwapped = 90;
    public const int eItemError_CantBeEquiped = 91;
    public const int eItemError_FirstSlotNotEmpty = 92;
    public const int eItemError_EquipmentSlotAvailable = 93;
    public const int eItemError_CampLimit = 94;
    public const int eItemError_InBattle = 95;
    public const int eItemError_AlreadyAdded = 96;
    public const int eItemError_AlreadyEquiped = 97;
    public const int eItemError_CantBeUnEquiped = 98;
    public const int eItemError_SellOut = 99;
    public const int eItemError_NoEquipCard = 100;
    public const int eItemError_Card_Maxlevel = 101;
    public const int eItemError_Card_Levelup_param = 102;
    public const int eItemError_Card_NotEnoughMoneny = 103;
    public const int eItemError_CardSlot_NoExist = 104;
    public const int eItemError_CardSlot_SkillNotMatching = 105;
    public const int eItemError_NoSmallGameTicket = 106;
    public const int eItemError_Card_AttributeMax = 107;
    public const int eItemError_SkillNotExist = 108;
    public const int eItemError_SkillInCooldown = 109;
    public const int eItemError_SkillNotInCooldown = 110;
    public const int eItemError_SpeedUpTypeError = 111;
    public const int eItemError_SkillTrainingFull = 112;
    public const int eItemError_Cardset_NoExist = 113;
    public const int eItemError_Cardset_AlreadyGet = 114;
    public const int eItemError_Cardset_NotFull = 115;
    public const int eItemError_EvolveCard_NotMaxLevel = 116;
    public const int eItemError_EvolveCard_EatCardError = 117;
    public const int eItemError_EvolveCard_HighestLevel = 118;
    public const int eItemError_PVPCOOLDOWNTIME = 119;
    public const int eItemError_NoPVPCOOLDOWN = 120;
    public const int eItemError_LevelupEquip_LessMaterial = 121;
    public const int eItemError_MaterialNotExist = 122;
    public const int eItemError_LevelupEquip_Fail = 123;
    public const int eItemError_WrongMaterial = 124;
    public const int eItemError_MaxEnergy = 125;
    /// <summary>
    /// eExtendError_Max is an ordinary code at 126 in the middle of the list, not a count or an
    /// upper bound. The highest value is eGuild_ConfigError at 233, and enumstrings.Length is 234.
    /// </summary>
    public const int eExtendError_Max = 126;
    /// <summary>
    /// The eMailError_ codes form a block of 11 values from 127 to 137.
    /// </summary>
    public const int eMailError_MailSendFull = 127;
    public const int eMailError_MailRecvFull = 128;
    public const int eMailError_MailPlayerNotExist = 129;
    public const int eMailError_MailLessMoney = 130;
    public const int eMailError_MailInBlackList = 131;
    public const int eMailError_MailParamError = 132;
    public const int eMailError_MailStateError = 133;
    public const int eMailError_MailItemSlotError = 134;
    public const int eMailError_MailTooLong = 135;
    public const int eMailError_MailCannotToSelf = 136;
    public const int eMailError_MailNotExist = 137;
    public const int eDayRewardError_AlreadyGet = 138;
    public const int eVipError_AlreadyGetFreeVip = 139;
    public const int eLeaderboardError_Param = 140;
    public const int eRevengePvPError_NobattleReport = 141;
    public const int eRevengePvPError_AlreadyRevenge = 142;
    public const int eRevengePvPError_InProtect = 143;
    public const int eReplayBattleError_NoExist = 144;
    public const int eBattleError_MatchError = 145;
    public const int eBattleError_VerificationTimeout = 146;
    public const int eEvent_MapLocked = 147;
    public const int eBoss_NotExist = 148;
    public const int eBoss_TypeError = 149;
    /// <summary>
    /// Like eExtendError_Max, eEviveError_Max is just code 150 and marks no boundary; later codes
    /// continue from 151.
    /// </summary>
    public const int eEviveError_Max = 150;
    public const int eDayOnlineRewardError_NoExist = 151;
    public const int eDayOnlineRewardError_AlreadyGet = 152;
    public const int eDayOnlineRewardError_NotFinish = 153;
    public const int eMission_NotFound = 154;
    public const int eMission_AlreadyAccepted = 155;
    public const int eMission_NotAccept = 156;
    public const int eMission_HaveCommit = 157;
    public const int eMission_NotFinish = 158;
    public const int eFriendcodeError_NotExist = 159;
    public const int eBrabevik_AlreadyUsed = 160;
    public const int eBrabevik_NotExist = 161;
    public const int eBrabevik_ShopItemNotExist = 162;
    public const int eBrabevik_MainTypeError = 163;
    public const int eBrabevik_SubTypeError = 164;
    public const int eGS_CurrencyTypeError = 165;
    public const int eNoLevelUpreward = 166;
    /// <summary>
    /// The eBattleError_ codes are not contiguous: they are 145, 146 and this one at 167.
    /// </summary>
    public const int eBattleError_Cheat = 167;
    public const int eGS_LessBossEnergy = 168;
    public const int eEquip_CardNotExist = 169;
    public const int eEquip_EquipNotExist = 170;
    public const int eEquip_EquipTypeNotMatch = 171;
    public const int eEquip_EquipIDError = 172;
    public const int eEquip_CardTypeNotMatch = 173;
    public const int eEquip_splitNotExist = 174;
    public const int eEquip_splitItemNotEnough = 175;
    public const int eGS_CannotResetPveMapCount = 176;
    public const int eGS_HaveReachPveMapMaxCount = 177;
    /// <summary>
    /// The three shop blocks use similar suffixes but hold different values. For example SaveFailed
    /// is 181 for eLostShop_, 186 for eVIPShop_ and 195 for ePvpShop_, so each shop's codes must be
    /// checked separately.
    /// </summary>
    public const int eLostShop_IDError = 178;
    public const int eLostShop_NotEnoughHonor = 179;
    public const int eLostShop_ItemBeSoldOut = 180;
    public const int eLostShop_SaveFailed = 181;
    public const int eLostShop_MaxUnlockNum = 182;
    public const int eLostShop_MaxRefreshNum = 183;
    public const int eVIPShop_IDError = 184;
    public const int eVIPShop_ItemBeSoldOut = 185;
    public const int eVIPShop_SaveFailed = 186;
    public const int eVIPShop_MaxUnlockNum = 187;
    public const int eVIPShop_MaxRefreshNum = 188;
    public const int eVIPShop_AlreadyBeUnlock = 189;
    public const int eVIPlevel_notEnough = 190;
    public const int eLostIsland_CannotReset = 191;
    public const int eExchange_CardError = 192;
    public const int ePvpShop_IDError = 193;
    public const int ePvpShop_ItemBeSoldOut = 194;
    public const int ePvpShop_SaveFailed = 195;
    public const int ePvpShop_MaxUnlockNum = 196;
    public const int ePvpShop_MaxRefreshNum = 197;
    public const int ePvpShop_AlreadyBeUnlock = 198;
    public const int ePvpShop_LessPvpMoney = 199;
    public const int eExchange_LessEnergyStone = 200;
    public const int eNotInTime_hope_send = 201;
    /// <summary>
    /// The eGuild_ codes close the list, with 32 values from 202 through 233.
    /// </summary>
    public const int eGuild_NotThisGuild = 202;
    public const int eGuild_NotEnoughtGold = 203;
    public const int eGuild_NotEnoughtMoney = 204;
    public const int eGuild_NameSoLong = 205;
    public const int eGuild_NameEmpty = 206;
    public const int eGuild_NameExists = 207;
    public const int eGuild_NotEnoughtLevelLimit = 208;
    public const int eGuild_ThisGuildHasEnought = 209;
    public const int eGuild_NotThisMan = 210;
    public const int eGuild_NoAuthorization = 211;
    public const int eGuild_HaveGuild = 212;
    public const int eGuild_NotBelongThisGuild = 213;
    public const int eGuild_24HoursNotJoin = 214;
    public const int eGuild_1HourNotJoin = 215;
    public const int eGuild_LevelNotEnought = 216;
    public const int eGuild_RequestNotExists = 217;
    public const int eGuild_NotThisItem = 218;
    public const int eGuild_HasEquip = 219;
    public const int eGuild_NotEnoughtLiveness = 220;
    public const int eGuild_NotThisPve = 221;
    public const int eGuild_PveHasComplete = 222;
    public const int eGuild_PveCount5 = 223;
    public const int eGuild_PveNotCompleteBefore = 224;
    public const int eGuild_AuctionNoThisItem = 225;
    public const int eGuild_AuctionItemTimeOut = 226;
    public const int eGuild_AuctionHasPrice = 227;
    public const int eGuild_AuctionNotEnoughtDedicate = 228;
    public const int eGuild_AuctionPriceSoLow = 229;
    public const int eGuild_LevelHasMax = 230;
    public const int eGuild_PveNotCompleteCanNotReset = 231;
    public const int eGuild_PveNeverComplete = 232;
    /// <summary>
    /// This is the highest named value. A new code added after it takes 234, and its name must be
    /// added to the end of enumstrings; adding at the end leaves every existing value unchanged.
    /// </summary>
    public const int eGuild_ConfigError = 233;
    /// <summary>
    /// Entry N is the name of the constant whose value is N, so there are 234 entries for 0 to 233.
    /// The field is readonly but its elements are not, so writing into an element changes what
    /// GetString returns for every instance that holds that code.
    /// </summary>
    public static readonly string[]enumstrings={
        "eSuccess",
        "eUnknownError",
        "eWrongAccountOrPwd",
        "eUserAlreadyOnline",
        "eAccountFreezed",
        "eLoginProgress",
        "eInvalidTicket",
        "eSystemError",
        "eWebLoginTimeOut",
        "eUserBeAttacked",
        "eNeedNickname",
        "eNicknameInvalid",
        "eGS_NoError",
        "eGS_InvalidPlayer",
        "eGS_NoCharacter",
        "eGS_AlreadyInSameGame",
        "eGS_NoSuchGameServer",
        "eGS_GameServerFull",
        "eGS_NotInGameServer",
        "eGS_AlreadyInSameChannel",
        "eGS_AlreadyInChannel",
        "eGS_NoSuchChannel",
        "eGS_ChannelFull",
        "eGS_AlreadyInSameRoom",
        "eGS_NoSuchRoom",
        "eGS_RoomFull",
        "eGS_NoJoinableRoom",
        "eGS_RoomStarted",
        "eGS_RoomNameError",
        "eGS_SeatPlayerExist",
        "eGS_SeatIdxInvalid",
        "eGS_NotRMoneyoomMaster",
        "eGS_UserStateError",
        "eGS_UserNotInChannel",
        "eGS_UserNotInRoom",
        "eGS_UserNotInline",
        "eGS_LessMoney_Coin",
        "eGS_LessMoney_Gold",
        "eGS_LessMoney_FriendPoint",
        "eGS_LessMoney_Crystal",
        "eGS_LessEnergy",
        "eGS_MapError",
        "eGS_NoEnergy",
        "eGS_FriendCardError",
        "eGS_UserGameTypeError",
        "eGS_CardRegionError",
        "eGS_LevelNotMatch",
        "eGS_CardNotmatch",
        "eGS_LessPvPLeftNum",
        "eCreateAccount_ParamError",
        "eCreateAccount_NicknameExist",
        "eRename_NicknameExist",
        "eGS_NOOpponent",
        "eGS_SearchPvPTimeLimit",
        "eGS_Report_NoExist",
        "eGS_ChatTypeError",
        "eGS_ChatInTime",
        "eGS_ChatNoItem",
        "eGS_ChatShutup",
        "eGS_SkillSing",
        "eGS_SkillBeginSing",
        "eGS_SkillColding",
        "eGS_SkillExist",
        "eGS_SkillIDInvalid",
        "eGS_StatusIDInvalid",
        "eGS_EffectIDInvalid",
        "eFriendError_NoExist",
        "eFriendError_AddSelf",
        "eFriendError_Offline",
        "eFriendError_NotFriend",
        "eFriendError_AlreadyFriend",
        "eFriendError_FullFriend",
        "eFriendError_TargetFriendFull",
        "eFriendError_DeleteFull",
        "eFriendError_FullFriendApply",
        "eFriendError_HaveApply",
        "eFriendError_HaveBeApply",
        "eFriendError_HaveGiveEnergy",
        "eFriendError_HaveGetEnergy",
        "eFriendError_NotBeApply",
        "eItemError_rareItemSellOut",
        "eItemError_NoExist",
        "eItemError_BuyCantFindItem",
        "eItemError_BuyCountBeyondLimit",
        "eItemError_NotEnoughMoneny",
        "eItemError_CantSellItem",
        "eItemError_CantCarryMoreofThis",
        "eItemError_BagFull",
        "eItemError_CantSplitItem",
        "eItemError_SplitMoreThanCount",
        "eItemError_CantBeSwapped",
        "eItemError_CantBeEquiped",
        "eItemError_FirstSlotNotEmpty",
        "eItemError_EquipmentSlotAvailable",
        "eItemError_CampLimit",
        "eItemError_InBattle",
        "eItemError_AlreadyAdded",
        "eItemError_AlreadyEquiped",
        "eItemError_CantBeUnEquiped",
        "eItemError_SellOut",
        "eItemError_NoEquipCard",
        "eItemError_Card_Maxlevel",
        "eItemError_Card_Levelup_param",
        "eItemError_Card_NotEnoughMoneny",
        "eItemError_CardSlot_NoExist",
        "eItemError_CardSlot_SkillNotMatching",
        "eItemError_NoSmallGameTicket",
        "eItemError_Card_AttributeMax",
        "eItemError_SkillNotExist",
        "eItemError_SkillInCooldown",
        "eItemError_SkillNotInCooldown",
        "eItemError_SpeedUpTypeError",
        "eItemError_SkillTrainingFull",
        "eItemError_Cardset_NoExist",
        "eItemError_Cardset_AlreadyGet",
        "eItemError_Cardset_NotFull",
        "eItemError_EvolveCard_NotMaxLevel",
        "eItemError_EvolveCard_EatCardError",
        "eItemError_EvolveCard_HighestLevel",
        "eItemError_PVPCOOLDOWNTIME",
        "eItemError_NoPVPCOOLDOWN",
        "eItemError_LevelupEquip_LessMaterial",
        "eItemError_MaterialNotExist",
        "eItemError_LevelupEquip_Fail",
        "eItemError_WrongMaterial",
        "eItemError_MaxEnergy",
        "eExtendError_Max",
        "eMailError_MailSendFull",
        "eMailError_MailRecvFull",
        "eMailError_MailPlayerNotExist",
        "eMailError_MailLessMoney",
        "eMailError_MailInBlackList",
        "eMailError_MailParamError",
        "eMailError_MailStateError",
        "eMailError_MailItemSlotError",
        "eMailError_MailTooLong",
        "eMailError_MailCannotToSelf",
        "eMailError_MailNotExist",
        "eDayRewardError_AlreadyGet",
        "eVipError_AlreadyGetFreeVip",
        "eLeaderboardError_Param",
        "eRevengePvPError_NobattleReport",
        "eRevengePvPError_AlreadyRevenge",
        "eRevengePvPError_InProtect",
        "eReplayBattleError_NoExist",
        "eBattleError_MatchError",
        "eBattleError_VerificationTimeout",
        "eEvent_MapLocked",
        "eBoss_NotExist",
        "eBoss_TypeError",
        "eEviveError_Max",
        "eDayOnlineRewardError_NoExist",
        "eDayOnlineRewardError_AlreadyGet",
        "eDayOnlineRewardError_NotFinish",
        "eMission_NotFound",
        "eMission_AlreadyAccepted",
        "eMission_NotAccept",
        "eMission_HaveCommit",
        "eMission_NotFinish",
        "eFriendcodeError_NotExist",
        "eBrabevik_AlreadyUsed",
        "eBrabevik_NotExist",
        "eBrabevik_ShopItemNotExist",
        "eBrabevik_MainTypeError",
        "eBrabevik_SubTypeError",
        "eGS_CurrencyTypeError",
        "eNoLevelUpreward",
        "eBattleError_Cheat",
        "eGS_LessBossEnergy",
        "eEquip_CardNotExist",
        "eEquip_EquipNotExist",
        "eEquip_EquipTypeNotMatch",
        "eEquip_EquipIDError",
        "eEquip_CardTypeNotMatch",
        "eEquip_splitNotExist",
        "eEquip_splitItemNotEnough",
        "eGS_CannotResetPveMapCount",
        "eGS_HaveReachPveMapMaxCount",
        "eLostShop_IDError",
        "eLostShop_NotEnoughHonor",
        "eLostShop_ItemBeSoldOut",
        "eLostShop_SaveFailed",
        "eLostShop_MaxUnlockNum",
        "eLostShop_MaxRefreshNum",
        "eVIPShop_IDError",
        "eVIPShop_ItemBeSoldOut",
        "eVIPShop_SaveFailed",
        "eVIPShop_MaxUnlockNum",
        "eVIPShop_MaxRefreshNum",
        "eVIPShop_AlreadyBeUnlock",
        "eVIPlevel_notEnough",
        "eLostIsland_CannotReset",
        "eExchange_CardError",
        "ePvpShop_IDError",
        "ePvpShop_ItemBeSoldOut",
        "ePvpShop_SaveFailed",
        "ePvpShop_MaxUnlockNum",
        "ePvpShop_MaxRefreshNum",
        "ePvpShop_AlreadyBeUnlock",
        "ePvpShop_LessPvpMoney",
        "eExchange_LessEnergyStone",
        "eNotInTime_hope_send",
        "eGuild_NotThisGuild",
        "eGuild_NotEnoughtGold",
        "eGuild_NotEnoughtMoney",
        "eGuild_NameSoLong",
        "eGuild_NameEmpty",
        "eGuild_NameExists",
        "eGuild_NotEnoughtLevelLimit",
        "eGuild_ThisGuildHasEnought",
        "eGuild_NotThisMan",
        "eGuild_NoAuthorization",
        "eGuild_HaveGuild",
        "eGuild_NotBelongThisGuild",
        "eGuild_24HoursNotJoin",
        "eGuild_1HourNotJoin",
        "eGuild_LevelNotEnought",
        "eGuild_RequestNotExists",
        "eGuild_NotThisItem",
        "eGuild_HasEquip",
        "eGuild_NotEnoughtLiveness",
        "eGuild_NotThisPve",
        "eGuild_PveHasComplete",
        "eGuild_PveCount5",
        "eGuild_PveNotCompleteBefore",
        "eGuild_AuctionNoThisItem",
        "eGuild_AuctionItemTimeOut",
        "eGuild_AuctionHasPrice",
        "eGuild_AuctionNotEnoughtDedicate",
        "eGuild_AuctionPriceSoLow",
        "eGuild_LevelHasMax",
        "eGuild_PveNotCompleteCanNotReset",
        "eGuild_PveNeverComplete",
        "eGuild_ConfigError"
    };
	#region uint8

	#endregion

	#region int8

	#endregion

	#region uint16

	#endregion

	#region int16

	#endregion

	#region uint32

	#endregion

	#region int32

	#endregion

	#region uint64

	#endregion

	#region int64

	#endregion

	#region float

	#endregion

	#region double

	#endregion

	#region EServerErrorType
    /// <summary>
    /// This is the only state an instance carries. Because it is private, outside code reaches it
    /// only through the constructors, Get, Set, Read and Write.
    /// </summary>
    int _value ; 
	/// <summary>
	/// Sends the code as a single int via Packet.WriteInt without checking its range, so a value
	/// with no name is sent as it is. v must not be null, because reading v._value on null throws
	/// NullReferenceException.
	/// </summary>
	public static void Write(Packet ins, EServerErrorType  v)
    {
        ins.WriteInt(v._value);
    }
    /// <summary>
    /// Always produces a new instance, even when the int read is outside 0 to 233. The value is
    /// exactly what ReadInt returns, with no check or mapping.
    /// </summary>
    public static void Read(Packet os, out EServerErrorType v)
    {
        // The instance is created first so that the out parameter v is assigned, as C# requires,
        // before its field is written.
        v = new EServerErrorType();
        v._value = os.ReadInt();
    }

    /// <summary>
    /// Returns the raw int, which may be any value a constructor, Set or Read stored. Compare it
    /// with the constants instead of assuming it is in range.
    /// </summary>
    public int Get()
    {
        return _value;
    }

    /// <summary>
    /// Replaces the code without any check; Set(-1) is accepted, and GetString then returns the
    /// fallback text.
    /// </summary>
    public void Set(int v)
    {
        _value = v;
    }

    /// <summary>
    /// Returns the constant's name for values 0 through enumstrings.Length - 1, and the fixed text
    /// "Unknown Error" otherwise. For example, 3 gives "eUserAlreadyOnline", while -1 and 234 both
    /// fall back.
    /// </summary>
    public string GetString()
    {
        // For an int, > -1 is the same test as >= 0. Together, the two bounds stop the array index
        // from throwing IndexOutOfRangeException.
        if(_value > -1 && _value < enumstrings.Length)
                return enumstrings[_value];
            else
                return "Unknown Error";
    }

    #endregion
}
