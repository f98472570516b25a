using System.Linq;
using TheGate;
using Xunit;

// J20/J21: a PvE battle (as MainGameUnity.On_StartPvE starts it) with the shipped tables, the players' agents on auto.
public class BattleTests
{
    static vectorAgentInfos Team()
    {
        var team = new vectorAgentInfos();
        foreach (CardData card in DataManager.Instance.CardData.Values.OrderBy(c => c.Id).Take(3))
        {
            var info = new SAgentInfo { cardID = card.Id, level = 10, curSkillMap = new mapIntInt() };
            for (int i = 0; i < card.Skill.Length; i++)
                if (card.Skill[i] > 0) info.curSkillMap[i] = card.Skill[i];
            team.Add(info);
        }
        return team;
    }

    static int MapID()
    {
        return DataManager.Instance.BattleData.Values.Where(b => b.Begin).Min(b => b.CombatID);
    }

    static int Play(MainGame game, bool turnOnAuto)
    {
        int winner = -1;
        MainGame.endCall = w => winner = w;
        game.CreatePvEGame(Team(), null, MapID(), null, 0);
        while (!game.GameEnd && game.curkeyframe < MainGame.FPS * 700)
        {
            game.UpdateGame(1.0f / MainGame.FPS);
            if (turnOnAuto && game.curkeyframe == MainGame.FPS)
            {
                foreach (Agent ag in game.CurAgentList.Where(a => a.isPlayerAgent))
                {
                    ag.SetAI(true);
                    game.replay.recordTurnAI(ag.id, true);
                }
            }
        }
        return winner;
    }

    static (int winner, string replay) Record(int seed)
    {
        var game = new MainGame(seed);
        game.StartRecord();
        int winner = Play(game, true);
        return (winner, game.replay.GetReplayServerBase64());
    }

    [Fact]
    public void PvEBattlePlaysToAWinnerTheSameWayForTheSameSeed()
    {
        var first = Record(4242);
        var second = Record(4242);
        Assert.InRange(first.winner, 0, 1);
        Assert.Equal(first.winner, second.winner);
        Assert.Equal(first.replay, second.replay);
    }

    [Fact]
    public void RecordedReplayPlaysBackToTheSameWinner()
    {
        var recorded = Record(777);
        var game = new MainGame(1);
        Assert.True(game.replay.LoadReplayByBase64(recorded.replay));
        Assert.Equal(777, game.rndSeed);
        Assert.Equal(recorded.winner, Play(game, false));
    }
}
