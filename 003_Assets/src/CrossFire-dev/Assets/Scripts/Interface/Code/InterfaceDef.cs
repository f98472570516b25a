////////////////////////////////////////////////////////////////////////////////////////////////////

using System;

////////////////////////////////////////////////////////////////////////////////////////////////////

[Flags]
public enum CardEventFlag
{
    /// <summary>
    /// Bit flags that can combine, for example EF_EVENT | EF_PVP is 5.
    /// </summary>
    EF_NONE = 0,

    EF_EVENT = 0x0001,

    EF_BOSS = 0x0002,

    EF_PVP	= 0x0004
}

public enum NotifyType
{
	/// <summary>
	/// Values are set explicitly, so each kind keeps its number even if members are reordered.
	/// </summary>
	SkillCooldown 	 	= 0,
	PVPAttacked 	 	= 1,
	FriendOnline	 	= 2,
	RaidBossAppear	 	= 3,
	WorldBossAppear	 	= 4,
	WorldBossWillEnd 	= 5,
	WorldBossEnd	 	= 6,
	GetFriendPoint   	= 7,
	AchievementComplete = 8,
	PVPCooldown      	= 9,
	SystemBroadcast     = 10,
	BroadcastSummon    	= 11,
	BroadcastCardLevelUp= 12,
	BroadcastArenaWinChain = 13,
	BroadcastArenaCountdown = 14,
	BroadcastEventCountdown = 15,
	BroadcastMissionStart	= 16,
	BroadcastMissionCount	= 17,//击破地狱门数量
	BroadcastMissionTime 	= 18,//时间内达到点数
	BroadcastRaidCard	 	= 19,//RaidCard
	Other				 	= 20
}

/// <summary>
/// Handler run when a popup closes, given the choice that ended it.
/// </summary>
public delegate void PopUpEndEvent(PopupEndResult result);
public enum PopupEndResult
{
	/// <summary>
	/// CANCEL and ALT take 1 and 2 implicitly.
	/// </summary>
	OK = 0,
	CANCEL,
	ALT
}




public enum LayoutStyle
{
	Style16_9 = 0,
	Style4_3 = 1
}

public enum EquipOrderType
{
    /// <summary>
    /// Numbered 0 to 7 by position, as a High then Low variant for each of level, rarity, power and
    /// attack.
    /// </summary>
    LevelHigh = 0,
    LevelLow,
    RarityHigh,
    RarityLow,
    PowerHigh,
    PowerLow,
    AtkHigh,
    AtkLow

}

/// <summary>
/// Callback that receives a single boolean result.
/// </summary>
public delegate void CallbackDelegateBool(bool b);

////////////////////////////////////////////////////////////////////////////////////////////////////
