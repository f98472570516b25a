/*
 * Answers the battle server's start, finish, item-use and revive messages by building or ending
 * the local game and showing the results.
 */
using System.Collections.Generic;
using TheGate;

// The battle protocol's receiver: MainGameUnity.cs holds On_StartPvE/PvP/Boss, these are the others.
public partial class MainGameUnity : ProtocolBattle_ICallbackReceiver
{
    public void On_StartLostIsland(vectorAgentInfos MyItems, vectorAgentInfos OpponentItems)
    {
        // A lost island battle starts exactly as a PvP one, with the same two teams.
        On_StartPvP(MyItems, OpponentItems);
    }

    public void On_StartGuildPve(vectorAgentInfos MyItems, SAgentInfo FriendItem, int MapId, int BossId, long BossHp)
    {
        InitElementPower();
        game.CreateBossGame(MyItems, FriendItem, BossId, BossHp, 1);
        // Set only once the boss game exists, since this flag is what lets loading start it.
        bGameReadyUnity = true;
    }

    // Loading starts the game once a Start* message has made it ready.
    public void On_GameStart()
    {
    }

    public void On_GameFinish(byte WinTeamID, sbyte Flag, int exp, vectorRewardItems RewardItemIDList)
    {
        PanelManagerCtrl.HideWait();
        Dictionary<int, int> reward = new Dictionary<int, int>();
        foreach (SRewardItem item in RewardItemIDList)
        {
            int count;
            // TryGetValue leaves count at 0 for a new id, so repeated ids add up: entries (5,2)
            // and (5,3) give 5→5.
            reward.TryGetValue(item.itemID, out count);
            reward[item.itemID] = count + item.count;
        }
        // Team 0 winning is reported as the player's win.
        MenuObject.Instance.On_MatchEnd(WinTeamID == 0, reward, null, null, exp);
    }

    public void On_InGameItemUsed(int itemID)
    {
        UseItem((GameItem.GI_TYPE)itemID);
    }

    public void On_ReviveInBattleResult(EServerErrorType result, int revivetime)
    {
        PanelManagerCtrl.HideWait();
        // Zero means the server allowed the revive; any other value is shown as its localized
        // error before the match ends.
        if (result.Get() == 0)
        {
            UseItem(GameItem.GI_TYPE.GI_TYPE_REVIVE);
        }
        else
        {
            PanelManagerCtrl.ShowPopup(result.GetLocalizedString(), null);
            End((int)MainGame.EGameResult.eGameResult_DEF_Win);
        }
    }
}
