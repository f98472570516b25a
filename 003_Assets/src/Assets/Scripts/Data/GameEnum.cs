///-------------------------------------------------------------------------------------------------
/// Class:      GameEnum
/// Description:   the game's fixed numbers, names and texts
///-------------------------------------------------------------------------------------------------

public static class GameEnum
{
    /// <summary>
    /// Each value spells its own name, so a constant and the literal string other code passes (such
    /// as "Ingame_Panel") name the same panel.
    /// </summary>
    public static class PANEL
    {
        public const string StartNew_Panel = "StartNew_Panel";
        public const string Quest_Panel = "Quest_Panel";
        public const string CardHome_Panel = "CardHome_Panel";
        public const string Mall_Panel = "Mall_Panel";
        public const string Ingame_Panel = "Ingame_Panel";
        public const string BossList2_Panel = "BossList2_Panel";
        public const string BossInfo_Dlg = "BossInfo_Dlg";
        public const string BossEngageModel_Dlg = "BossEngageModel_Dlg";
        public const string BossRanking_Dlg = "BossRanking_Dlg";
        public const string WorldBoss_Dlg = "WorldBoss_Dlg";
        public const string FriendSelect_Dlg = "FriendSelect_Dlg";
        public const string EnergyAdd_Dlg = "EnergyAdd_Dlg";
    }

    // Panel_TopUI.SetTab index
    public enum TopMenu { Quest = 1, Disciples = 4, Social = 6, Mall = 7 }
    // a card's bag in the card screens
    public enum RowLabel { Deck = (int)EBagType.EBT_EQUIP, Bag = (int)EBagType.EBT_CARD }
    public enum TopRowCardNumber { Slot0 = 0 }
    // seconds PanelManagerCtrl.ShowWaitingConfirm waits before OK can be pressed
    public enum ConfirmWaitingTime { BuyCard = 0, BuyCommonItem = 5 }
    // the shops' moneyType (EMoneyType: 1 coin, 2 gold)
    public enum CurrencyType { CT_Coin = 1, CT_Gold = 2, CT_FriendPoint = 3, CT_Crystal = 4, CT_ArenaPoint = 5, CT_LostArenaPoint = 6 }
    /// <summary>
    /// Indexes BossColorString: the seven values line up with its seven colour tags, and
    /// E_WorldBoss (4) gets the same tag as worldBossColor.
    /// </summary>
    public enum BossColor { E_Default, E_Red, E_Killer, E_Legend, E_WorldBoss, E_Portal, E_Super }

    public static string PROMO_URL = "http://promo.example/";
    public static bool DoMobageTransfer = false;
    public static bool SpendingReward = false;

    public const int StartHardMission = 120;
    public const int StartOpenLostIslandMissionHard = 110;
    public const int ForwardMission = 103;
    public const int MinVIP = 0;
    public const int ChatMessageMax = 50;
    public const int MaxEnergyStone = 10;
    public const int FPSummonPrice = 200;
    public const int BPSummonPrice = 50;
    /// <summary>
    /// 24 * 3600 = 86400 seconds, one day.
    /// </summary>
    public const long PlayerCooldown = 24 * 3600;
    public const int ReviveTimeLimit = 3;
    /// <summary>
    /// Has as many entries as ReviveTimeLimit allows revives, and each cost doubles the one before.
    /// </summary>
    public static readonly int[] ReviveCost = { 10, 20, 40 };
    /// <summary>
    /// Four prices, each doubling the one before: 10, 20, 40, 80.
    /// </summary>
    public static readonly int[] BuyMapMoney = { 10, 20, 40, 80 };
    /// <summary>
    /// The same value as RowLabel.Deck.
    /// </summary>
    public const int MissionBag_ID = (int)EBagType.EBT_EQUIP; // the deck

    // shop.Item ids
    public const int CardTenSummonID = 2;
    public const int EquipmentSummonID = 3;
    public const int EquipmentTenSummonID = 4;
    public const int STORE_SUB_TYPE_PIECE = 2;
    // Props.General ids and item types
    public const int SummonTicketID = 70001;
    public const int TicketID_Revive = 70002;
    public const int AddPVPNumItemID = 70003;
    public const int FastEndTicket = 70004;
    public const int BagItemType = 4;
    public const int RuneItemType = 6;
    public const int SplitEquipment = 7;
    public const int CardShardType = 8;
    public const int CardShardType01 = 9;

    // icons of the currencies 99999 coin, 100000 gold, 100001 friend point, 100002 crystal
    public static readonly string[] ItemIcon = { "icon_Coin", "icon_Gold", "icon_FriendPoint", "icon_Crystal" };
    public static readonly string[] IconfontText = { "[FFCC33]G", "[E0C141]S", "[66CCFF]BP" };
    /// <summary>
    /// Read through GetMoneyType by money type. Entry 0 is empty, and each other entry starts with
    /// a space and closes its colour with [-]; for example, type 2 gives " [FFCC33]G[-]".
    /// </summary>
    static readonly string[] MoneyTypeText = { "", " [E0C141]S[-]", " [FFCC33]G[-]", " [E0C141]FP[-]", " [66CCFF]BP[-]", " [FF6633]AP[-]", " [66FF66]LP[-]" };
    /// <summary>
    /// The leading "tNone" lets elements 1-4 index the array directly.
    /// </summary>
    public static readonly string[] ElementString = { "tNone", "tElementWater", "tElementFire", "tElementWind", "tElementEarth" }; // by CardData.Element, 1-4
    public static readonly string[] ElementColorString = { "[00CCFF]", "[FF4400]", "[66FF66]", "[CC9933]", "[FFFFFF]" };
    public static readonly string[] JobTypeString = { "tWarrior", "tMagic", "tMage", "tItem" }; // by CardData.JobType (EJob)
    public static readonly string[] EquipTypeString = { "tNone", "tWeapon", "tHead", "tHorse", "tBonus" }; // by EquipmentData.EquipType, 1-4
    public static readonly string[] SpeedString = { "tSpeed0", "tSpeed1", "tSpeed2", "tSpeed3", "tSpeed4" };
    public static readonly string[] BossColorString = { "[FFFFFF]", "[FF3333]", "[CC66FF]", "[FFCC33]", "[FF6600]", "[33CCFF]", "[FF33CC]" };
    public const string worldBossColor = "[FF6600]";

    // texts, read from the localization by LoadConfig
    public static string CurrencyName = "Gold";
    public static string TournamentName = string.Empty;
    public static string ActivityText = string.Empty;
    public static string PVPEventText = string.Empty;
    public static string BossSummonText = string.Empty;
    public static string LostIslandSummonText = string.Empty;
    /// <summary>
    /// These format strings keep their placeholder patterns only until LoadConfig replaces them.
    /// </summary>
    public static string TwitterText = "{0} {1}";
    public static string SetpEventSummon = "{0} {1} {2}";
    public static string tBoxEventSummonText = "{0} {1} {2} {3}";

    /// <summary>
    /// Overwrites every text above with its localized string. Until this runs, CurrencyName stays
    /// "Gold", the format strings keep their defaults and the rest stay empty.
    /// </summary>
    public static void LoadConfig()
    {
        CurrencyName = StringLoc.Loc("tCurrencyName");
        TournamentName = StringLoc.Loc("tTournamentName");
        ActivityText = StringLoc.Loc("tActivityText");
        PVPEventText = StringLoc.Loc("tPVPEventText");
        BossSummonText = StringLoc.Loc("tBossSummonText");
        LostIslandSummonText = StringLoc.Loc("tLostIslandSummonText");
        TwitterText = StringLoc.Loc("tTwitterText");
        SetpEventSummon = StringLoc.Loc("tSetpEventSummon");
        tBoxEventSummonText = StringLoc.Loc("tBoxEventSummonText");
    }

    /// <summary>
    /// Out-of-range types give an empty string: -1 and 7 both do, and so does 0 through its empty
    /// entry.
    /// </summary>
    public static string GetMoneyType(int type)
    {
        return type >= 0 && type < MoneyTypeText.Length ? MoneyTypeText[type] : string.Empty;
    }

    /// <summary>
    /// A bundle named "abc" gives "abc_9".
    /// </summary>
    public static string GetSmallIcon(string bundleName)
    {
        return bundleName + "_9";
    }

    public static bool isCard(int id)
    {
        return DataManager.Instance.CardData.ContainsKey(id);
    }

    public static bool isEquipment(int id)
    {
        return DataManager.Instance.EquipmentData.ContainsKey(id);
    }

    public static bool isCurrency(int id)
    {
        // Accepts 99999 to 100008 inclusive, ten ids, which include the four currencies ItemIcon
        // lists.
        return id > 99998 && id < 100009;
    }

    // cards that fight, not item cards (exp, joke)
    public static bool IsBattleCard(CardInfo card)
    {
        // Any job type numbered below EJob.Item counts as a battle card.
        return card.Data.JobType < (int)EJob.Item;
    }

    public static bool CanHaveEquipment(CardInfo card)
    {
        // The same rule as IsBattleCard: a card that can fight can carry equipment.
        return IsBattleCard(card);
    }
}
