using UnityEngine;
using Xunit;

// One short test a job (jobs.md §3), through the game's panels as the player builds them, the server a loopback socket.
[Collection("Engine")]
public class JobTests
{
    [Fact]
    public void J02_TopBarBackAsksToLogOutAndSendsTheLogout()
    {
        using var game = new GameHarness();
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg"), "m_BackBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        game.Request(ProtocolGame_METHOD.uMethodID_UserLogout);
    }

    [Fact]
    public void J08_ShopAsksForTheSummonShop()
    {
        using var game = new GameHarness();
        GameHarness.Open<Panel_Shop>("Shop_Panel");
        Assert.Equal(1, game.Request(ProtocolGame_METHOD.uMethodID_RequestPlayerShopInfo).ReadInt());
    }

    [Fact]
    public void J10_VipShopAsksForItsItems()
    {
        using var game = new GameHarness();
        GameHarness.Open<Panel_VipShop>("VIPShop_Panel");
        game.Request(ProtocolGame_METHOD.uMethodID_RequestVIPShop);
    }

    [Fact]
    public void J13_FriendSearchSendsTheTypedNickname()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_FriendSearch>("FriendSearch_Panel");
        game.Request(ProtocolGame_METHOD.uMethodID_GetRandFriendList);
        GameHarness.Type(panel, "m_SearchField", "Ken");
        GameHarness.Click(panel, "m_SearchBtn");
        Assert.Equal("Ken", game.Request(ProtocolGame_METHOD.uMethodID_GetCharInfoByNickname).ReadString());
    }

    [Fact]
    public void J14_ClanSearchSendsTheTypedName()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_ClanHomeEmpty>("ClanHomeEmpty_Panel");
        GameHarness.Type(panel, "m_SearchField", "Wolves");
        GameHarness.Click(panel, "m_SearchBtn");
        Assert.Equal("Wolves", game.Request(ProtocolGame_METHOD.uMethodID_GuildSearchRequest).ReadString());
    }

    [Fact]
    public void J15_ArenaFightCreatesAPvPGame()
    {
        using var game = new GameHarness();
        PlayerInfomation.Instance.pvpLeftNum = 3;
        var panel = GameHarness.Open<Panel_Arena>("Arena_Panel");
        game.Request(ProtocolGame_METHOD.uMethodID_RequestPvPRank);
        GameHarness.Click(panel, "m_BattleBtn");
        game.Request(ProtocolGame_METHOD.uMethodID_CreatePvPGame);
    }

    [Fact]
    public void J25_ChatSendsTheTypedMessage()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_ChatHome>("ChatHome_Panel");
        GameHarness.Type(panel, "m_InputInfo", "hello");
        GameHarness.Click(panel, "m_SendBtn");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_ChatRequest);
        pk.ReadInt();
        Assert.Equal("", pk.ReadString());
        Assert.Equal("hello", pk.ReadString());
    }

    [Fact]
    public void J26_PvPRankingAsksForTheRanksAroundThePlayer()
    {
        using var game = new GameHarness();
        PlayerInfomation.Instance.PVPRank = 25;
        GameHarness.Open<Panel_PVPRanking>("PVPRanking_Dlg");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_RequestPvPLeaderboard);
        Assert.Equal(1, pk.ReadInt());
        Assert.Equal(16, pk.ReadInt());
        Assert.Equal(25, pk.ReadInt());
    }
}
