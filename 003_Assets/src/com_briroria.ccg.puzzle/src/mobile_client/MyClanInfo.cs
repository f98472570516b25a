///-------------------------------------------------------------------------------------------------
/// Class:      MyClanInfo
/// Description:    战团信息
///-------------------------------------------------------------------------------------------------
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Client-side snapshot of the player's guild, built from server guild records, with member,
/// applicant and PVE-progress tables keyed by ID.
/// </summary>
public class MyClanInfo
{
    /// <summary>
    /// Used when the player is the only known member. MyJob is set to Leader and the single member
    /// is stored.
    /// </summary>
    public MyClanInfo(GuildProperty info, GuildMemberInfo MemberData)
    {
        ID = (long)info.GuildId;
        ClanBadge = (int)info.GuildBadge;
        ClanName = info.GuildName;
        Level = (int)info.GuildLevel;
        CurrentMapID = (int)info.GuildLastPveMapId;
        Liveness = (uint)info.GuildLiveness;
        MyJob = (int)EGuildJobType.Leader;
        MemberList.Add(MemberData.MemberId, MemberData);
    }

    public MyClanInfo(GuildProperty info, vectorGuildMemberInfos MemberDataInfos)
    {
        ID = (long)info.GuildId;
        ClanBadge = (int)info.GuildBadge;
        ClanName = info.GuildName;
        Level = (int)info.GuildLevel;
        CurrentMapID = (int)info.GuildLastPveMapId;
        Liveness = (uint)info.GuildLiveness;
        foreach (GuildMemberInfo MemberData in MemberDataInfos)
        {
            // Dictionary.Add throws on a repeated MemberId, so each member must appear only once.
            MemberList.Add(MemberData.MemberId, MemberData);

            // The player's own entry supplies MyJob and MyDedicate. If no member matches
            // CharacterID, both stay 0.
            if (MemberData.MemberId == PlayerInfomation.Instance.CharacterID)
            {
                MyJob = MemberData.MemberJob.Get();
                MyDedicate = (int)MemberData.MemberDedicate;
            }
        }
    }

    public long ID;

    public string ClanName=string.Empty;
    public int ClanBadge;
    public int Level;
    public int MyJob;//brave 勇士-0, captain 队长-1, manager 经理-2, founder 创始人-3
    public uint Liveness;
    public int MyDedicate;
    public int MaxCount = 50;

    public Dictionary<long, GuildMemberInfo> MemberList = new Dictionary<long,GuildMemberInfo>();
    public Dictionary<long, PlayerInfo> ApplicantList = new Dictionary<long, PlayerInfo>();
    public Dictionary<int, GuildPveProgress> PVEProgress = new Dictionary<int, GuildPveProgress>();
    public int CurrentMapID;

    /// <summary>
    /// 更新服务器发来的列表
    /// </summary>
    /// <param name="applicantList">服务器发来的列表</param>
    public void SetApplicant(vectorGuildApplicantInfos applicantList)
    {
        // The list is cleared first so that it matches the latest server message exactly. A
        // repeated PlayerId in one message makes Add throw.
        ApplicantList.Clear();
        foreach (GuildApplicantInfo applicantInfo in applicantList)
        {
            ApplicantList.Add(applicantInfo.PlayerId, new PlayerInfo(applicantInfo));
        }
       
    }
}
