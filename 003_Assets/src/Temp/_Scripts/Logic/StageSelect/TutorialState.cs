/*
 * Holds named integer IDs for tutorial steps. The first group is ordered and has gaps, and its end
 * is marked by Max. The IDs from 100 upward lie outside that range.
 */
using UnityEngine;

public class TutorialState
{
    public const int Battle = 0;
    public const int Quest = 1;
    public const int Deck = 2;
    public const int Upgrade = 4;
    public const int Evolve = 5;
    public const int Summon = 11;
    public const int Catch = 21;
    public const int Advance = 24;
    public const int PVPArena = 28;
    public const int Enhance = 29;
    public const int InviteCode = 30;
    public const int HardMode = 40;
    public const int Equipment = 41;
    public const int HardMaterial = 42;
    public const int EquipUpgrade = 43;
    /// <summary>
    /// One above the highest ID in the first group, 43.
    /// </summary>
    public const int Max = 44;

    /// <summary>
    /// IDs from here start at 100, above Max, so they never fall inside the first group's range.
    /// </summary>
    public const int Skill = 100;
    public const int Collection = 101;
    public const int Manager = 102;
    public const int ElementGage = 103;
    public const int RaidBoss = 104;
    public const int CardNeedUpdate = 105;
    public const int Mission = 106;
    public const int AutoBattle = 107;
    public const int ReadMail = 108;
    public const int BossQuest = 109;
    public const int LostIsland = 110;
}
