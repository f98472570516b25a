///-------------------------------------------------------------------------------------------------
/// Description:   the game's constant sets
///-------------------------------------------------------------------------------------------------

// bag ids as the server sends them (SBagGroup: equipbag = the battle deck, cardbag, bankbag, realEquipbag)
public enum EBagType
{
    EBT_EQUIP = 1,
    EBT_DeckCard = 1,
    EBT_CARD = 2,
    EBT_Card = 2,
    EBT_BANK = 3,
    EBT_EQUIPMENT = 4,
    EBT_DEFENSIVE = 5,
}

// card job (CardData.JobType, fighting as Action.ACT_TYPE): 0 warrior, 1 magic (the priest: heals, can't fight alone), 2 mage;
// items (exp cards) have no hit points
public enum EJob { Job_Magic = 1, Item = 3 }

// card attribute ids (SItemAttributeInfo.attrID)
public enum E_Attribute_Type
{
    E_ATT_EXP = 1,
    E_ATT_EVOLVE = 2,
    E_ATT_HP_PERCENT = 3,
    E_ATT_ATK_PERCENT = 4,
    E_ATT_DEF_PERCENT = 5,
    E_ADD_HP_BASIC = 6,
    E_ADD_ATK_BASIC = 7,
    E_ADD_DEF_BASIC = 8,
    E_ATT_ADVANCE_LEVEL = 9,
    E_ATT_PVP_UNAVAILABLE = 13,
    E_ATT_LOSTISLAND_UNAVAILABLE = 14,
}

// CardData.Rarity
public enum E_CardTypeList { E_CARDRECORD_LEVEL_5 = 5 }

public enum SwitchType { None, Fade, Move }

// the usertype the server knows (EUserType)
public enum UserType { Facebook = EUserType.eUserType_Facebook, LorneRio = EUserType.eUserType_JalvaVio }

// how the player logged in last (PlayerPrefs KEY_LoginType); account logins are the server's user types
public enum LoginType { FACEBOOK = (int)UserType.Facebook, SELFREGISTER = (int)UserType.LorneRio, GUEST, TWITTER }

public enum SubmitType { ACCOUNT = 1, FACEBOOK, GUEST, TWITTER }

public enum StartUPStates { START, LOGIN, SELECTLOGIN, CONTINUELOGIN, STATUS }

public enum CardOrderType { LevelHigh = 0, LevelLow, RarityHigh, RarityLow, PowerHigh, PowerLow, AtkHigh, AtkLow }

// cooldown.basic ids
public enum CooldownType { Skill = 0, Friend = 1, PVP = 2 }

// MenuObject.On_OnCombatStart type
public enum EMatchType { EMT_PVP = 2 }

// PlayerInfomation.GameType of the tower modes
public enum ETowerType { ETOWERTYPE_ENDLESS = 6, ETOWERTYPE_DOJO = 7 }

public enum EMAP_ID { EMAP_ID_TUTORIAL = 101, EMAP_ID_LOSTISLAND_1 = 5501 }

public enum ETutorialState_BASE { ETS_HOME = TutorialState.Quest }

// CardData.MonsterType
public enum EnumMonsterType { E_BOSS = 1, E_HOLY_GHOST, E_RAID_BOSS, E_WORLD_BOSS, E_GATE_BOSS, E_SUPER_BOSS }

public enum EShopType { CardShop, EquipShop }

// DayMissionData.MissionType
public enum MissionType { DKT_MISSIONTYPE_GETCARD = 1, DKT_MISSIONTYPE_PVEMAP = 2 }

// a shop item's moneyType
public enum ShopBuyType { COIN = 1, MONEY = 2, GOLD = 4 }

public enum VIPType { FastEnd, BossQuest, LostIsLand, GoldSkill, BattleScroll, Silverdrop, FriendPoint, crystal, HonourCoin, VipShop, Skill }

// TutorialManager steps (see TutorialState)
public static class TutorialType
{
    public const int TUTORIAL_FOLLOW = TutorialState.Upgrade;
    public const int FuseClient = TutorialState.Upgrade;
    public const int EvolveClient = TutorialState.Evolve;
    public const int DevilFruit = TutorialState.Summon;
    public const int Debris = TutorialState.Catch;
    public const int ArenaGuild = TutorialState.PVPArena;
    public const int IslandSystem = TutorialState.LostIsland;
    public const int IslandGuild = TutorialState.LostIsland;
}
