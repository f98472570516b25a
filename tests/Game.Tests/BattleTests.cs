using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using TheGate;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// J20/J21: a PvE battle (as MainGameUnity.On_StartPvE starts it) with the shipped tables, the players' agents on auto.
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

    static Packet Read(NetworkStream s)
    {
        byte[] head = new byte[6];
        s.ReadExactly(head);
        byte[] body = new byte[System.BitConverter.ToInt32(head, 0)];
        s.ReadExactly(body);
        return new Packet(body);
    }

    static Packet Expect(NetworkStream s, int method)
    {
        while (true)
        {
            Packet pk = Read(s);
            if (pk.ReadInt() == method) return pk;
        }
    }

    static void Send(NetworkStream s, int method, System.Action<Packet> args)
    {
        var pk = new Packet();
        pk.WriteInt(0);
        pk.WriteShort(0);
        pk.WriteInt(method);
        args(pk);
        pk.Patch(pk.used_size - 6, 0);
        s.Write(pk.ToArray());
    }

    static T Root<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        Object.DontDestroyOnLoad(go);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // prefab content no scene file holds
    static void Fill(Component c, params (string field, object value)[] content)
    {
        foreach (var (field, value) in content)
            c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(c, value);
    }

    [Fact]
    public void ABattleStartedByTheServerPlaysOnAutoToTheEndDialog()
    {
        System.Console.SetError(new System.IO.StreamWriter("/tmp/battle2-log.txt") { AutoFlush = true });
        System.Console.Error.WriteLine("MARK 1");
        EngineLoop.Reset();
        Root<InputManager>("InputManager");
        Root<SoundManager>("SoundManager");
        Root<ResourceManager>("ResourceManager");
        var main = Root<CS_Main>("CS_Main");
        Root<MenuObject>("MenuObject");
        Root<TutorialManager>("TutorialManager");
        var charge = Root<Transform>("ChargeManager").gameObject;
        charge.SetActive(false); // not awake: no log-in service; it is told of the connection
        ChargeManager.Instance = charge.AddComponent<ChargeManager>();
        PlayerInfomation.Instance.TutorialState = 44;
        PlayerInfomation.Instance.MissionState = 200;
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Object.DontDestroyOnLoad(prefabs);
        GameObject Prefab<T>(string name, params (string field, object value)[] content) where T : Component
        {
            var go = new GameObject(name);
            go.transform.parent = prefabs.transform;
            Fill(go.AddComponent<T>(), content);
            return go;
        }
        var ui = new GameObject("PanelManagerCtrl");
        ui.SetActive(false);
        var ctrl = ui.AddComponent<PanelManagerCtrl>();
        ctrl.m_MenuPanels = new[] { Prefab<Panel_StartNew>("StartNew_Panel"), Prefab<Panel_Ingame>("Ingame_Panel") };
        ctrl.m_MenuDialogs = new[] { Prefab<Panel_TopUI>("TopUI_Dlg"), Prefab<Loading>("Loading_Dlg", ("m_HintGroup", new[] { new GameObject("Hint") })), Prefab<GUI_Wait>("Wait_Dlg"), Prefab<Panel_MatchEnd>("MatchEnd_Dlg") };
        System.Console.Error.WriteLine("MARK 2");
        ui.SetActive(true);
        EngineLoop.LevelLoader = name =>
        {
            var cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            cam.AddComponent<GameCamera>();
            new GameObject("GamePrefabs").AddComponent<GamePrefabs>();
            new GameObject("MainGameUnity").AddComponent<MainGameUnity>();
            Fill(new GameObject("GameUI").AddComponent<GameUI>(), ("m_SkillItems", Enumerable.Range(0, 16).Select(i => new GameObject("Skill").AddComponent<IngameSkillItem>()).ToList()),
                ("m_WinVFX", new[] { new GameObject("Win").transform }));
            new GameObject("PlayerCreatorUnity").AddComponent<PlayerCreatorUnity>();
        };
        short port = 20000; // the game's server port is a short: below the system's ephemeral ports
        TcpListener server;
        while (true)
        {
            try { server = new TcpListener(IPAddress.Loopback, port); server.Start(); break; }
            catch (SocketException) { port++; }
        }
        main.g_commModule.Connect("127.0.0.1", port);
        System.Console.Error.WriteLine("MARK 3");
        var accept = server.AcceptTcpClientAsync();
        Assert.True(accept.Wait(5000));
        using TcpClient client = accept.Result;
        NetworkStream stream = client.GetStream();
        stream.ReadTimeout = 5000;
        System.Console.Error.WriteLine("MARK 4");
        EngineLoop.Run(0.2f);

        System.Console.Error.WriteLine("MARK 5");
        int mapID = MapID();
        MenuObject.Instance.On_OnCombatStart(mapID, 1);
        System.Console.Error.WriteLine("MARK 6");
        EngineLoop.Run(1f);
        System.Console.Error.WriteLine("MARK 7");
        Expect(stream, ProtocolBattle_METHOD.uMethodID_ImReady);

        Send(stream, ProtocolBattle_METHOD.uMethodID_StartPvE, pk =>
        {
            vectorAgentInfos.Write(pk, Team());
            SAgentInfo.Write(pk, new SAgentInfo { property = new vectorSItemAttributeInfos(), curSkillMap = new mapIntInt(), equipmentMap = new CardEquipMap() });
            pk.WriteInt(mapID);
            pk.WriteInt(0);
            pk.WriteInt(0);
            vectorRewardItems.Write(pk, new vectorRewardItems());
            pk.WriteInt(0);
        });
        EngineLoop.Run(1f);
        System.Console.Error.WriteLine("MARK started " + MainGameUnity.Instance.agentList.Count + " " + MainGameUnity.Instance.isGameStart());
        GameUI.Instance.GetAutoButton().gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        MainGame game = MainGameUnity.Instance.game;
        for (int i = 0; i < 25 * 700 && !game.GameEnd; i++)
            EngineLoop.Frame();
        System.Console.Error.WriteLine("MARK end " + game.GameEnd + " " + game.curkeyframe);
        Packet finish = Expect(stream, ProtocolBattle_METHOD.uMethodID_FinishBattle);
        bool win = finish.ReadBool();
        finish.ReadInt();
        vectorRewardItems.Read(finish, out _);
        Assert.Equal(game.replay.GetReplayServerBase64(), finish.ReadString());
        Assert.Equal(win, game.resultData[MainGame.RESULT_TYPE.eResult_WinTeam] == 0);

        Send(stream, ProtocolBattle_METHOD.uMethodID_GameFinish, pk =>
        {
            pk.WriteByte((byte)(win ? 0 : 1));
            pk.WriteInt8(0);
            pk.WriteInt(120);
            vectorRewardItems.Write(pk, new vectorRewardItems());
        });
        EngineLoop.Run(10f);
        var end = PanelManagerCtrl.GetDialogComponent<Panel_MatchEnd>("MatchEnd_Dlg");
        Assert.True(end.gameObject.activeInHierarchy);
    }
}
