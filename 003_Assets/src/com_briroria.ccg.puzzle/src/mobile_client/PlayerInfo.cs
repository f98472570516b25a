///-------------------------------------------------------------------------------------------------
/// Class:      PlayerInfo
/// Description:    玩家信息
///-------------------------------------------------------------------------------------------------
using System.Collections.Generic;

/// <summary>
/// Holds a player summary built from whichever server record is at hand. Each constructor fills
/// only the fields that record carries, so the rest keep their defaults: empty strings, zero, and a
/// null Deck and LeadCard.
/// </summary>
public class PlayerInfo
{

    /// <summary>
    /// 构造函数
    /// </summary>
    public PlayerInfo() { }

    public PlayerInfo(SPvPOpponentInfo pvpInfo)
    {
        ID = pvpInfo.account;
        Name = pvpInfo.nickname;
        Clan = pvpInfo.guildName;
        // The opponent's defensive bag becomes this player's deck.
        MakeDeck(pvpInfo.defBag);
    }

	public PlayerInfo(SFriendInfo info)
	{
		ID = info.account;
		Name = info.nickname;
		Level = info.level;
        LastLogin = info.lastLoginTime;
		Clan = info.guildName;
        // A card ID of zero means there is no lead card, which leaves LeadCard null.
        if(info.cardInfo.cardinfo.ID != 0)
            LeadCard = new CardInfo(info.cardInfo.cardinfo,1);
        Cooldown = info.cardUsedTime;
	}

	public PlayerInfo(SFriendApplyInfo info)
	{
		ID = info.account;
		Name = info.nickname;
		Level = info.level;
        Clan = info.guildName;
        if (info.cardInfo.cardinfo.ID != 0)
            LeadCard = new CardInfo(info.cardInfo.cardinfo, 1);
	}

    /// <summary>
    /// Leaderboard rows carry no ID or level.
    /// </summary>
    public PlayerInfo(SPvPLeaderBoardInfo info)
    {
        Name = info.nickname;
        PVPRank = info.rank;
        PVPScore = info.score;
    }

    public PlayerInfo(GuildApplicantInfo info)
    {
        // The applicant's numeric ID is turned into a string to match the other records.
        ID = info.PlayerId.ToString();
        Name = info.PlayerName;
        Level = info.PlayerLv;
    }

    /// <summary>
    /// 编组
    /// </summary>
    /// <param name="bagInfo"></param>
    public void MakeDeck(SBagInfo bagInfo)
    {
        // The deck is created on first use and cleared on later calls, so a rebuild replaces the
        // previous deck instead of adding to it.
        if (Deck == null)
        {
            Deck = new Dictionary<int, CardInfo>();
        }
        Deck.Clear();
        foreach (SItemInfo deck in bagInfo.iteminfos)
        {
            CardInfo cardInfo = new CardInfo(deck, (int)EBagType.EBT_DEFENSIVE);
            // Keyed by slot, so two items with the same slot make Add throw.
            Deck.Add(deck.slot, cardInfo);
        }
    }

    public Dictionary<int,CardInfo> Deck;

    public string ID = string.Empty;

    public string Name = string.Empty;

    public int Level;

    public CardInfo LeadCard;

    public string Clan = string.Empty;

    public int PVPRank = 0;
    public long PVPScore;
    public int WinRate;

	/// <summary>
	/// the time this player's online recently
	/// </summary>
	public long LastLogin;


    /// <summary>
    /// 冷却时间结束时间
    /// </summary>
    public long Cooldown;

}
