using System.Linq;
using TheGate;
using UnityEngine;
using Xunit;

// A PvE battle (as MainGameUnity.On_StartPvE starts it) with the shipped tables, the players' agents on auto.
[Collection("Engine")]
public class BattleTests
{
    static vectorAgentInfos Team()
    {
        var team = new vectorAgentInfos();
        foreach (CardData card in DataManager.Instance.CardData.Values.OrderBy(c => c.Id).Take(3))
        {
            var info = new SAgentInfo { cardID = card.Id, level = 10, curSkillMap = new mapIntInt(), property = new vectorSItemAttributeInfos(), equipmentMap = new CardEquipMap() };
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
        EngineLoop.Reset(); // a battle level left by another test takes its callbacks away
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

    // a taunt raises the threat of the enemies within its range, not of those across the map
    [Fact]
    public void ATauntRaisesOnlyTheThreatOfTheEnemiesInItsRange()
    {
        EngineLoop.Reset();
        var game = new MainGame(4242);
        game.CreatePvEGame(Team(), null, MapID(), null, 0);
        Agent owner = game.CurAgentList.First(a => a.isPlayerAgent);
        while (game.CurAgentList.Count(a => a.teamID != owner.teamID && a.isAI) < 2) game.UpdateGame(1.0f / MainGame.FPS);
        Agent[] enemies = game.CurAgentList.Where(a => a.teamID != owner.teamID && a.isAI).Take(2).ToArray();
        enemies[0].Position = owner.Position + new b2Vec2(1, 0);
        enemies[1].Position = owner.Position + new b2Vec2(30, 0);
        int[] before = enemies.Select(e => e.aiModule.GetThreat(owner)).ToArray();
        var taunt = new TauntSkill();
        taunt.SkillInit(owner, 0, 1f, 5f, 0);
        taunt.TriggerSkill();
        Assert.Equal(new[] { true, false }, enemies.Select((e, i) => e.aiModule.GetThreat(owner) > before[i]));
    }

    // the Main scene, its CommModule connected to a loopback socket standing in for the servers, past the tutorial
    static GameHarness Connect()
    {
        var server = new GameHarness();
        PlayerInfomation.Instance.TutorialState = 44;
        PlayerInfomation.Instance.MissionState = 200;
        EngineLoop.LevelLoader = Player.LoadLevel;
        return server;
    }

    // once the server's start message came: on auto to the game's FinishBattle, the server's GameFinish and the end dialog
    static MainGame PlayToEnd(GameHarness server, string loseDialog)
    {
        GameHarness.Until(() => MainGameUnity.Instance.isGameStart());
        MainGame game = MainGameUnity.Instance.game;
        GameUI.Instance.GetAutoButton().gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        Assert.All(game.CurAgentList.Where(a => a.isPlayerAgent), a => Assert.True(a.isAI));
        for (int i = 0; i < MainGame.FPS * 700 && !game.GameEnd; i++)
            EngineLoop.Frame();

        Packet finish = server.Request(ProtocolBattle_METHOD.uMethodID_FinishBattle);
        bool win = finish.ReadBool();
        Assert.Equal(game.resultData[MainGame.RESULT_TYPE.eResult_WinTeam] == 0, win);
        finish.ReadInt();
        vectorRewardItems.Read(finish, out _);
        Assert.Equal(game.replay.GetReplayServerBase64(), finish.ReadString());

        GameHarness.Receive(ProtocolBattle_METHOD.uMethodID_GameFinish, pk =>
        {
            pk.WriteByte((byte)(win ? 0 : 1));
            pk.WriteInt8(0);
            pk.WriteInt(120);
            vectorRewardItems.Write(pk, new vectorRewardItems());
        });
        Transform end = null;
        GameHarness.Until(() => (end = PanelManagerCtrl.Instance.transform.Find(win ? "MatchEnd_Dlg" : loseDialog)) != null);
        Assert.Equal(StringLoc.Loc(win ? "tWin" : "tLose"), end.Find("m_TitleText").GetComponent<NGUILabel>().text);
        Assert.Equal(string.Format(StringLoc.Loc("fExpGain"), 120), end.Find("m_ExpText").GetComponent<NGUILabel>().text);
        EngineLoop.LevelLoader = null;
        return game;
    }

    static SAgentInfo NoFriend()
    {
        return new SAgentInfo { property = new vectorSItemAttributeInfos(), curSkillMap = new mapIntInt(), equipmentMap = new CardEquipMap() };
    }

    // a quest battle as the server starts it: its level loaded, then the game's ImReady answered with the PvE start
    static int StartPvE(GameHarness server)
    {
        int mapID = MapID();
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_CreateMissionGameOK, pk => { pk.WriteInt(mapID); vectorRewardItems.Write(pk, new vectorRewardItems()); });
        GameHarness.Until(() => MainGameUnity.Instance != null && MainGameUnity.Instance.game != null);
        server.Request(ProtocolBattle_METHOD.uMethodID_ImReady);
        GameHarness.Receive(ProtocolBattle_METHOD.uMethodID_StartPvE, pk =>
        {
            vectorAgentInfos.Write(pk, Team());
            SAgentInfo.Write(pk, NoFriend());
            pk.WriteInt(mapID);
            pk.WriteInt(0);
            pk.WriteInt(0);
            vectorRewardItems.Write(pk, new vectorRewardItems());
            pk.WriteInt(0);
        });
        return mapID;
    }

    [Fact]
    public void ABattleTheServerStartsPlaysOnAutoToFinishBattleAndTheEndDialog()
    {
        using (GameHarness server = Connect())
        {
            int mapID = StartPvE(server);
            // the app sent to the background (the player's pause) stops the battle behind its menu (the quest's Ingame_Panel);
            // its options, closed by OK on their tween (on real time, as the battle stands), play on
            PanelManagerCtrl.BringIn("Ingame_Panel", SwitchType.Fade);
            GameHarness.Until(() => MainGameUnity.Instance.isGameStart() && !MainGameUnity.Instance.IsGamePaused());
            Player.Command("pause");
            Assert.Equal(0f, Time.timeScale);
            Player.Command("click m_Option");
            GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_Option>("Option_Dlg"), "m_OKBtn");
            Assert.True(GameHarness.Until(() => Time.timeScale == 1f));
            Assert.Equal(mapID, PlayToEnd(server, "MatchEndLose_Dlg").cur_mapID);
            // its two waves won, the wave counter stands at the last (each cleared wave's flag counts on to the next)
            Assert.Equal(string.Format(StringLoc.Loc("fWave"), 2, 2), GameUI.Instance.transform.Find("m_WaveText").GetComponent<NGUILabel>().text);
        }
    }

    // the double speed asks for VIP time first: without it the battle pauses on the VIP offer and the speed stays off
    [Fact]
    public void TheBattlesDoubleSpeedNeedsVIPTime()
    {
        using (GameHarness server = Connect())
        {
            StartPvE(server);
            GameHarness.Until(() => MainGameUnity.Instance.isGameStart() && !MainGameUnity.Instance.IsGamePaused());
            NGUICheckbox forward = GameHarness.Find(GameUI.Instance.transform, "m_ForwardBtn").GetComponent<NGUICheckbox>();
            GameHarness.Click(GameUI.Instance, "m_ForwardBtn");
            Assert.False(forward.isChecked);
            Assert.Equal(0f, Time.timeScale);
            GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_CancelButton");
            PlayerInfomation.Instance.VIPTime = SyncTime.GetSystemTimeLong() + 3600;
            GameHarness.Click(GameUI.Instance, "m_ForwardBtn");
            Assert.True(forward.isChecked);
            Assert.Equal(2f, Time.timeScale);
            EngineLoop.LevelLoader = null;
        }
    }

    // the boss the boss info shows, engaged; its entrance switches GameUI's boss group
    [Fact]
    public void ABossBattleFromTheBossInfoPlaysToTheEndDialog()
    {
        using (GameHarness server = Connect())
        {
            PanelManagerCtrl.ShowDialog("BossInfo_Dlg");
            PanelManagerCtrl.GetDialogComponent<Panel_BossInfo>("BossInfo_Dlg").Set(new SBossInfo { dbID = 5, bossID = 15003, leftHP = 5000, bossType = new EBossType() });
            GameHarness.Receive(ProtocolGame_METHOD.uMethodID_KillBossResult, pk => { pk.WriteLong(5); EServerErrorType.Write(pk, new EServerErrorType()); EBossAttackType.Write(pk, new EBossAttackType(1)); });
            GameHarness.Until(() => MainGameUnity.Instance != null && MainGameUnity.Instance.game != null);
            server.Request(ProtocolBattle_METHOD.uMethodID_ImReady);
            GameHarness.Receive(ProtocolBattle_METHOD.uMethodID_StartBoss, pk =>
            {
                vectorAgentInfos.Write(pk, Team());
                SAgentInfo.Write(pk, NoFriend());
                pk.WriteLong(5);
                pk.WriteInt(15003);
                pk.WriteLong(5000);
                EBossAttackType.Write(pk, new EBossAttackType(1));
            });
            Assert.Equal(MainGame.EGameStyle.eGameStyle_Boss, PlayToEnd(server, "MatchEnd_Dlg").GameStyle);
        }
    }

    // the tutorial level the intro starts, played through the player's clicks: its hints read on bring the warrior and the
    // first enemy, and its skill step waits for the warrior's skill button, on to its end
    [Fact]
    public void TheTutorialIsPlayedToItsEndThroughThePlayersClicks()
    {
        using (GameHarness server = Connect())
        {
            EngineLoop.Run(1);
            MenuObject.Instance.On_OnCombatStart(-1, 1, null);
            Tutorial tutorial = null;
            GameHarness.Until(() => (tutorial = UnityEngine.Object.FindObjectsOfType<Tutorial>().FirstOrDefault()) != null);
            for (int i = 0; i < MainGame.FPS * 300 && tutorial.tutorialStep < Tutorial.TutorialState.TutorialEnd; i++)
            {
                EngineLoop.Frame();
                if (i % MainGame.FPS == 0) Player.Command(tutorial.tutorialStep == Tutorial.TutorialState.HowToUseSkill ? "click m_SkillItems0" : "click Plot_Dlg");
            }
            Assert.Equal(Tutorial.TutorialState.TutorialEnd, tutorial.tutorialStep);
            Assert.Equal((int)Tutorial.TutorialState.MovieSection1, server.Request(ProtocolGame_METHOD.uMethodID_UpdateStatTutorial).ReadInt());
            EngineLoop.LevelLoader = null;
        }
    }
}
