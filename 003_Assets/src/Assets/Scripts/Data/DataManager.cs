/*
 * Loads tab-separated configuration tables through ResourceManager into in-memory lookup tables
 * and serves them from one shared instance that is created on first use. The constructor runs
 * Init, which calls each Parse method in turn; each one clears its table, refills it from one text
 * resource, and usually returns that resource's check code. Init folds seven of those codes into
 * GameDataHash, and those seven plus twelve more into AllDataHash. Init is also handed to
 * PatchManager, so any later call reparses every table into the same collection objects. Callers
 * read the tables through properties, and GetDevilBloodData searches one of them by card and
 * level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has only a private constructor, so the single instance is reached through Instance. Every table
/// is filled before that first read returns.
/// </summary>
public class DataManager
{
    /// <summary>
    /// Backing field for Instance. It stays null until the first read of Instance builds the
    /// manager.
    /// </summary>
    private static DataManager m_Instance;
    /// <summary>
    /// Built once in the constructor, before Init runs. Init does not rebuild it, so a rerun of
    /// Init leaves it unchanged.
    /// </summary>
    private CooldownCostDataManager m_CooldownCostData;

    /// <summary>
    /// Each dictionary below holds one entry per key, using the key its Parse method picks, mostly
    /// the row's Id. Each one is cleared and refilled in place whenever Init runs.
    /// </summary>
    private Dictionary<int, CardData> m_CardData = new Dictionary<int, CardData>();
    private Dictionary<int, SkillData> m_SkillData = new Dictionary<int, SkillData>();
    private Dictionary<int, EquipmentData> m_EquipmentData = new Dictionary<int, EquipmentData>();
    private Dictionary<int, UseItemData> m_ItemData = new Dictionary<int, UseItemData>();
    private Dictionary<int, ShopItemData> m_ShopItemData = new Dictionary<int, ShopItemData>();
    /// <summary>
    /// Uses the same row type as m_ShopItemData, but ParseShopExtendData builds its rows with an
    /// extra constructor argument and fills it from another resource.
    /// </summary>
    private Dictionary<int, ShopItemData> m_ShopExtendData = new Dictionary<int, ShopItemData>();
    private Dictionary<int, ModelData> m_ModelData = new Dictionary<int, ModelData>();
    private Dictionary<int, ModelExtendData> m_ModelExtendData = new Dictionary<int, ModelExtendData>();
    private Dictionary<int, LevelData> m_LevelData = new Dictionary<int, LevelData>();
    /// <summary>
    /// Maps column 0 to column 1 of cardlevel.basic, both parsed as integers.
    /// </summary>
    private Dictionary<int, int> m_ExpData = new Dictionary<int, int>();
    /// <summary>
    /// Maps column 0 to column 1 of SkillNumPrice.price, both parsed as integers.
    /// </summary>
    private Dictionary<int, int> m_PriceData = new Dictionary<int, int>();
    private Dictionary<int, CardSetData> m_CardSetData = new Dictionary<int, CardSetData>();
    private Dictionary<int, BattleData> m_BattleData = new Dictionary<int, BattleData>();
    /// <summary>
    /// Same row type as m_BattleData, filled from battlesHard.Basic instead.
    /// </summary>
    private Dictionary<int, BattleData> m_BattleHardData = new Dictionary<int, BattleData>();
    private Dictionary<int, MonsterData> m_MonsterData = new Dictionary<int, MonsterData>();
    /// <summary>
    /// Keyed by the row's line position rather than by any column; see ParseDayRewardData.
    /// </summary>
    private Dictionary<int, RewardData> m_DayRewardData = new Dictionary<int, RewardData>();
    /// <summary>
    /// Init never fills this table; only a call to the public ParseChargeData does.
    /// </summary>
    private Dictionary<int, ChargeItemData> m_ChargeItemData = new Dictionary<int, ChargeItemData>();
    private Dictionary<int, PlayerLevelData> m_PlayerLevelData = new Dictionary<int, PlayerLevelData>();
    /// <summary>
    /// A list in file order rather than a dictionary, so rows are kept without a key and repeats
    /// are all kept.
    /// </summary>
    private List<ShopItemData> m_VipPackageData = new List<ShopItemData>();
    private Dictionary<int, AchievementData> m_AchievementData = new Dictionary<int, AchievementData>();
    private Dictionary<int, CardlevelExp> m_CardlevelExp = new Dictionary<int, CardlevelExp>();
    private Dictionary<int, CardlevelEvolve> m_CardlevelEvolve = new Dictionary<int, CardlevelEvolve>();
    private Dictionary<int, EventData> m_EventData = new Dictionary<int, EventData>();
    private Dictionary<int, BossData> m_BossData = new Dictionary<int, BossData>();
    private Dictionary<int, TournamentData> m_TournamentData = new Dictionary<int, TournamentData>();
    private Dictionary<int, OnLineRewardData> m_OnLineRewardData = new Dictionary<int, OnLineRewardData>();
    private Dictionary<int, CardBagDetailData> m_CardBagDetailData = new Dictionary<int, CardBagDetailData>();
    private Dictionary<int, DayMissionData> m_DayMissionData = new Dictionary<int, DayMissionData>();
    private Dictionary<int, ClanData> m_ClanData = new Dictionary<int, ClanData>();
    private Dictionary<int, ClanSearchMaterailData> m_ClanSearchMaterailData = new Dictionary<int, ClanSearchMaterailData>();
    private Dictionary<int, GuildDonateData> m_GuildDonateData = new Dictionary<int, GuildDonateData>();
    private Dictionary<int, TournamentRewardData> m_TournamentRewardData = new Dictionary<int, TournamentRewardData>();
    private Dictionary<int, VIPExpData> m_VIPExpData = new Dictionary<int, VIPExpData>();
    private Dictionary<int, FriendCodeRewardCountData> m_FriendCodeRewardCountData = new Dictionary<int, FriendCodeRewardCountData>();
    private Dictionary<int, FriendCodeRewardLevelData> m_FriendCodeRewardLevelData = new Dictionary<int, FriendCodeRewardLevelData>();
    private Dictionary<int, DayRewardAccumulateData> m_DayRewardAccumulateData = new Dictionary<int, DayRewardAccumulateData>();
    private Dictionary<int, DayRewardContinuousData> m_DayRewardContinuousData = new Dictionary<int, DayRewardContinuousData>();
    private Dictionary<int, LevelupRewardData> m_LevelupRewardData = new Dictionary<int, LevelupRewardData>();
    private Dictionary<int, MailTypeData> m_MailTypeData = new Dictionary<int, MailTypeData>();
    /// <summary>
    /// Five tip buckets, keyed 0 to 4, built by ParseLoadingTip.
    /// </summary>
    private Dictionary<int, List<string>> m_LoadingTips = new Dictionary<int, List<string>>();
    private Dictionary<int, SearchMapData> m_SearchMapData = new Dictionary<int, SearchMapData>();
    private Dictionary<int, SearchNormalMapItemData> m_SearchNormalMapItemData = new Dictionary<int, SearchNormalMapItemData>();
    private Dictionary<int, LostShopData> m_LostShopData = new Dictionary<int, LostShopData>();
    private Dictionary<int, VIPLevelData> m_VIPLevelData = new Dictionary<int, VIPLevelData>();
    private Dictionary<int, VIPShopData> m_VIPShopData = new Dictionary<int, VIPShopData>();
    private Dictionary<int, VIPnewVIPData> m_VIPnewVIPData = new Dictionary<int, VIPnewVIPData>();
    private Dictionary<int, TournamentShopData> m_TournamentShopData = new Dictionary<int, TournamentShopData>();
    private Dictionary<int, CardlevelEnergyData> m_CardlevelEnergyData = new Dictionary<int, CardlevelEnergyData>();
    private Dictionary<int, LostLandRefreshData> m_LostLandRefreshData = new Dictionary<int, LostLandRefreshData>();
    private Dictionary<int, SearchmaterailFindCardData> m_SearchmaterailFindCardData = new Dictionary<int, SearchmaterailFindCardData>();
    /// <summary>
    /// Flat list of every comma-separated piece of the filterword resource, in file order.
    /// </summary>
    private List<string> m_filterword = new List<string>();
    private Dictionary<int, DevilBloodData> m_DevilBloodData = new Dictionary<int, DevilBloodData>();

    /// <summary>
    /// Order matters here. The cooldown manager exists before Init, and Init runs once before being
    /// registered, so Instance never returns a manager with empty tables.
    /// </summary>
    private DataManager()
    {
        m_CooldownCostData = new CooldownCostDataManager();
        Init();
        // Registers Init as a callback. Each time PatchManager calls it, every table is cleared
        // and reparsed into the same objects, so dictionaries callers obtained earlier show the
        // new contents.
        PatchManager.AddPatchDoneDelegate(new System.Action(Init));
    }

    public static DataManager Instance
    {
        get
        {
            // Creation is deferred to the first read, so that first read pays the whole cost of
            // parsing every table.
            if (m_Instance == null)
            {
                m_Instance = new DataManager();
            }
            return m_Instance;
        }
        // Private, so code outside the class cannot replace the instance.
        private set
        {
            m_Instance = value;
        }
    }
	

    #region 配表数据

    /// <summary>
    /// These properties return the live dictionaries, not copies, so any edit a caller makes
    /// changes the shared table. A setter swaps in a different object, and the next Init then
    /// clears and refills that object rather than the old one.
    /// </summary>
    public Dictionary<int, CardData> CardData
    {
        get { return this.m_CardData; }
        set { this.m_CardData = value; }
    }
    public Dictionary<int, SkillData> SkillData
    {
        get { return this.m_SkillData; }
        set { this.m_SkillData = value; }
    }
    public Dictionary<int, UseItemData> ItemData
    {
        get { return this.m_ItemData; }
        set { this.m_ItemData = value; }
    }
    public Dictionary<int, EquipmentData> EquipmentData
    {
        get { return this.m_EquipmentData; }
        set { this.m_EquipmentData = value; }
    }
    public Dictionary<int, ShopItemData> ShopItemData
    {
        get { return this.m_ShopItemData; }
        set { this.m_ShopItemData = value; }
    }
    public Dictionary<int, ShopItemData> ShopExtendData
    {
        get { return this.m_ShopExtendData; }
        set { this.m_ShopExtendData = value; }
    }
    public Dictionary<int, ModelData> ModelData
    {
        get { return this.m_ModelData; }
        set { this.m_ModelData = value; }
    }
    public Dictionary<int, ModelExtendData> ModelExtendData
    {
        get { return this.m_ModelExtendData; }
        set { this.m_ModelExtendData = value; }
    }
    public Dictionary<int, LevelData> LevelData
    {
        get { return this.m_LevelData; }
        set { this.m_LevelData = value; }
    }
    public Dictionary<int, int> ExpData
    {
        get { return this.m_ExpData; }
        set { this.m_ExpData = value; }
    }
    public Dictionary<int, int> PriceData
    {
        get { return this.m_PriceData; }
        set { this.m_PriceData = value; }
    }
    public Dictionary<int, CardSetData> CardSetData
    {
        get { return this.m_CardSetData; }
        set { this.m_CardSetData = value; }
    }

    /// <summary>
    /// 关卡数据
    /// </summary>
    /// <value>The battle data.</value>
    public Dictionary<int, BattleData> BattleData
    {
        // Filled by ParseBattleData, whose rows must have exactly 13 fields.
        get { return this.m_BattleData; }
        set { this.m_BattleData = value; }
    }

    /// <summary>
    /// 困难 Battle 数据
    /// </summary>
    /// <value>The battle hard data.</value>
    public Dictionary<int, BattleData> BattleHardData
    {
        // Filled by ParseBattleHardData under the same exact-13 field rule.
        get { return this.m_BattleHardData; }
        set { this.m_BattleHardData = value; }
    }
    public Dictionary<int, MonsterData> MonsterData
    {
        get { return this.m_MonsterData; }
        set { this.m_MonsterData = value; }
    }
    public Dictionary<int, RewardData> DayRewardData
    {
        get { return this.m_DayRewardData; }
        set { this.m_DayRewardData = value; }
    }
    public Dictionary<int, ChargeItemData> ChargeItemData
    {
        get { return this.m_ChargeItemData; }
        set { this.m_ChargeItemData = value; }
    }
    public Dictionary<int, PlayerLevelData> PlayerLevelData
    {
        get { return this.m_PlayerLevelData; }
        set { this.m_PlayerLevelData = value; }
    }
    /// <summary>
    /// The list is in file order, because ParseVipItemData appends rather than keys its rows.
    /// </summary>
    public List<ShopItemData> VipPackageData
    {
        get { return this.m_VipPackageData; }
        set { this.m_VipPackageData = value; }
    }
    /// <summary>
    /// Getter only, because the cooldown manager is built once in the constructor.
    /// </summary>
    public CooldownCostDataManager CooldownCostData { get { return this.m_CooldownCostData; } }

    /// <summary>
    /// Getter only, so callers can edit this table but not replace it.
    /// </summary>
    public Dictionary<int, AchievementData> AchivementData { get { return this.m_AchievementData; } }

    public Dictionary<int, CardlevelExp> CardlevelExp { get { return this.m_CardlevelExp; }set { this.m_CardlevelExp = value; } }

    public Dictionary<int, CardlevelEvolve> CardlevelEvolve { get { return this.m_CardlevelEvolve; }set{ this.m_CardlevelEvolve = value;} }

    public Dictionary<int, EventData> EventData { get { return this.m_EventData; } set { this.m_EventData = value; } }

    public Dictionary<int, BossData> BossData { get { return this.m_BossData; } set { this.m_BossData = value; } }

    public Dictionary<int, TournamentData> TournamentData { get { return this.m_TournamentData; } set { this.m_TournamentData = value; } }
    public Dictionary<int, OnLineRewardData> OnLineRewardData { get { return this.m_OnLineRewardData; } set { this.m_OnLineRewardData = value; } }
    public Dictionary<int, CardBagDetailData> CardBagDetailData { get { return this.m_CardBagDetailData; } set { this.m_CardBagDetailData = value; } }
   
    public Dictionary<int, DayMissionData> DayMissionData { get { return this.m_DayMissionData; } set { this.m_DayMissionData = value; } }
    public Dictionary<int, TournamentRewardData> TournamentRewardData { get { return this.m_TournamentRewardData; } set { this.m_TournamentRewardData = value; } }
    public Dictionary<int, VIPExpData> VIPExpData { get { return this.m_VIPExpData; } set { this.m_VIPExpData = value; } }
    public Dictionary<int, FriendCodeRewardCountData> FriendCodeRewardCountData { get { return this.m_FriendCodeRewardCountData; } set { this.m_FriendCodeRewardCountData = value; } }
    public Dictionary<int, FriendCodeRewardLevelData> FriendCodeRewardLevelData { get { return this.m_FriendCodeRewardLevelData; } set { this.m_FriendCodeRewardLevelData = value; } }

    /// <summary>
    /// Exposes m_DayRewardAccumulateData, which is filled from DayReward.Accumulate and keyed by
    /// each row's Day.
    /// </summary>
    public Dictionary<int, DayRewardAccumulateData> DayRewardLJData { get { return this.m_DayRewardAccumulateData; } set { this.m_DayRewardAccumulateData = value; } }

    /// <summary>
    /// Exposes m_DayRewardContinuousData, which is filled from DayReward.Serial and keyed by each
    /// row's Day.
    /// </summary>
    public Dictionary<int, DayRewardContinuousData> DayRewardLXData { get { return this.m_DayRewardContinuousData; } set { this.m_DayRewardContinuousData = value; } }

    public Dictionary<int, LevelupRewardData> LevelupRewardData { get { return this.m_LevelupRewardData; } set { this.m_LevelupRewardData = value; } }
    /// <summary>
    /// Exposes m_SearchMapData, which ParseSearchMapData fills from SearchMaterial.basic.
    /// </summary>
    public Dictionary<int, SearchMapData> SearchHardMapItemData { get { return this.m_SearchMapData; } set { this.m_SearchMapData = value; } }
    public Dictionary<int, SearchNormalMapItemData> SearchNormalMapItemData { get { return this.m_SearchNormalMapItemData; } set { this.m_SearchNormalMapItemData = value; } }


    public Dictionary<int, MailTypeData> MailTypeData { get { return this.m_MailTypeData; } set { this.m_MailTypeData = value; } }

    /// <summary>
    /// After Init, keys 0 to 4 are always present, even when a bucket holds no tips.
    /// </summary>
    public Dictionary<int, List<string>> LoadingTips { get { return this.m_LoadingTips; } set { this.m_LoadingTips = value; } }

    public Dictionary<int, LostShopData> LostShopData { get { return this.m_LostShopData; } set { this.m_LostShopData = value; } }

    public Dictionary<int, VIPLevelData> VIPLevelData { get { return this.m_VIPLevelData; } set { this.m_VIPLevelData = value; } }
    
    public Dictionary<int, VIPShopData> VIPShopData { get { return this.m_VIPShopData; } set { this.m_VIPShopData = value; } }
    
    public Dictionary<int, VIPnewVIPData> VIPnewVIPData { get { return this.m_VIPnewVIPData; } set { this.m_VIPnewVIPData = value; } }

    public Dictionary<int, TournamentShopData> TournamentShopData { get { return this.m_TournamentShopData; } set { this.m_TournamentShopData = value; } }

    public Dictionary<int, CardlevelEnergyData> CardlevelEnergyData { get { return this.m_CardlevelEnergyData; } set { this.m_CardlevelEnergyData = value; } }

    public Dictionary<int, LostLandRefreshData> LostLandRefreshData { get { return this.m_LostLandRefreshData; } set { this.m_LostLandRefreshData = value; } }

    public Dictionary<int, SearchmaterailFindCardData> SearchmaterailFindCardData { get { return this.m_SearchmaterailFindCardData; } set { this.m_SearchmaterailFindCardData = value; } }

    /// <summary>
    /// ClanData, ClanSearchMaterailData and GuildDonateData are getter only. Their contents can
    /// change, but the dictionary objects cannot be swapped.
    /// </summary>
    public Dictionary<int, ClanData> ClanData { get { return this.m_ClanData; } }

    public Dictionary<int, ClanSearchMaterailData> ClanSearchMaterailData { get { return m_ClanSearchMaterailData;} }

    public Dictionary<int, GuildDonateData> GuildDonateData { get { return m_GuildDonateData; } }

    /// <summary>
    /// Rebuilt by ParseFilterword on each Init, with pieces kept exactly as split.
    /// </summary>
    public List<string> Filterword { get { return m_filterword; } set { m_filterword = value; } }

    /// <summary>
    /// Searched by GetDevilBloodData, which matches on card and level rather than on this
    /// dictionary's key.
    /// </summary>
    public Dictionary<int, DevilBloodData> DevilBloodData { get { return this.m_DevilBloodData; } set { this.m_DevilBloodData = value; } }

    #endregion

    /// <summary>
    /// Set by Init from the model, card, skill, battle, hard battle, monster and equipment check
    /// codes.
    /// </summary>
    public int GameDataHash { get { return m_GameDataHash; } }
    /// <summary>
    /// Starts from GameDataHash and folds in twelve more table codes. Tables parsed after the
    /// achievement table add nothing to either hash.
    /// </summary>
    public int AllDataHash { get { return m_AllDataHash; } }

    private int m_GameDataHash;
    private int m_AllDataHash;
    #region 数据解析

    /// <summary>
    /// 读取配表.
    /// </summary>
    private void Init()
    {
        // The first seven results here feed GameDataHash, and the next twelve feed AllDataHash as
        // well.
        int ModelDataHash = ParseModelData();
        int CardDataHash = ParseCardData();
        int SkillDataHash = ParseSkillData();
        int BattleDataHash = ParseBattleData();
        int BattleHardDataHash = ParseBattleHardData();
        int MonsterDataHash = ParseMonsterData();
        int EquipmentDataHash = ParseEquipmentData();

        int LevelDataHash = ParseLevelData();
        int ItemDataHash = ParseItemData();
        int ModelExtendHash = ParseModelExtendData();
        int ShopItemHash = ParseShopItemData();
        int ExpDataHash = ParseExpData();
        int PriceHash = ParsePriceData();
        int CollectSetHash = ParseCollectSetData();
        int DayRewardHash = ParseDayRewardData();
        int VipItemHash = ParseVipItemData();
        int ExtendHash = ParseShopExtendData();
        int PlayerLevelHash = ParsePlayerLevelData();
        int AchievementHash = ParseAchievementData();
        // From this call on, return values are discarded or the methods return nothing, so none of
        // these tables affects either hash.
        ParseCardlevelExpData();
        ParseCardlevelEvolveData();
        ParseEventData();
        ParseBossData();
        ParseLoadingTip();
        ParseTournament();
        ParseOnLineRewardData();
        ParseCardBagDetailData();
        ParseDayMissionData();
        ParseTournamentRewardData();
        ParseVIPExpData();
        ParseFilterword();
        ParseFriendCodeRewardCountData();
        ParseFriendCodeRewardLevelData();
        ParseDayRewardAccumulateData();
        ParseDayRewardContinuousData();
        ParseLevelupRewardData();
        ParseMailTypeDataData();
        ParseSearchMapData();
        ParseSearchNormapMapData();
        ParseLostShopData();
        ParseVIPLevelData();
        ParseVIPShopData();
        ParseVIPnewVIPData();
        ParseClanData();
        ParseClanSearchMaterailData();
        ParseGuildDonateData();
        ParseTournamentShopData();
        ParseCardlevelEnergyData();
        ParseLostLandRefreshData();
        ParseSearchmaterailFindCardData();
		// Last table parsed; its check code is likewise dropped.
		ParseDevilBloodData();

        // Starts from the model table's code and folds each following code into the running value,
        // one at a time, in the order written.
        m_GameDataHash = ModelDataHash;
        m_GameDataHash = CRC32.mergeCRC32(m_GameDataHash, CardDataHash);
        m_GameDataHash = CRC32.mergeCRC32(m_GameDataHash, SkillDataHash);
        m_GameDataHash = CRC32.mergeCRC32(m_GameDataHash, BattleDataHash);
        m_GameDataHash = CRC32.mergeCRC32(m_GameDataHash, BattleHardDataHash);
        m_GameDataHash = CRC32.mergeCRC32(m_GameDataHash, MonsterDataHash);
        m_GameDataHash = CRC32.mergeCRC32(m_GameDataHash, EquipmentDataHash);

        // Seeded with the finished GameDataHash, so AllDataHash covers the seven game tables as
        // well as the twelve below.
        m_AllDataHash = m_GameDataHash;
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, LevelDataHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, ItemDataHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, ModelExtendHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, ShopItemHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, ExpDataHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, PriceHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, CollectSetHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, DayRewardHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, VipItemHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, ExtendHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, PlayerLevelHash);
        m_AllDataHash = CRC32.mergeCRC32(m_AllDataHash, AchievementHash);

        // Prints each game table's check code in hexadecimal, to compare against the combined
        // values logged next.
        Debug.Log(" ModelDataHash: " + ModelDataHash.ToString("X") + " CardDataHash: " + CardDataHash.ToString("X") + " SkillDataHash: " +
            SkillDataHash.ToString("X") + " BattleDataHash: " + BattleDataHash.ToString("X") + " BattleHardDataHash: " + BattleHardDataHash.ToString("X")
            + " MonsterDataHash: " + MonsterDataHash.ToString("X") + " EquipmentDataHash: " + EquipmentDataHash.ToString("X"));

        Debug.Log("AllGameDataHash: " + m_GameDataHash.ToString("X") + " AllDataHash: " + m_AllDataHash.ToString("X"));

        // Runs only after every table has been rebuilt, on first construction and on every rerun
        // of Init.
        GameEnum.LoadConfig();
        //清配表数据释放资源，IOS下配表数据表被释放，初始化频繁会出错
        GC.Collect();
    }

    /// <summary>
    /// Returns the resource's lines and writes its check code into hashCode. Every Parse method
    /// starts that code at 0 and returns whatever this call leaves there.
    /// </summary>
    private string[] LoadText(string name, ref int hashCode)
    {
        return ResourceManager.LoadText(name, ref hashCode);
    }

    /// <summary>
    /// 打印警告
    /// </summary>
    /// <param name="log"></param>
    private void Warn(string log)
    {
        // Used by the column checks to report rows that are dropped; parsing of the table
        // continues afterward.
        LogManager.Log_Warn(log);
    }

    /// <summary>
    /// 解析角色
    /// </summary>
    private int ParseModelData()
    {
        // Every tab table follows this pattern: indices 0 to 2 of the loaded lines are header
        // rows, each later line is split on tabs, and a row with too few fields is reported and
        // dropped. Here a row needs at least 6 fields.
        int CheckCode = 0;
        string[] dataArray = LoadText("model.General", ref CheckCode);

        // Clearing first lets Init rerun without Add meeting keys left from the previous run.
        m_ModelData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            // Split keeps empty cells, so blank fields between or after tabs still count toward
            // the minimum field count.
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 6)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            ModelData model = new ModelData(data);
            // Dictionary.Add throws on a repeated Id and nothing here catches it, so a duplicate
            // row ends Init before the remaining tables are parsed.
            m_ModelData.Add(model.Id, model);
        }
        // The code comes from the loaded resource, not from the rows accepted above, so dropped
        // rows do not alter it.
        return CheckCode;
    }

    /// <summary>
    /// Same pattern as ParseModelData over model_Client.General, with at least 7 fields per row.
    /// </summary>
    private int ParseModelExtendData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("model_Client.General", ref CheckCode);

        m_ModelExtendData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 7)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            ModelExtendData model = new ModelExtendData(data);
            m_ModelExtendData.Add(model.Id, model);
        }
        return CheckCode;
    }

    /// <summary>
    /// 解析卡片
    /// </summary>
    private int ParseCardData()
    {
        // Same pattern over card.General. A row needs at least 34 fields, and extra trailing
        // fields are accepted.
        int CheckCode = 0;
        string[] dataArray =LoadText("card.General", ref CheckCode);

        m_CardData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 34)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            CardData cardData = new CardData(data);
            m_CardData.Add(cardData.Id, cardData);
        }
        return CheckCode;
    }

    /// <summary>
    /// 解析技能
    /// </summary>
    private int ParseSkillData()
    {
        // Same pattern over skill.Basic, with at least 27 fields per row.
        int CheckCode = 0;
        string[] dataArray = LoadText("skill.Basic", ref CheckCode);

        m_SkillData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 27)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            SkillData skillData = new SkillData(data);
            m_SkillData.Add(skillData.Id, skillData);
        }

        return CheckCode;
    }

    /// <summary>
    /// 解析装备
    /// </summary>
    private int ParseEquipmentData()
    {
        // Same pattern over Equipment.basic, with at least 45 fields per row.
        int CheckCode = 0;
        string[] dataArray = LoadText("Equipment.basic", ref CheckCode);

        m_EquipmentData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 45)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            EquipmentData skillData = new EquipmentData(data);
            m_EquipmentData.Add(skillData.Id, skillData);
        }
        return CheckCode;
    }

    /// <summary>
    /// 道具数据
    /// </summary>
    private int ParseItemData()
    {
        // First pass: Props.General rows with at least 20 fields become the base item entries.
        int CheckCode = 0;
        string[] dataArray = LoadText("Props.General", ref CheckCode);

        m_ItemData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 20)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            UseItemData skillData = new UseItemData(data);
            m_ItemData.Add(skillData.Id, skillData);
        }

        // The second resource must be read after the Props loop. Each DevilFruit row updates an
        // item that loop already added; the pass neither clears nor adds entries.
        int FruitCheckCode = 0;
        dataArray = LoadText("DevilFruit.basic", ref FruitCheckCode);
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            // A fruit row needs at least 8 fields, or it is reported and its item is left
            // unchanged.
            if (data.Length < 8)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            // Column 0 is parsed as the item Id. A non-numeric value throws FormatException, and
            // an Id absent from Props throws KeyNotFoundException; either one stops Init.
            UseItemData fruitItem = m_ItemData[int.Parse(data[0])];
            fruitItem.SetAttribute(data, 2, 3);
        }
        // Merges both resources' codes, so both files count toward the single value this table
        // feeds into AllDataHash.
        return CRC32.mergeCRC32(CheckCode, FruitCheckCode);
    }
    // 替换 UseItemData 中的惡魔果實的屬性加成,共二行屬性


    /// <summary>
    /// 钻石数据
    /// </summary>
    private int ParseShopItemData()
    {
        // Same pattern over shop.Item, with at least 8 fields per row.
        int CheckCode = 0;
        string[] dataArray = LoadText("shop.Item", ref CheckCode);

        m_ShopItemData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 8)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            ShopItemData zuanshi = new ShopItemData(data);
            m_ShopItemData.Add(zuanshi.Id, zuanshi);
        }
        return CheckCode;
    }

    /// <summary>
    /// Extend.Basic rows also become ShopItemData, built with the extra argument 2, and go into
    /// their own table keyed by Id.
    /// </summary>
    private int ParseShopExtendData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("Extend.Basic", ref CheckCode);

        m_ShopExtendData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 8)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            ShopItemData zuanshi = new ShopItemData(data, 2);
            m_ShopExtendData.Add(zuanshi.Id, zuanshi);
        }
        return CheckCode;
    }

    /// <summary>
    /// VIP.BuyVip rows need only 2 fields and are built with argument 1. They are appended to a
    /// list, so neither the order nor repeated Ids are checked.
    /// </summary>
    private int ParseVipItemData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("VIP.BuyVip", ref CheckCode);

        m_VipPackageData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 2)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            ShopItemData vipPackage = new ShopItemData(data, 1);
            m_VipPackageData.Add(vipPackage);
        }
        return CheckCode;
    }
    

    /// <summary>
    /// Same pattern over maplist.basic, with at least 22 fields per row.
    /// </summary>
    private int ParseLevelData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("maplist.basic", ref CheckCode);

        m_LevelData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 22)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            LevelData levelData = new LevelData(data);
            m_LevelData.Add(levelData.Id, levelData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Same pattern over playerlevel.level, with at least 10 fields per row.
    /// </summary>
    private int ParsePlayerLevelData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("playerlevel.level", ref CheckCode);

        m_PlayerLevelData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 10)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            PlayerLevelData pldata = new PlayerLevelData(data);
            m_PlayerLevelData.Add(pldata.Id, pldata);
        }
        return CheckCode;
    }

    /// <summary>
    /// Builds a plain integer map, with column 0 as the key and column 1 as the value. int.Parse
    /// throws on a non-integer cell and stops Init. Fields past the second are ignored.
    /// </summary>
    private int ParseExpData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("cardlevel.basic", ref CheckCode);

        m_ExpData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 2)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            m_ExpData.Add(int.Parse(data[0]), int.Parse(data[1]));
        }
        return CheckCode;
    }

    /// <summary>
    /// Same two-integer layout as ParseExpData, read from SkillNumPrice.price.
    /// </summary>
    private int ParsePriceData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("SkillNumPrice.price", ref CheckCode);

        m_PriceData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 2)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            m_PriceData.Add(int.Parse(data[0]), int.Parse(data[1]));
        }
        return CheckCode;
    }

    /// <summary>
    /// 收集套组
    /// </summary>
    private int ParseCollectSetData()
    {
        // Same pattern over cardset.basic, with at least 8 fields per row.
        int CheckCode = 0;
        string[] dataArray = LoadText("cardset.basic", ref CheckCode);

        m_CardSetData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 8)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            CardSetData cardSetData = new CardSetData(data);
            m_CardSetData.Add(cardSetData.Id, cardSetData);
        }
        return CheckCode;
    }

    /// <summary>
    /// 关卡数据
    /// </summary>
    private int ParseBattleData()
    {
        // Reads battles.Basic, where the column test is an exact match.
        int CheckCode = 0;
        string[] dataArray = LoadText("battles.Basic", ref CheckCode);

        m_BattleData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            // Requires exactly 13 fields. A row with 12 or with 14 fields is reported and skipped,
            // unlike the minimum checks elsewhere.
            if (data.Length != 13)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            BattleData battleData = new BattleData(data);
            m_BattleData.Add(battleData.Id, battleData);
        }
        return CheckCode;
    }

    /// <summary>
    /// 困难关卡数据
    /// </summary>
    private int ParseBattleHardData()
    {
        // Same exact-13 rule as ParseBattleData, writing into the separate hard table with the
        // same row type.
        int CheckCode = 0;
        string[] dataArray = LoadText("battlesHard.Basic", ref CheckCode);

        m_BattleHardData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length != 13)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            BattleData battleData = new BattleData(data);
            m_BattleHardData.Add(battleData.Id, battleData);
        }
        return CheckCode;
    }

    /// <summary>
    /// 怪物数据
    /// </summary>
    private int ParseMonsterData()
    {
        // Same pattern over monster.Basic, with at least 11 fields per row.
        int CheckCode = 0;
        string[] dataArray = LoadText("monster.Basic", ref CheckCode);

        m_MonsterData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length < 11)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            MonsterData monsterData = new MonsterData(data);
            m_MonsterData.Add(monsterData.Id, monsterData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Rows must have exactly 6 fields. Keys come from line position, not from any column.
    /// </summary>
    private int ParseDayRewardData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("DayReward.reward", ref CheckCode);

        m_DayRewardData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length != 6)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            RewardData dayrewardData = new RewardData(data);

            m_DayRewardData.Add(i - 2, dayrewardData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Public and not called by Init, so ChargeItemData stays empty until this runs, and its code
    /// is part of neither hash. Rows must have exactly 3 fields.
    /// </summary>
    public int ParseChargeData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("charge.android", ref CheckCode);

        m_ChargeItemData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length != 3)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }

            ChargeItemData chargeItemData = new ChargeItemData(data);
            m_ChargeItemData.Add(chargeItemData.Id, chargeItemData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads achievement.basic; its code is the last one folded into AllDataHash.
    /// </summary>
    private int ParseAchievementData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("achievement.basic", ref CheckCode);

        m_AchievementData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            // The test is <= 12, so a row needs at least 13 fields: 12 is rejected and 13 is
            // accepted.
            if (data.Length <= 12)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            AchievementData achivementdata = new AchievementData(data);
            m_AchievementData.Add(achivementdata.Id, achivementdata);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads cardlevel.Exp, which requires exactly 4 fields. Its warning names the table, unlike
    /// most.
    /// </summary>
    private int ParseCardlevelExpData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("cardlevel.Exp", ref CheckCode);

        m_CardlevelExp.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length != 4)
            {
                Warn(@"The source data(CardlevelExp) seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            CardlevelExp cleData = new CardlevelExp(data);
            // Keyed by Rare rather than an Id, so there is one row per Rare value and a repeated
            // value throws.
            m_CardlevelExp.Add(cleData.Rare, cleData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads cardlevel.evolve, which requires exactly 6 fields, keyed by ID.
    /// </summary>
    private int ParseCardlevelEvolveData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("cardlevel.evolve", ref CheckCode);

        m_CardlevelEvolve.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length != 6)
            {
                Warn(@"The source data(CardlevelEvolv) seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            CardlevelEvolve evolveData = new CardlevelEvolve(data);
            m_CardlevelEvolve.Add(evolveData.ID, evolveData);
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads eventRank.Text from index 2, one line earlier than most tables.
    /// </summary>
    private int ParseEventData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("eventRank.Text", ref CheckCode);

        m_EventData.Clear();
        //Excel转为Txt的配表处理中，修改到第二行
        for (int i = 2; i < dataArray.Length; i++)
        {
            // There is no column check here: every line from index 2 on is passed to EventData as
            // it comes from LoadText.
            string[] data = dataArray[i].Split(new char[] { '\t' });
            EventData eventData = new EventData(data);
            m_EventData.Add(eventData.Id, eventData);
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads Raid.RaidBoss, keyed by Id.
    /// </summary>
    private int ParseBossData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("Raid.RaidBoss", ref CheckCode);

        m_BossData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            // The test is <= 16, so a row needs at least 17 fields.
            if (data.Length <= 16)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            BossData bossData = new BossData(data);
            m_BossData.Add(bossData.Id, bossData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads tournament.Sheet1 with no column check; each row from index 3 goes straight to
    /// TournamentData.
    /// </summary>
    private int ParseTournament()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("tournament.Sheet1", ref CheckCode);

        m_TournamentData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            TournamentData tournamentdata = new TournamentData(data);
            m_TournamentData.Add(tournamentdata.Id, tournamentdata);
        }
        return CheckCode;
    }
    /// <summary>
    /// Returns nothing, so this resource's code is dropped. It reads from index 0 with no header
    /// skipping and sorts lines into five buckets using marker lines.
    /// </summary>
    private void ParseLoadingTip()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("loadingTips", ref CheckCode);

        m_LoadingTips.Clear();
        // All five buckets are created up front, so keys 0 to 4 exist even when the resource has
        // no tips.
        m_LoadingTips.Add(0, new List<string>());
        m_LoadingTips.Add(1, new List<string>());
        m_LoadingTips.Add(2, new List<string>());
        m_LoadingTips.Add(3, new List<string>());
        m_LoadingTips.Add(4, new List<string>());
        int count = 0;
        for (int i = 0; i < dataArray.Length; i++)
        {
            // A line equal to the next number starts the next bucket, and any other line is a tip
            // for the current one. Example: the lines tipA, 1, tipB, 2, tipC give bucket 0 = tipA,
            // 1 = tipB, 2 = tipC. A number out of order is stored as a tip. A tip after a marker 5
            // would index key 5, which does not exist, and throw.
            if (dataArray[i] == (count + 1).ToString())
            {
                count++;
            }
            else
            {
                m_LoadingTips[count].Add(dataArray[i]);
            }
        }
    }
    /// <summary>
    /// Reads OnlineReward.reward with no column check, keyed by Id.
    /// </summary>
    private int ParseOnLineRewardData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("OnlineReward.reward", ref CheckCode);

        m_OnLineRewardData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            OnLineRewardData olinedata = new OnLineRewardData(data);
            m_OnLineRewardData.Add(olinedata.Id, olinedata);
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads cardbagdetail.Sheet1 from index 2, like ParseEventData, with no column check.
    /// </summary>
    private int ParseCardBagDetailData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("cardbagdetail.Sheet1", ref CheckCode);

        m_CardBagDetailData.Clear();
        for (int i = 2; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            CardBagDetailData cardbagdata = new CardBagDetailData(data);
            m_CardBagDetailData.Add(cardbagdata.Id, cardbagdata);
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads DayMission.basic with no column check.
    /// </summary>
    private int ParseDayMissionData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("DayMission.basic", ref CheckCode);

        m_DayMissionData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            DayMissionData daymissiondata = new DayMissionData(data);
            // Unlike the other tables, a repeated Id is logged as an error instead of throwing.
            // The first row with that Id is kept, and parsing continues.
            if (!m_DayMissionData.ContainsKey(daymissiondata.Id))
            {
                m_DayMissionData.Add(daymissiondata.Id, daymissiondata);
            }
            else
            {
                Debug.LogError("Parse DayMission.basic.txt is error. ID is Repeat" + daymissiondata.Id);
            }
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads TournamentReward.basic with no column check, keyed by Id.
    /// </summary>
    private int ParseTournamentRewardData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("TournamentReward.basic", ref CheckCode);

        m_TournamentRewardData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            TournamentRewardData tournamentrewarddata = new TournamentRewardData(data);
            m_TournamentRewardData.Add(tournamentrewarddata.Id, tournamentrewarddata);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads VIP.exp with no column check.
    /// </summary>
    private int ParseVIPExpData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("VIP.exp", ref CheckCode);

        m_VIPExpData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            VIPExpData vipexpdata = new VIPExpData(data);
            // Keyed by VipLevel, so there is one row per VIP level and a repeat throws.
            m_VIPExpData.Add(vipexpdata.VipLevel, vipexpdata);
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads FriendCodeReward.Count with no column check.
    /// </summary>
    private int ParseFriendCodeRewardCountData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("FriendCodeReward.Count", ref CheckCode);

        m_FriendCodeRewardCountData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            FriendCodeRewardCountData friendcodedata = new FriendCodeRewardCountData(data);
            // Keyed by FriendCount, so a repeated count throws and stops Init.
            m_FriendCodeRewardCountData.Add(friendcodedata.FriendCount, friendcodedata);
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads FriendCodeReward.Level with no column check.
    /// </summary>
    private int ParseFriendCodeRewardLevelData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("FriendCodeReward.Level", ref CheckCode);

        m_FriendCodeRewardLevelData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            FriendCodeRewardLevelData friendcodedata = new FriendCodeRewardLevelData(data);
            // Keyed by level, so a repeated level throws and stops Init.
            m_FriendCodeRewardLevelData.Add(friendcodedata.level, friendcodedata);

        }
        return CheckCode;
    }

    /// <summary>
    /// Reads DayReward.Accumulate, keyed by each row's Day, so there is one entry per day.
    /// </summary>
    private int ParseDayRewardAccumulateData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("DayReward.Accumulate", ref CheckCode);

        m_DayRewardAccumulateData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            DayRewardAccumulateData dayrewardljdata = new DayRewardAccumulateData(data);
            m_DayRewardAccumulateData.Add(dayrewardljdata.Day, dayrewardljdata);

        }
        return CheckCode;
    }

    /// <summary>
    /// Reads DayReward.Serial, keyed by each row's Day, so there is one entry per day.
    /// </summary>
    private int ParseDayRewardContinuousData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("DayReward.Serial", ref CheckCode);

        m_DayRewardContinuousData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            DayRewardContinuousData dayrewardlxdata = new DayRewardContinuousData(data);
            m_DayRewardContinuousData.Add(dayrewardlxdata.Day, dayrewardlxdata);

        }
        return CheckCode;
    }
    /// <summary>
    /// Reads levelupReward.reward, keyed by Level, with no column check.
    /// </summary>
    private int ParseLevelupRewardData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("levelupReward.reward", ref CheckCode);

        m_LevelupRewardData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            LevelupRewardData leveluprewarddata = new LevelupRewardData(data);
            m_LevelupRewardData.Add(leveluprewarddata.Level, leveluprewarddata);

        }
        return CheckCode;
    }

    /// <summary>
    /// Reads MailType from index 3, keyed by Id, with no column check.
    /// </summary>
    private int ParseMailTypeDataData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("MailType", ref CheckCode);

        m_MailTypeData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            MailTypeData mailtypedata = new MailTypeData(data);
            m_MailTypeData.Add(mailtypedata.Id, mailtypedata);
        }
        return CheckCode;
    }

    /// <summary>
    /// Returns nothing, so its code is dropped. It reads every line from index 0, with no header
    /// rows.
    /// </summary>
    private void ParseFilterword()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("filterword", ref CheckCode);

        m_filterword.Clear();
        for (int i = 0; i < dataArray.Length; i++)
        {
            // Each piece is kept as it is, with no trimming or removal of repeats. For example,
            // the lines a,b and b,c give a, b, b, c.
            string[] data = dataArray[i].Split(new char[] { ',' });
            for (int j = 0; j < data.Length; j++)
            {
                m_filterword.Add(data[j]);
            }
        }
    }

    /// <summary>
    /// Reads SearchMaterial.basic from index 2 with no column check. The table is read back through
    /// SearchHardMapItemData.
    /// </summary>
    private int ParseSearchMapData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("SearchMaterial.basic", ref CheckCode);

        m_SearchMapData.Clear();
        //Excel转为Txt的配表处理中，修改到第二行
        for (int i = 2; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            SearchMapData eventData = new SearchMapData(data);
            m_SearchMapData.Add(eventData.Id, eventData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads searchmaterail.normal from index 2 with no column check, keyed by Id.
    /// </summary>
    private int ParseSearchNormapMapData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("searchmaterail.normal", ref CheckCode);

        m_SearchNormalMapItemData.Clear();
        //Excel转为Txt的配表处理中，修改到第二行
        for (int i = 2; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            SearchNormalMapItemData eventData = new SearchNormalMapItemData(data);
            m_SearchNormalMapItemData.Add(eventData.Id, eventData);
        }
        return CheckCode;
    }
    
    /// <summary>
    /// Reads LostShop.basic, keyed by ID, with no column check.
    /// </summary>
    private int ParseLostShopData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("LostShop.basic", ref CheckCode);

        m_LostShopData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            LostShopData lostShopData = new LostShopData(data);
            m_LostShopData.Add(lostShopData.ID, lostShopData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads VIP.Shop, keyed by ID, with no column check.
    /// </summary>
    private int ParseVIPShopData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("VIP.Shop", ref CheckCode);

        m_VIPShopData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            VIPShopData vipShopData = new VIPShopData(data);
            m_VIPShopData.Add(vipShopData.ID, vipShopData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads VIP.NewVip, keyed by VipLevel, so there is one row per level.
    /// </summary>
    private int ParseVIPnewVIPData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("VIP.NewVip", ref CheckCode);

        m_VIPnewVIPData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            VIPnewVIPData vipShopData = new VIPnewVIPData(data);
            m_VIPnewVIPData.Add(vipShopData.VipLevel, vipShopData);
        }
        return CheckCode;
    }



    /// <summary>
    /// Reads TournamentReward.shop, keyed by ID, with no column check.
    /// </summary>
    private int ParseTournamentShopData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("TournamentReward.shop", ref CheckCode);

        m_TournamentShopData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            TournamentShopData tnShopData = new TournamentShopData(data);
            m_TournamentShopData.Add(tnShopData.ID, tnShopData);
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads cardlevel.Energy, keyed by Num, so a repeated Num throws.
    /// </summary>
    private int ParseCardlevelEnergyData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("cardlevel.Energy", ref CheckCode);

        m_CardlevelEnergyData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            CardlevelEnergyData energyData = new CardlevelEnergyData(data);
            m_CardlevelEnergyData.Add(energyData.Num, energyData);
        }
        return CheckCode;
    }
    /// <summary>
    /// Reads LostLand.Refresh, keyed by ID, with no column check.
    /// </summary>
    private int ParseLostLandRefreshData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("LostLand.Refresh", ref CheckCode);

        m_LostLandRefreshData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            LostLandRefreshData lostLandrefreshData = new LostLandRefreshData(data);
            m_LostLandRefreshData.Add(lostLandrefreshData.ID, lostLandrefreshData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads searchmaterail.FindCard, keyed by CardID, so only one row per card is allowed.
    /// </summary>
    private int ParseSearchmaterailFindCardData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("searchmaterail.FindCard", ref CheckCode);

        m_SearchmaterailFindCardData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            SearchmaterailFindCardData FindCardData = new SearchmaterailFindCardData(data);
            m_SearchmaterailFindCardData.Add(FindCardData.CardID, FindCardData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads cardlevel.advance into the table GetDevilBloodData searches. Keying by Id lets several
    /// rows share a card at different levels.
    /// </summary>
    private int ParseDevilBloodData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("cardlevel.advance", ref CheckCode);

        m_DevilBloodData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            DevilBloodData devilbloodData = new DevilBloodData(data);
            m_DevilBloodData.Add(devilbloodData.Id, devilbloodData);
        }
        return CheckCode;
    }
    
    /// <summary>
    /// Reads VIP.Level, keyed by VipLevel, with no column check.
    /// </summary>
    private int ParseVIPLevelData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("VIP.Level", ref CheckCode);

        m_VIPLevelData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            VIPLevelData vipLevelData = new VIPLevelData(data);
            m_VIPLevelData.Add(vipLevelData.VipLevel, vipLevelData);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads Guild.Level. Rows need exactly 7 fields and are keyed by Level.
    /// </summary>
    private int ParseClanData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("Guild.Level", ref CheckCode);
        m_ClanData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length != 7)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            ClanData earsegment = new ClanData(data);
            m_ClanData.Add(earsegment.Level, earsegment);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads searchmaterail.guild. Rows need exactly 8 fields and are keyed by MapId.
    /// </summary>
    private int ParseClanSearchMaterailData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("searchmaterail.guild", ref CheckCode);
        m_ClanSearchMaterailData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length != 8)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            ClanSearchMaterailData earsegment = new ClanSearchMaterailData(data);
            m_ClanSearchMaterailData.Add(earsegment.MapId, earsegment);
        }
        return CheckCode;
    }

    /// <summary>
    /// Reads Guild.Donate. Rows need exactly 4 fields and are keyed by ID.
    /// </summary>
    private int ParseGuildDonateData()
    {
        int CheckCode = 0;
        string[] dataArray = LoadText("Guild.Donate", ref CheckCode);
        m_GuildDonateData.Clear();
        for (int i = 3; i < dataArray.Length; i++)
        {
            string[] data = dataArray[i].Split(new char[] { '\t' });
            if (data.Length != 4)
            {
                Warn(@"The source data seems to have an inconsistent number of columns: " + data.Length);
                continue;
            }
            GuildDonateData earsegment = new GuildDonateData(data);
            m_GuildDonateData.Add(earsegment.ID, earsegment);
        }
        return CheckCode;
    }
    #endregion

    #region apis
    /// <summary>
    /// Does a linear scan for the row whose CardID equals the card's ID and whose AdvanceLv equals
    /// the card's AdvanceLevel, plus one when IsNext is true. Example: AdvanceLevel 2 with IsNext
    /// true looks for AdvanceLv 3. It returns null when nothing matches, such as past the last
    /// level listed.
    /// </summary>
    public DevilBloodData GetDevilBloodData(CardInfo pCardInfo, bool IsNext)
    {
        DevilBloodData newData = null;
        foreach (var cItem in m_DevilBloodData)
        {
            DevilBloodData cData = cItem.Value;
            // The same value is computed on every pass. Because pCardInfo is first read here, a
            // null card throws only when the table has rows.
            int CurrentLv = pCardInfo.AdvanceLevel + (IsNext ? 1 : 0);
            if (cData.CardID == pCardInfo.ID && CurrentLv == cData.AdvanceLv)
            {
                newData = cData;
                // Stops at the first match. If two rows share both card and level, the one
                // returned depends on the dictionary's enumeration order.
                break;
            }
        }
        return newData;
    }
    #endregion

    // the catch game's special cards (CatchCardItem: 1 loses time, 2 and 3 add time)
    public enum SpecialCardIDs
    {
        /// <summary>
        /// Values are explicit, so code that stores or compares these numbers keeps working if the
        /// members are reordered.
        /// </summary>
        TimeSub = 1,
        TimeAdd2 = 2,
        TimeAdd = 3,
        BlackCard = 4,
    }
}
