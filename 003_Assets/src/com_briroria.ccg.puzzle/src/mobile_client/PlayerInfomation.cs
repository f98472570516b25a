///-------------------------------------------------------------------------------------------------
/// Class:      PlayerInfomation
/// Description:   the player's state, filled by the login (ChargeSpicy, Panel_StartNew) and the server's callbacks (SessionGameClient)
///-------------------------------------------------------------------------------------------------

using System.Collections.Generic;
using UnityEngine;

public class PlayerInfomation
{
    private static PlayerInfomation m_Instance;
    /// <summary>
    /// Created on first read, with no lock; Reset replaces the object, so a reference kept from
    /// before still shows the old data.
    /// </summary>
    public static PlayerInfomation Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new PlayerInfomation();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// A readonly instance field, not a const, so it is read through an instance;
    /// SaveNickNameInLocal writes the login type under this PlayerPrefs key.
    /// </summary>
    public readonly string KEY_LoginType = "KEY_LoginType";

    // account
    public string UserName = string.Empty;
    public string Password = string.Empty;
    public int UserType;
    public bool IsGuest;
    public string UserID = string.Empty;
    public string UserPaymentID = string.Empty;
    public string LoginToken = string.Empty;
    public bool IsLoggedIn;
    public long CharacterID;
    public string UserNameServer = string.Empty;
    public string NickName = string.Empty;

    // level, money, energy
    public int Level;
    public uint EXP;
    public uint NeedExp;
    public int PrevLevel;
    public uint PrevEXP;
    public uint PrevNeedExp;
    public int Money;
    public int Gold;
    public int Crystal;
    public int FriendPoint;
    public int Energy;
    public int EnergyMax;
    public long EnergyUpdateTime;
    public int energyStone;
    public int CatchTicket { get { return BankBagData.GetNum(40001); } } // the catch tickets (Panel_Catch asks 40001 and 40002 of the area)
    public int GoldTicket { get { return BankBagData.GetNum(40002); } }
    public int MonthCardLeftDay;
    public int getHopeNum;

    // VIP
    public int VIPLevel;
    public int VipMaxLevel;
    public long VIPTime;
    public int VIPExp;
    public int vipGold;
    // what the next VIP level needs (VIP.exp; the top level's own at the top), as exp and as gold spent
    public float VIPNeedExp
    {
        get
        {
            VIPExpData next;
            // The key is VIPLevel + 1 capped at VipMaxLevel - 1: level 3 of max 10 reads entry 4,
            // level 9 or 10 reads entry 9; a missing entry gives 0, as with VipMaxLevel still 0,
            // where the key becomes -1.
            return DataManager.Instance.VIPExpData.TryGetValue(System.Math.Min(VIPLevel + 1, VipMaxLevel - 1), out next) ? next.Exp : 0;
        }
    }
    public float VIPNextGold { get { return VIPNeedExp; } }
    /// <summary>
    /// Not clamped: with 500 needed and vipGold 620 it returns -120.
    /// </summary>
    public float VIPNeedGold { get { return VIPNextGold - vipGold; } }

    // tutorial and quests
    public int TutorialState;
    public int StoryFlag;
    public int MissionState;
    public int MissionState_Hard;
    public int LastQuestID;
    public int LastQuestID_Hard;
    public int GameType;
    public vectorRewardItems PveRewardList;
    public SPveMapCount PveNormalMapCountInfo;
    public SPveMapCount PveHardMapCountInfo;
    public int EventMapID;
    public int EventPoint;
    public SElementPowerInfo elementPower;

    // cards and bags
    public Dictionary<int, CardInfo> DeckData = new Dictionary<int, CardInfo>();
    public Dictionary<int, CardInfo> BagData = new Dictionary<int, CardInfo>();
    public Dictionary<int, EquipmentInfo> EquipmentBagData = new Dictionary<int, EquipmentInfo>();
    public BankBag BankBagData = new BankBag();
    public int BagCapacity;
    public int BagRealEquipCapacity;
    public Dictionary<int, SExtendInfo> ExtendInfo = new Dictionary<int, SExtendInfo>();
    public CardCompare CardComparer = new CardCompareRare(true);
    public EquipCompare EquipComparer = new EquipCompareRare(true);
    public int SkillTrainingNum;
    public int SkillTrainingMax;
    public Dictionary<int, CardCollectInfo> CollectInfo = new Dictionary<int, CardCollectInfo>();
    public Dictionary<int, SCardSetCollectInfo> CollectGroupInfo = new Dictionary<int, SCardSetCollectInfo>();

    // social
    public Dictionary<string, PlayerInfo> FriendDict = new Dictionary<string, PlayerInfo>();
    public Dictionary<string, PlayerInfo> FriendApplicantDict = new Dictionary<string, PlayerInfo>();
    public int FriendMaxNum;
    public PlayerInfo NewFriend;
    public string Friendcode = string.Empty;
    public string Friendreferrer = string.Empty;
    public int Usedfriendcodecount;
    public int Coderewardlvl;
    public Dictionary<long, SMailInfo> Mails = new Dictionary<long, SMailInfo>();
    public List<ChatMessage> ChatMessageGuild = new List<ChatMessage>();
    public List<ChatMessage> ChatMessageBroadcast = new List<ChatMessage>();
    public MyClanInfo Clan;
    public Dictionary<int, long> SocialRewardTime = new Dictionary<int, long>();

    // missions, achievements, daily
    public Dictionary<long, SMissionTrackInfo> MissionInfo = new Dictionary<long, SMissionTrackInfo>();
    public int AchievementNum;
    public int LastAchievementID;
    public SDayOnlineRewardInfo OnlineRewardInfo;

    // PvP and tournament
    public int PVPPoint;
    public int PVPRank;
    public int PVPRank_Old;
    public int PVPValue;
    public long pvplastWintime;
    public int pvpLeftNum;
    public int useScrollNum;
    public int ArenaHonor;
    public PlayerInfo Opponent;
    public Dictionary<long, SBattlefieldReport> AttackReport = new Dictionary<long, SBattlefieldReport>();
    public Dictionary<long, SBattlefieldReport> DefenceReport = new Dictionary<long, SBattlefieldReport>();
    public STournamentData mTournamentData;
    public bool STournamentDataisValid;
    /// <summary>
    /// 0 stands for no tournament data.
    /// </summary>
    public long TournamentTime { get { return mTournamentData == null ? 0 : mTournamentData.endTime; } }

    // bosses
    public SBossInfo NewBoss;
    public mapInt64Int64 BossDamage = new mapInt64Int64();
    public int BossEnergyergy;
    public uint BossEnergyTime;
    public SEventData BossEventData;
    public bool isValid;
    public int bossRandNum;
    public int bossRank;
    public int bossScore;

    // lost island
    public int LostIslandID;
    public int resetNum;
    public vectorInt itemVec;
    public int LostHonor;

    // a new session keeps only how the player logs in
    public void Reset()
    {
        // Only the six fields copied below survive; LoginToken, IsLoggedIn, CharacterID and every
        // bag, mail and friend collection start empty or at their defaults in the new object.
        PlayerInfomation info = new PlayerInfomation();
        info.UserName = UserName;
        info.Password = Password;
        info.UserType = UserType;
        info.IsGuest = IsGuest;
        info.UserID = UserID;
        info.UserPaymentID = UserPaymentID;
        // Replacing the static makes Instance return the new object from here on; the old one is
        // left unchanged.
        m_Instance = info;
    }

    public void SaveNickNameInLocal()
    {
        PlayerPrefs.SetString("KNickName", NickName);
        // A guest saves LoginType.GUEST whatever UserType holds; anyone else saves UserType as is,
        // which for Facebook and self-registered accounts equals the matching LoginType value
        // because that enum is built from the same numbers.
        PlayerPrefs.SetInt(KEY_LoginType, IsGuest ? (int)LoginType.GUEST : UserType);
        PlayerPrefs.Save();
    }

    public void SetTutorialState(int state)
    {
        // The local value is set before the request is sent, and nothing here waits for the
        // server's answer.
        TutorialState = state;
        CS_Main.Instance.g_commModule.SendMessageByGameProtocol(ProtocolGame_SendRequest.SetPlayerTutorial((uint)state));
    }

    // card sets whose cards are all collected and whose reward is not taken yet
    public int CalCollectionNum()
    {
        int num = 0;
        foreach (CardSetData data in DataManager.Instance.CardSetData.Values)
        {
            if (CollectGroupInfo.ContainsKey(data.Id))
            {
                continue;
            }
            // A set with an empty CardID counts as complete, since all starts true; cards {11, 12}
            // with only 11 in CollectInfo leave all false and add 0.
            bool all = true;
            foreach (int id in data.CardID)
            {
                all &= CollectInfo.ContainsKey(id);
            }
            num += all ? 1 : 0;
        }
        return num;
    }

    // the quest map (normal or hard, as Panel_Quest shows it): a stage or area is open up to the stage after the last one cleared
    public bool IsUnlock(int id)
    {
        int next = NextMission();
        // Every BaseID is an area; a level id found here is skipped below, so only stages, the ids
        // no other level names as its base, decide what is open.
        HashSet<int> areas = new HashSet<int>();
        foreach (LevelData data in DataManager.Instance.LevelData.Values)
        {
            areas.Add(data.BaseID);
        }
        foreach (LevelData data in DataManager.Instance.LevelData.Values)
        {
            // Open means some stage with an id not above the next mission has id as itself or as
            // an ancestor, which relies on stage ids growing along the map; with next 1012, stage
            // 1011 passes and opens itself and its area 101.
            if (data.Id <= next && !areas.Contains(data.Id) && InArea(id, data.Id))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNew(int id)
    {
        // True only for the next stage and the areas above it.
        return InArea(id, NextMission());
    }

    int NextMission()
    {
        // Model true reads the hard progress, false the normal progress.
        int state = Panel_Quest.Model ? MissionState_Hard : MissionState;
        Dictionary<int, LevelData> levels = DataManager.Instance.LevelData;
        if (levels.ContainsKey(state))
        {
            // A cleared stage leads to its NextID; the last stage (NextID 0) returns itself, so it
            // stays the next one.
            return levels[state].NextID != 0 ? levels[state].NextID : state;
        }
        // With no known cleared stage (e.g. state 0), the first stage is the lowest id that has a
        // successor; if no level has one, the result is 0.
        int first = 0;
        foreach (LevelData data in levels.Values)
        {
            if (data.NextID != 0 && (first == 0 || data.Id < first))
            {
                first = data.Id;
            }
        }
        return first;
    }

    // id is the stage itself or one of the areas above it
    static bool InArea(int id, int mission)
    {
        Dictionary<int, LevelData> levels = DataManager.Instance.LevelData;
        // The walk climbs BaseID at most 8 levels and stops at the first id that is not a level,
        // so a cycle in the data cannot loop forever.
        for (int i = 0; i < 8 && levels.ContainsKey(mission); i++)
        {
            if (mission == id)
            {
                return true;
            }
            mission = levels[mission].BaseID;
        }
        // The last id reached may be a base that is not itself a level: 1011 → 101 → 10 with no
        // level 10 still matches id 10; id 0 never matches here.
        return mission == id && id != 0;
    }
}
