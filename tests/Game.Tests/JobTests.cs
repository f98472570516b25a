/*
 * Each test builds a new GameHarness, which resets the player's data and connects the game to a
 * loopback socket. It then works the panels by clicks and typed text, reads what the game sends
 * with game.Request and feeds server replies with GameHarness.Receive. Request reads packets until
 * one with the given method id comes, skipping the others. A request that is never sent therefore
 * fails on the stream's read timeout. EngineLoop.Run and Frame advance time so tweens, panel
 * switches and delayed shows finish before labels or CurrentPanel are read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One short test a job, through the game's panels as the player builds them, the server a loopback socket.
[Collection("Engine")]
public class JobTests
{
    [Fact]
    public void TopBarBackAsksToLogOutAndSendsTheLogout()
    {
        using var game = new GameHarness();
        // Back on the top bar does not log out directly. It raises a confirm popup, and only that
        // popup's OK sends UserLogout.
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg"), "m_BackBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        game.Request(ProtocolGame_METHOD.uMethodID_UserLogout);
    }

    [Fact]
    public void TopBarTabsBringInTheirPanels()
    {
        using var game = new GameHarness();
        var top = PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg");
        // Each top bar control is paired with the panel type it should bring in. The coin and gold
        // fields act as tabs as well as the buttons do.
        var tabs = new (string button, System.Type panel)[] { ("m_CardHomeBtn", typeof(Panel_Home)), ("m_QuestBtn", typeof(Panel_Quest)),
            ("m_ShopBtn", typeof(Panel_Shop)), ("m_MoreBtn", typeof(Panel_More)), ("m_CoinTextField", typeof(Panel_Mall)), ("m_GoldTextField", typeof(Panel_Charge)) };
        foreach (var tab in tabs)
        {
            GameHarness.Click(top, tab.button);
            // Two seconds of frames let the panel switch finish, so CurrentPanel is the new panel
            // and not the one leaving.
            EngineLoop.Run(2f);
            Assert.IsType(tab.panel, PanelManagerCtrl.CurrentPanel);
        }
        Assert.Equal(7, top.GetTab()); // the charge's tab checked, the others unchecked (the match end goes back by it)
    }

    [Fact]
    public void SummonShowsTheCardsTheServerGave()
    {
        using var game = new GameHarness();
        GameHarness.Open<Panel_Shop>("Shop_Panel");
        // Opening the shop asks the server for the shop info. The first int of that request is
        // expected to be 1.
        Assert.Equal(1, game.Request(ProtocolGame_METHOD.uMethodID_RequestPlayerShopInfo).ReadInt());
        var cards = new vectorInt { 101, 10007 }; // rarity 3 and 5 (a box summon's SSR, which has no label of its own)
        // The acknowledgement carries a result int, the bought item and the list of drawn card
        // ids, here 101 and 10007.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_BuyItemSuccAck, pk => { pk.WriteInt(0); SBuyItemInfo.Write(pk, new SBuyItemInfo()); vectorInt.Write(pk, cards); });
        EngineLoop.Run(10f); // the summon's show
        Assert.IsType<Panel_CardGacha>(PanelManagerCtrl.CurrentPanel);
        var reward = PanelManagerCtrl.GetDialogComponent<Panel_RewardList>("Reward_Dlg");
        // The total counts both drawn ids. The rarity counter at index 2 counts only one of them.
        Assert.Equal("2", GameHarness.Label(reward, "m_TotalCountText"));
        Assert.Equal("1", GameHarness.Label(reward, "m_RareCountText2"));
        var card = GameHarness.Find(reward.transform, "CardPrefab(Clone)").GetComponent<CardItem>(); // a card made from its id alone
        // Clicking the drawn card opens its detail dialog. Its HP label must match the Hp of the
        // card built from the id.
        GameHarness.Click(reward, "CardPrefab(Clone)");
        var detail = PanelManagerCtrl.GetDialogComponent<Panel_CardDetailManage>("CardDetail_Dlg");
        Assert.Equal(card.Info.Hp.ToString(), GameHarness.Label(detail, "m_HPText"));
        Assert.NotEmpty(GameHarness.Label(detail, "m_Evolvelabel")); // filled to its end
    }

    [Fact]
    public void AnEquipmentOnlySummonListsItsItemsAsCaught()
    {
        using var game = new GameHarness();
        GameHarness.Open<Panel_Shop>("Shop_Panel");
        // Bought item 3 draws only the equipment id 500100. The list counts that single entry and
        // leaves the reward text empty.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_BuyItemSuccAck, pk => { pk.WriteInt(0); SBuyItemInfo.Write(pk, new SBuyItemInfo { itemID = 3 }); vectorInt.Write(pk, new vectorInt { 500100 }); });
        EngineLoop.Run(10f);
        var reward = PanelManagerCtrl.GetDialogComponent<Panel_RewardList>("Reward_Dlg");
        Assert.Equal(("1", ""), (GameHarness.Label(reward, "m_TotalCountText"), GameHarness.Label(reward, "m_RewardText")));
    }

    [Fact]
    public void VipShopShowsTheServersOffers()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_VipShop>("VIPShop_Panel");
        // Opening the VIP shop sends its request. It is read here to show that it went out before
        // the reply is fed in.
        game.Request(ProtocolGame_METHOD.uMethodID_RequestVIPShop);
        var items = new vectorInt();
        items.AddRange(DataManager.Instance.VIPShopData.Keys.Take(2));
        // The reply is the offer ids, a uint64, the refresh price 20, an int and another uint64.
        // The price label shows 20 followed by the name of money type 2.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RequestVIPShopResult, pk => { vectorInt.Write(pk, items); pk.WriteUint64(0); pk.WriteInt(20); pk.WriteInt(0); pk.WriteUint64(0); });
        Assert.Equal("20" + GameEnum.GetMoneyType(2), GameHarness.Label(panel, "m_RefreshMoney"));
        Assert.Equal(10, GameHarness.Find(panel.transform, "m_Grid").GetComponentsInChildren<StoreVipItem>().Length); // the offers, then the locked slots
    }

    [Fact]
    public void BuyingWithoutGoldLeadsToTheChargePanel()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_VipShop>("VIPShop_Panel");
        var items = new vectorInt { DataManager.Instance.VIPShopData.Keys.First() };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RequestVIPShopResult, pk => { vectorInt.Write(pk, items); pk.WriteUint64(0); pk.WriteInt(20); pk.WriteInt(0); pk.WriteUint64(0); });
        // Buy on the first offer opens a wait popup. Its OK sends BuyVIPShopItem with that offer's
        // id as the first int.
        GameHarness.Click(GameHarness.Find(panel.transform, "m_Grid").GetComponentInChildren<StoreVipItem>(), "m_BuyButton");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUpWait>("PopupWait_Dlg"), "m_OkButton");
        Assert.Equal(items[0], game.Request(ProtocolGame_METHOD.uMethodID_BuyVIPShopItem).ReadInt());
        // A less-gold error reply raises a popup whose OK should lead, after the switch, to the
        // charge panel.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_BuyVIPShopItemResult, pk => pk.WriteInt(EServerErrorType.eGS_LessMoney_Gold));
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        EngineLoop.Run(2f);
        Assert.IsType<Panel_Charge>(PanelManagerCtrl.CurrentPanel);
    }

    [Fact]
    public void FriendSearchFindsAPlayerByNickname()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_FriendSearch>("FriendSearch_Panel");
        // The panel asks for a random friend list when it opens. Reading that request shows it is
        // sent before the search.
        game.Request(ProtocolGame_METHOD.uMethodID_GetRandFriendList);
        GameHarness.Type(panel, "m_SearchField", "Ken");
        GameHarness.Click(panel, "m_SearchBtn");
        // Search sends the typed nickname as the request's first string.
        Assert.Equal("Ken", game.Request(ProtocolGame_METHOD.uMethodID_GetCharInfoByNickname).ReadString());
        var ken = new SFriendApplyInfo { nickname = "Ken", level = 9, account = "ken1", cardInfo = new SFriendCardInfo { cardinfo = GameHarness.Item(101, 0) } };
        // The reply is the found player's info followed by an int 0. It should list exactly one
        // item named after that player.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GetCharInfoByNicknameResult, pk => { SFriendApplyInfo.Write(pk, ken); pk.WriteInt(0); });
        var found = GameHarness.Find(panel.transform, "m_Grid").GetComponentsInChildren<FriendSearchItem>();
        Assert.Equal("Ken", GameHarness.Label(Assert.Single(found), "m_NameText"));
    }

    [Fact]
    public void AnInviteCodeIsSentAndItsReferrerKept()
    {
        using var game = new GameHarness();
        var invite = GameHarness.Open<Panel_InputInvite>("InputInvite_Dlg");
        GameHarness.Type(invite, "m_Input", "ABC123");
        GameHarness.Click(invite, "m_SendBtn");
        Assert.Equal("ABC123", game.Request(ProtocolGame_METHOD.uMethodID_InviteFriendCode).ReadString());
        // The result is an int 0 and the code. The game keeps the code as the player's referrer
        // and shows the invite success text.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_InviteFriendCodeResult, pk => { pk.WriteInt(0); pk.WriteString("ABC123"); });
        Assert.Equal("ABC123", PlayerInfomation.Instance.Friendreferrer);
        Assert.Equal(StringLoc.Loc("tInviteSuccess"), GameHarness.Label(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_ContentText"));
    }

    [Fact]
    public void ClanSearchListsTheFoundClan()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_ClanHomeEmpty>("ClanHomeEmpty_Panel");
        GameHarness.Type(panel, "m_SearchField", "Wolves");
        GameHarness.Click(panel, "m_SearchBtn");
        // The clan search sends the typed name. A single clan in the succeed reply gives one grid
        // item with that name.
        Assert.Equal("Wolves", game.Request(ProtocolGame_METHOD.uMethodID_GuildSearchRequest).ReadString());
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GuildSearchSucceed, pk => GuildInfo.Write(pk, new GuildInfo { GuildId = 5, GuildName = "Wolves", GuildLevel = 2 }));
        var found = GameHarness.Find(panel.transform, "m_Grid").GetComponentsInChildren<ClanItem>();
        Assert.Equal("Wolves", GameHarness.Label(Assert.Single(found), "m_NameText"));
    }

    [Fact]
    public void ACreatedClanOpensTheClanHome()
    {
        using var game = new GameHarness();
        GameHarness.Click(GameHarness.Open<Panel_ClanHomeEmpty>("ClanHomeEmpty_Panel"), "m_CreateBtn");
        var create = PanelManagerCtrl.GetDialogComponent<Panel_ClanCreate>("ClanCreate_Dlg");
        // Modify opens the badge chooser. Choosing m_Btns2 and pressing OK makes the create
        // request carry badge 3 after the name.
        GameHarness.Click(create, "m_ModifyBtn");
        var badges = PanelManagerCtrl.GetDialogComponent<Panel_ClanBadgeChoose>("ClanBadgeChoose_Dlg");
        GameHarness.Click(badges, "m_Btns2");
        GameHarness.Click(badges, "m_OkBtn");
        GameHarness.Type(create, "m_NameField", "Wolves");
        GameHarness.Click(create, "m_CreateBtn");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_GuildCreateRequest);
        Assert.Equal(("Wolves", 3), (pk.ReadString(), pk.ReadInt()));
        // The create reply holds the clan's properties and then the creating member. After two
        // seconds the clan home is current and shows the clan name.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GuildCreateSucceed, r =>
        {
            GuildProperty.Write(r, new GuildProperty { GuildId = 5, GuildName = "Wolves", GuildBadge = 1, GuildLevel = 1 });
            GuildMemberInfo.Write(r, new GuildMemberInfo { MemberId = 1, MemberName = "Ryu", MemberJob = new EGuildJobType() });
        });
        EngineLoop.Run(2f);
        Assert.Equal("Wolves", GameHarness.Label(Assert.IsType<Panel_ClanHome>(PanelManagerCtrl.CurrentPanel), "m_NameText"));
    }

    [Fact]
    public void TheClansLeaderIsListedAsLeaderAndMayDismissIt()
    {
        using var game = new GameHarness();
        // The create message alone, before any clan panel opens, gives the player a clan with this
        // member as Leader.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GuildCreateSucceed, r =>
        {
            GuildProperty.Write(r, new GuildProperty { GuildId = 5, GuildName = "Wolves", GuildBadge = 1, GuildLevel = 1 });
            GuildMemberInfo.Write(r, new GuildMemberInfo { MemberId = 1, MemberName = "Ryu", MemberJob = new EGuildJobType(EGuildJobType.Leader) });
        });
        var panel = GameHarness.Open<Panel_ClanHome>("ClanHome_Panel");
        Assert.False(GameHarness.Find(panel.transform, "m_MemberPanel").gameObject.activeInHierarchy); // the home opens on its activity page alone
        // m_Tabs1 switches to the member page, where the leader's job text includes the leader
        // word and the dismiss button is shown.
        GameHarness.Click(panel, "m_Tabs1");
        Assert.Contains(StringLoc.Loc("tLeader"), GameHarness.Label(panel, "m_JobNametext"));
        Assert.True(GameHarness.Find(panel.transform, "m_DismissBtn").gameObject.activeInHierarchy);
    }

    [Fact]
    public void ArenaFightFindsAnOpponent()
    {
        using var game = new GameHarness();
        // The player is given three PvP fights before the arena opens.
        PlayerInfomation.Instance.pvpLeftNum = 3;
        var panel = GameHarness.Open<Panel_Arena>("Arena_Panel");
        // Opening the arena asks for the player's rank. The reply 7 shows as the rank label.
        game.Request(ProtocolGame_METHOD.uMethodID_RequestPvPRank);
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RequestPvPRankResult, pk => pk.WriteInt(7));
        Assert.Equal("7", GameHarness.Label(panel, "m_RankText"));
        // Battle sends CreatePvPGame. A result of 0 leads the game on to ask for an opponent.
        GameHarness.Click(panel, "m_BattleBtn");
        game.Request(ProtocolGame_METHOD.uMethodID_CreatePvPGame);
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_CreatePvPGameResult, pk => pk.WriteInt(0));
        game.Request(ProtocolGame_METHOD.uMethodID_RequestPvPOpponent);
        var deck = new SBagInfo { iteminfos = new vectorItemInfos { GameHarness.Item(102, 0) } };
        // The opponent's defence bag holds a single card, 102, in slot 0. It shows in the first
        // opponent slot of the prepare panel.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RequestPvPOpponentOK, pk => SPvPOpponentInfo.Write(pk, new SPvPOpponentInfo { account = "ann1", nickname = "Ann", defBag = deck }));
        EngineLoop.Run(2f);
        var prepare = (Panel_PVPPrepare)PanelManagerCtrl.CurrentPanel;
        Assert.Equal(102, GameHarness.Find(prepare.transform, "m_OppEquipSlots0").GetComponent<CardHolder>().Card.Info.ID); // the opponent's deck
    }

    [Fact]
    public void ChatSendsAndShowsWorldMessages()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_ChatHome>("ChatHome_Panel");
        // A message of only spaces is refused with the empty-message text and sends nothing, so
        // the next request read is the real one.
        GameHarness.Type(panel, "m_InputInfo", "  ");
        GameHarness.Click(panel, "m_SendBtn");
        Assert.Equal(StringLoc.Loc("tChatSendMessageNotNull"), GameHarness.Label(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("PopupS_Dlg"), "m_ContentText"));
        GameHarness.Type(panel, "m_InputInfo", "hello");
        GameHarness.Click(panel, "m_SendBtn");
        // The chat request holds an int, which is skipped here, then an empty string, then the
        // text.
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_ChatRequest);
        pk.ReadInt();
        Assert.Equal("", pk.ReadString());
        Assert.Equal("hello", pk.ReadString());
        // A server-type response from Ryu shows in the world grid as the name, a colon and the
        // text.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_ChatResponse, r => { r.WriteInt(EChatType.Server); r.WriteString("Ryu"); r.WriteString("hello"); });
        Assert.Equal("Ryu: hello", GameHarness.Label(GameHarness.Find(panel.transform, "m_WorldGrid").GetComponentInChildren<ChatItem>(), "m_ChatName"));
    }

    [Fact]
    public void PvPRankingShowsTheBoardAroundThePlayer()
    {
        using var game = new GameHarness();
        PlayerInfomation.Instance.PVPRank = 25;
        GameHarness.Open<Panel_PVPRanking>("PVPRanking_Dlg");
        // With the player at rank 25, the leaderboard request carries 1, 16 and the player's own
        // rank 25.
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_RequestPvPLeaderboard);
        Assert.Equal(1, pk.ReadInt());
        Assert.Equal(16, pk.ReadInt());
        Assert.Equal(25, pk.ReadInt());
        var board = new vectorPvPLeaderBoardInfos { new SPvPLeaderBoardInfo { nickname = "Ken", rank = 16 }, new SPvPLeaderBoardInfo { nickname = "Ann", rank = 17 } };
        // Two entries fill the first two rows. The third row is hidden, not left empty. The
        // player's own row shows rank 25 through the fPVPRankZ format.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RequestPvPLeaderboardOK, r => { r.WriteInt(1); vectorPvPLeaderBoardInfos.Write(r, board); });
        var panel = PanelManagerCtrl.GetDialogComponent<Panel_PVPRanking>("PVPRanking_Dlg");
        Assert.Equal(new[] { "Ken", "Ann" }, new[] { "m_Items0", "m_Items1" }.Select(i => GameHarness.Label(GameHarness.Find(panel.transform, i), "m_RankName")));
        Assert.False(GameHarness.Find(panel.transform, "m_Items2").gameObject.activeSelf);
        Assert.Equal(string.Format(StringLoc.Loc("fPVPRankZ"), 25), GameHarness.Label(GameHarness.Find(panel.transform, "m_MyRankItem"), "m_Ranging"));
        // Clicking a row asks for that player's detail by nickname.
        GameHarness.Click(panel, "m_Items0");
        Assert.Equal("Ken", game.Request(ProtocolGame_METHOD.uMethodID_GetLeaderboardDetailInfo).ReadString());
    }

    [Fact]
    public void EnergyScrollIsUsedFromTheBank()
    {
        using var game = new GameHarness();
        // Notify byte 3 picks the bag, and item 30001 lands in its slot 4. UseItem must then send
        // that same bag byte and slot.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(3); SItemInfo.Write(pk, GameHarness.Item(30001, 4)); });
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg"), "m_EnergyTextField");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg"), "m_UseBtn");
        // The energy field opens the energy dialog. Its use button spends the scroll from the bag
        // without a confirm.
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_UseItem);
        Assert.Equal(3, pk.ReadByte());
        Assert.Equal(4u, pk.ReadUint());
    }

    [Fact]
    public void BuyingMoreScrollsSendsTheCountAndCurrency()
    {
        using var game = new GameHarness();
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg"), "m_EnergyTextField");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg"), "m_BuyBtn");
        var buy = PanelManagerCtrl.GetDialogComponent<Panel_Buy>("Buy_Dlg");
        // Buy starts at a count the two add presses raise to 3. After OK and the wait popup's OK,
        // the BuyItem request carries item 30001, that count and the item's currency from the shop
        // table.
        GameHarness.Click(buy, "m_AddButton");
        GameHarness.Click(buy, "m_AddButton");
        GameHarness.Click(buy, "m_OkButton");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUpWait>("PopupWait_Dlg"), "m_OkButton");
        SBuyItemInfo.Read(game.Request(ProtocolGame_METHOD.uMethodID_BuyItem), out SBuyItemInfo item);
        Assert.Equal((30001, 3u, (sbyte)DataManager.Instance.ShopItemData[30001].CurrencyType), (item.itemID, item.count, item.currencyType));
    }

    [Fact]
    public void MailFromTheServerIsListedOpenedAndDeleted()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_MailHome>("MailHome_Panel");
        var mails = new vectorMailInfos();
        mails.Add(new SMailInfo { id = 77, title = "Gift", type = new EMailType(), state = new EMailState(), itemVec = new vectorItemInfos(), reason = new EMailReason() });
        // The mail list reply fills the grid with one item for mail 77.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GetPlayerMailResult, pk => vectorMailInfos.Write(pk, mails));
        var item = GameHarness.Find(panel.transform, "m_Grid").GetComponentInChildren<MailInfoItem>();
        // Clicking the listed mail opens it and sends OpenMail with its id.
        item.gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        Assert.Equal(77, game.Request(ProtocolGame_METHOD.uMethodID_OpenMail).ReadLong());
        // The left button deletes the open mail and sends DeleteMail with the same id.
        GameHarness.Click(panel, "m_LeftBtn");
        Assert.Equal(77, game.Request(ProtocolGame_METHOD.uMethodID_DeleteMail).ReadLong());
        // The delete result is a 0 and the list of removed ids. After a frame the player's mails
        // and the grid are both empty.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_DeleteMailResult, pk => { pk.WriteInt(0); vectorUint64.Write(pk, new vectorUint64 { 77 }); });
        EngineLoop.Frame();
        Assert.Empty(PlayerInfomation.Instance.Mails);
        Assert.Empty(GameHarness.Find(panel.transform, "m_Grid").GetComponentsInChildren<MailInfoItem>());
        Assert.Null(PanelManagerCtrl.Instance.transform.Find("Wait_Dlg")); // the answer ended the wait
    }

    [Fact]
    public void AMailWrittenToAFriendIsSent()
    {
        using var game = new GameHarness();
        var writer = GameHarness.Open<Panel_MailSend>("MailSend_Dlg");
        // SetName fills the receiver, as picking a friend does. Only the title is typed before
        // sending.
        writer.SetName("Ken");
        GameHarness.Type(writer, "m_TitleInput", "Hello");
        GameHarness.Click(writer, "m_SendBtn");
        // The SendMail request carries a whole mail. Its receiver and title should match what was
        // set.
        SMailInfo.Read(game.Request(ProtocolGame_METHOD.uMethodID_SendMail), out var mail);
        Assert.Equal(("Ken", "Hello"), (mail.recvName, mail.title));
        // Echoing the mail back with result 0 should close both the wait dialog and the writer.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_SendMailResult, pk => { pk.WriteInt(0); SMailInfo.Write(pk, mail); });
        EngineLoop.Frame();
        Assert.Null(PanelManagerCtrl.Instance.transform.Find("Wait_Dlg"));
        Assert.Null(PanelManagerCtrl.Instance.transform.Find("MailSend_Dlg"));
    }

    [Fact]
    public void EventPanelAsksForTheEventRankAndShowsIt()
    {
        using var game = new GameHarness();
        var rewards = new vectorEventPointReward { new SEventPointReward { eventPoint = 300, gold = 10, RewardItems = new vectorRewardItems() } };
        // An event with id 1, one point reward and a true flag is pushed before the panel opens,
        // so the activity panel has an event to rank.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateCurrentEvent, pk => { SEventData.Write(pk, new SEventData { ID = 1 }); vectorEventPointReward.Write(pk, rewards); pk.WriteBool(true); });
        var panel = GameHarness.Open<Panel_Activity>("Activity_Panel");
        game.Request(ProtocolGame_METHOD.uMethodID_RequestEventRank);
        // The event rank reply 12 shows as the rank label.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RequestEventRankResult, pk => pk.WriteInt(12));
        Assert.Equal("12", GameHarness.Label(panel, "m_RankText"));
    }

    [Fact]
    public void CollectionRewardIsClaimedForThePage()
    {
        using var game = new GameHarness();
        var cards = new CardCollectInfoMap();
        // Every card id of card set 1 is put in the collection map. The page's reward button then
        // leads to a reward dialog whose OK claims set 1.
        foreach (int id in DataManager.Instance.CardSetData[1].CardID) cards[id] = new SCardCollectInfo { ID = id };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateCardCollectInfoMap, pk => CardCollectInfoMap.Write(pk, cards));
        var panel = GameHarness.Open<Panel_Collection>("Collection_Panel");
        GameHarness.Click(panel, "m_GetRewardBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_CollectionReward>("CollectionReward_Dlg"), "m_okBtn");
        Assert.Equal(1, game.Request(ProtocolGame_METHOD.uMethodID_GetCardSetReward).ReadInt());
    }

    [Fact]
    public void ACompletedAchievementIsCountedOnTheAchievementPanel()
    {
        using var game = new GameHarness();
        // The first achievement in the table is reported completed before the panel opens.
        int id = DataManager.Instance.AchivementData.Keys.First();
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_SendCompleteAchievement, pk => pk.WriteInt(id));
        var panel = GameHarness.Open<Panel_Achievement>("Achievement_Panel");
        // The title counts one completed out of the table's total number of achievements.
        Assert.Equal("Achievements: 1/" + DataManager.Instance.AchivementData.Count, GameHarness.Label(panel, "m_Title"));
    }

    [Fact]
    public void LostIslandResetIsConfirmedAndSent()
    {
        using var game = new GameHarness();
        // VIP level 1 is set before opening. Refresh then asks for a confirm, and its OK sends
        // ResetLostIsland.
        PlayerInfomation.Instance.VIPLevel = 1;
        var panel = GameHarness.Open<Panel_HomeLostIsland>("HomeLostIsland_Panel");
        GameHarness.Click(panel, "m_RefreshBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        game.Request(ProtocolGame_METHOD.uMethodID_ResetLostIsland);
    }

    [Fact]
    public void LostIslandFightOpensThePrepareScreen()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_HomeLostIsland>("HomeLostIsland_Panel");
        // Start asks the server to create an island game.
        GameHarness.Click(panel, "m_StartBtn");
        game.Request(ProtocolGame_METHOD.uMethodID_CreateIslandGame);
        var cards = new vectorItemInfos { GameHarness.Item(101, 0), GameHarness.Item(102, 1) };
        // The reply holds the opponent's cards, 101 in slot 0 and 102 in slot 1, and an int 0. The
        // prepare panel shows slot 1's card by its table name.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_CreateIslandGameResult, pk => { vectorItemInfos.Write(pk, cards); pk.WriteInt(0); });
        EngineLoop.Run(2f);
        var prepare = Assert.IsType<Panel_LostIsLandPrepare>(PanelManagerCtrl.CurrentPanel);
        Assert.Equal("Frost Mage", GameHarness.Label(GameHarness.Find(prepare.transform, "m_OppSlots1"), "m_NameText")); // the opponent's cards
    }

    [Fact]
    public void RedeemCodeIsPostedAndTheAnswerShown()
    {
        using var web = new LoopbackServer(path => (200, path == "/api/redeem/" ? "INVALID_CODE" : ""));
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_Redeem>("Redeem_Panel");
        GameHarness.Type(panel, "m_RedeemField", "ABC123");
        GameHarness.Click(panel, "m_Ok");
        // Until pumps frames because the HTTP answer comes back on another thread.
        Assert.True(GameHarness.Until(() => GameHarness.Label(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("PopupS_Dlg"), "m_ContentText") == StringLoc.Loc("Warn_WrongRedeemCode")));
        Assert.Contains("/api/redeem/", web.Requests);
    }

    [Fact]
    public void AClearedStageOpensTheNextWhichStartsAMission()
    {
        using var game = new GameHarness();
        // Stage 103 reported as cleared makes 104 the last map, unlocked and new, while 105 stays
        // locked.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateUserMission, pk => { pk.WriteInt(103); pk.WriteInt(0); });
        Assert.Equal(104, Panel_Quest.GetLastMapID());
        Assert.True(PlayerInfomation.Instance.IsUnlock(104));
        Assert.True(PlayerInfomation.Instance.IsNew(104));
        Assert.False(PlayerInfomation.Instance.IsUnlock(105));
        // Energy and bag capacity are set to 50 before the quest panel opens.
        PlayerInfomation.Instance.Energy = 50;
        PlayerInfomation.Instance.BagCapacity = 50;
        var panel = GameHarness.Open<Panel_Quest>("Quest_Panel");
        // The first area's button, then Start, sends CreateMissionGame for map 104 with mode 0.
        GameHarness.Click(panel, "m_AreaBtn0");
        GameHarness.Click(panel, "m_StartBtn");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_CreateMissionGame);
        Assert.Equal((104, 0), (pk.ReadInt(), pk.ReadInt()));
    }

    [Fact]
    public void StartHardMissionClearedOpensHardModeWhichStartsAHardMission()
    {
        using var game = new GameHarness();
        // Clearing the stage held in GameEnum.StartHardMission is what opens hard mode here.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateUserMission, pk => { pk.WriteInt(GameEnum.StartHardMission); pk.WriteInt(0); });
        PlayerInfomation.Instance.Energy = 50;
        PlayerInfomation.Instance.BagRealEquipCapacity = 50;
        var panel = GameHarness.Open<Panel_Quest>("Quest_Panel");
        Assert.False(GameHarness.Find(panel.transform, "m_BigArea0").gameObject.activeInHierarchy); // the last stage's small map, not both maps
        // Each click goes by path through Player.Command, with a second of frames for the map's
        // zoom: back out of the small map, switch to hard mode, pick the first area, start.
        foreach (string click in new[] { "m_SmallMapPanel/m_BackBtn", "m_ModelTypeHard", "m_BigArea0", "m_StartBtn" })
        {
            Player.Command("click " + click);
            EngineLoop.Run(1f); // the map's zoom
        }
        // Model goes back to false, the normal stages' setting, which is also what GameHarness
        // sets for a new game.
        Panel_Quest.Model = false;
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_CreateMissionGame);
        // In hard mode the first area starts map 101 with mode 1.
        Assert.Equal((101, 1), (pk.ReadInt(), pk.ReadInt()));
    }

    [Fact]
    public void AutoDeckPutsTheBagsCardInTheDeck()
    {
        using var game = new GameHarness();
        // Bag 1 holds card 104 in slot 0, and bag 2 holds card 101 in slot 5.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(1); SItemInfo.Write(pk, GameHarness.Item(104, 0)); });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, GameHarness.Item(101, 5)); });
        GameHarness.Click(GameHarness.Open<Panel_Home>("CardHome_Panel"), "m_AutoChooseBtn");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_SwapItem); // the stronger card already in the deck is not moved
        // The swap moves bag 2 slot 5 into bag 1 slot 1. Slot 0, which already holds 104, is left
        // alone.
        Assert.Equal(new[] { 2, 5, 1, 1 }, new[] { pk.ReadByte(), (int)pk.ReadUint(), pk.ReadByte(), (int)pk.ReadUint() });
    }

    [Fact]
    public void BossIsEngagedWithTheChosenAttack()
    {
        using var game = new GameHarness();
        // Boss energy 3 and a uint 0 are pushed before the boss list opens.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateBossEnergy, pk => { pk.WriteInt(3); pk.WriteUint(0); });
        PlayerInfomation.Instance.BagCapacity = 50;
        PanelManagerCtrl.BringIn("BossList_Panel", SwitchType.None); // as the quest map's raid button does
        var list = PanelManagerCtrl.GetPanelComponent<Panel_BossList>("BossList_Panel");
        // Init is called directly with one boss, whose target time is an hour ahead.
        list.Init(new System.Collections.Generic.List<SBossInfo> { new SBossInfo { dbID = 9001, bossID = 15003, leftHP = 40000, targetTime = SyncTime.GetSystemTimeLong() + 3600, bossType = new EBossType() } });
        EngineLoop.Run(0.2f);
        GameHarness.Click(GameHarness.Find(list.transform, "m_Grid").GetComponentInChildren<BossListItem>(), "m_StartButton");
        var panel = PanelManagerCtrl.GetDialogComponent<Panel_BossInfo>("BossInfo_Dlg");
        // The second engage button sends KillBoss with the boss's db id, an empty string and 2,
        // the attack chosen.
        GameHarness.Click(panel, "m_EngageBtn2");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_KillBoss);
        Assert.Equal(9001, pk.ReadLong());
        Assert.Equal("", pk.ReadString());
        Assert.Equal(2, pk.ReadInt());
    }

    [Fact]
    public void UpgradeFeedsTheChosenCard()
    {
        using var game = new GameHarness();
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateMoneyInfo, pk => SMoneyInfo.Write(pk, new SMoneyInfo { coin = 100000 }));
        // Three copies of card 101 go into bag 2, slots 1 to 3. Slot 1 is the card set for
        // upgrade, and the other two are its food candidates.
        for (int slot = 1; slot <= 3; slot++)
            GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, GameHarness.Item(101, slot)); });
        var panel = GameHarness.Open<Panel_CardUpgrade>("CardUpgrade_Panel");
        panel.SetCard(PlayerInfomation.Instance.BagData[1]); // as the card's detail does
        EngineLoop.Frame();
        // CardItem000 and CardItem001 are the first two candidates. They reach the request as
        // slots 2 and 3.
        GameHarness.Find(panel.transform, "CardItem000").gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        Assert.Equal("+1800Exp", GameHarness.Label(panel, "m_AddExp")); // a same card of rarity 3 at level 1, first stage
        GameHarness.Find(panel.transform, "CardItem001").gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver); // a second card to feed
        GameHarness.Click(panel, "m_ProcessBtn");
        // Feeding a rare card asks for a confirm before LevelUpCard is sent with bag 2, slot 1 and
        // the food slots.
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton"); // feeding a rare card
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_LevelUpCard);
        Assert.Equal(2, pk.ReadByte());
        Assert.Equal(1u, pk.ReadUint());
        vectorInt.Read(pk, out vectorInt feed);
        Assert.Equal(new[] { 2, 3 }, feed);
    }

    [Fact]
    public void ExchangeHoldsOnlyTheCardsChosenLast()
    {
        using var game = new GameHarness();
        for (int slot = 1; slot <= 5; slot++)
            GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, GameHarness.Item(101, slot)); });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateEnergyStone, pk => pk.WriteInt(GameEnum.MaxEnergyStone));
        var panel = GameHarness.Open<Panel_ExchangeHome>("ExchangeCard_Panel");
        // The choose dialog is opened twice, first picking five cards and then two. The second
        // choice replaces the first, so the fifth deck holder ends up empty.
        foreach (int count in new[] { 5, 2 })
        {
            GameHarness.Click(panel, "m_ChooseCard");
            var select = PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg");
            for (int i = 0; i < count; i++)
                GameHarness.Click(select, "CardItem00" + i);
            GameHarness.Click(select, "m_ProcessBtn");
        }
        Assert.True(GameHarness.Find(panel.transform, "m_DeckItems4").GetComponent<CardHolder>().Card == null); // destroyed, as Unity's == tells
        // With only the last two cards held, the exchange button is expected to stay disabled.
        Assert.False(GameHarness.Find(panel.transform, "m_Exchange").GetComponent<XUIButton>().isEnabled);
    }

    [Fact]
    public void EquipmentUpgradeSpendsItsMaterials()
    {
        using var game = new GameHarness();
        // Three of material 40001 in slot 7 of bag 3, and equipment 500100 at level 5 in slot 3 of
        // bag 4.
        var material = GameHarness.Item(40001, 7);
        material.count = 3;
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(3); SItemInfo.Write(pk, material); });
        var sword = GameHarness.Item(500100, 3);
        sword.level = 5;
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(4); SItemInfo.Write(pk, sword); });
        var panel = GameHarness.Open<Panel_EquipUpgrade>("EquipUpgrade_Panel");
        panel.Set(PlayerInfomation.Instance.EquipmentBagData[3]); // as the equipment's detail does
        // Start sends LevelupEquip with bag 4, slot 3 and the material slots, here only 7.
        GameHarness.Click(panel, "m_Start");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_LevelupEquip);
        Assert.Equal(4, pk.ReadByte());
        Assert.Equal(3u, pk.ReadUint());
        vectorInt.Read(pk, out vectorInt materials);
        Assert.Equal(new[] { 7 }, materials);
        // The updated equipment at level 6 is pushed before the result. After the eight-second
        // show, the result dialog reads 6 of a 10-level cap.
        var upgraded = GameHarness.Item(500100, 3);
        upgraded.level = 6;
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(4); SItemInfo.Write(pk, upgraded); });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_LevelupEquipResult, pk => { pk.WriteInt(0); pk.WriteByte(4); pk.WriteUint(3); pk.WriteInt(0); });
        EngineLoop.Run(8f); // the upgrade's show
        Assert.Equal("6/10", GameHarness.Label(PanelManagerCtrl.GetDialogComponent<Panel_EquipUpgradeResult>("EquipUpradeSucces_Dlg"), "m_NewLevel"));
    }

    [Fact]
    public void SignInRewardsShowTheDaysAlreadyCollectedAndTheDaysItemsGoToTheTurnCard()
    {
        using var game = new GameHarness();
        GameHarness.Click(GameHarness.Open<Panel_More>("More_Panel"), "m_DailyReward");
        game.Request(ProtocolGame_METHOD.uMethodID_RequestDayReward);
        // The same day reward, day 3, is written twice. Then come the int 5 and the three item ids
        // that go to the turn card.
        var day = new SDayReward { dayID = 3, returnCode = new EServerErrorType(), dayRewardStatusVec = new vectorInt() };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RequestDayRewardOK, pk =>
        {
            SDayReward.Write(pk, day);
            SDayReward.Write(pk, day);
            pk.WriteInt(5);
            vectorInt.Write(pk, new vectorInt { 30001, 40001, 70001 });
        });
        var panel = PanelManagerCtrl.GetDialogComponent<Panel_DayRewardNew>("DayRewardNew_Dlg");
        var days = GameHarness.Find(panel.transform, "m_ContinuousGrid").GetComponentsInChildren<DayRewardContinuousItem>(true);
        Assert.Equal(DataManager.Instance.DayRewardLXData.Count, days.Length);
        // For day 3, the first two days of the streak show as collected and the third does not.
        // Every row of the table is listed, hidden ones included.
        Assert.Equal(new[] { true, true, false }, days.Take(3).Select(d => GameHarness.Find(d.transform, "m_ReCollection").gameObject.activeSelf));
        // the day's items go to the turn card, which draws one of them
        var turn = PanelManagerCtrl.GetDialogComponent<Panel_TurnCard>("TurnCard_Dlg");
        EngineLoop.Run(6f); // the cards' shuffle
        // After the shuffle, clicking the second card asks for a random item. The item id in the
        // reply becomes that card's item.
        GameHarness.Click(turn, "m_CardItems1");
        game.Request(ProtocolGame_METHOD.uMethodID_dayRewardRandomItemReq);
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_dayRewardRandomItemOK, pk => mapIntInt.Write(pk, new mapIntInt { { 70001, 1 } }));
        Assert.Equal(70001, GameHarness.Find(turn.transform, "m_CardItems1").GetComponent<DayRewardTurnItem>().ItemID);
        // Four more seconds let the turn finish, and then the reward info dialog opens.
        EngineLoop.Run(4f);
        Assert.NotNull(PanelManagerCtrl.GetDialogComponent<Panel_DayRewardInfo>("DayRewardInfo_Dlg"));
    }

    [Fact]
    public void CatchGameStartsAfterItsCountdown()
    {
        using var game = new GameHarness();
        GameHarness.Open<Panel_SelectArea>("SelectArea_Panel");
        var cards = new vectorInt();
        cards.AddRange(DataManager.Instance.CardData.Keys.Take(5));
        // Five card ids and the normal game type. After the eight-second countdown the game sends
        // StartSmallGame.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_CreateSmallGameOK, pk => { vectorInt.Write(pk, cards); pk.WriteInt(0); pk.WriteInt(ESmallGameType.ESmallGameType_Normal); });
        EngineLoop.Run(8f);
        game.Request(ProtocolGame_METHOD.uMethodID_StartSmallGame);
        var items = PanelManagerCtrl.GetPanelComponent<Panel_CatchGame>("CatchGame_Panel").Cards;
        // Each of the five ids is laid out exactly twice, as a pair to match.
        Assert.All(cards, id => Assert.Equal(2, items.Count(c => c.CardID == id)));
    }

    [Fact]
    public void ALearnedSkillIsEquippedInTheChosenSlot()
    {
        using var game = new GameHarness();
        var card = GameHarness.Item(101, 1);
        // Skill 31701 is put in the card's learned skills before the card is pushed to bag 2, slot
        // 1.
        card.skillInfoMap[31701] = new SItemSkillInfo { skillID = 31701 };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, card); });
        PanelManagerCtrl.BringIn("CardSkill_Panel", SwitchType.None);
        var panel = PanelManagerCtrl.GetPanelComponent<Panel_CardSkill>("CardSkill_Panel");
        panel.SetCard(PlayerInfomation.Instance.BagData[1]); // as the card's detail does
        EngineLoop.Run(0.2f);
        // Pick the first learned skill, then skill slot 1, then equip. The request carries bag 2,
        // card slot 1, skill slot 1 and the skill id.
        GameHarness.Click(panel, "m_Items0");
        GameHarness.Click(panel, "m_CardSkillSlot1");
        GameHarness.Click(panel, "m_EquipBtn");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_EquipCardSkill);
        Assert.Equal(new[] { 2, 1, 1 }, new[] { pk.ReadByte(), (int)pk.ReadUint(), (int)pk.ReadUint() });
        Assert.Equal(31701, pk.ReadInt());
    }

    [Fact]
    public void SoundTurnedOffInTheOptionsStaysOff()
    {
        using var game = new GameHarness();
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg"), "m_OptionBtn");
        var option = PanelManagerCtrl.GetDialogComponent<Panel_Option>("Option_Dlg");
        // Unchecking sound sets the main sound volume to 0 at once, before OK.
        GameHarness.Click(option, "m_SoundCheckBox");
        Assert.Equal(0f, SoundManager.Instance.MainSoundVolume);
        GameHarness.Click(option, "m_OKBtn");
        // The options are reopened after OK. Sound should still be unchecked and music still
        // checked, so only the sound setting was kept off.
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg"), "m_OptionBtn");
        option = PanelManagerCtrl.GetDialogComponent<Panel_Option>("Option_Dlg");
        EngineLoop.Frame();
        Assert.False(GameHarness.Find(option.transform, "m_SoundCheckBox").GetComponent<NGUICheckbox>().isChecked);
        Assert.True(GameHarness.Find(option.transform, "m_MusicCheckBox").GetComponent<NGUICheckbox>().isChecked);
    }

    [Fact]
    public void FreeVipFromThePackageLightsTheTopBar()
    {
        using var game = new GameHarness();
        GameHarness.Click(GameHarness.Open<Panel_VipPackage>("VipPackageM_Dlg"), "m_FreeBtn");
        game.Request(ProtocolGame_METHOD.uMethodID_BuyFreeVIPRequest);
        // The VIP update gives level 1 with a timeout a day ahead. The player's VIP level and the
        // top bar's VIP sprite both follow it.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateVIPInfo, pk => SVipInfo.Write(pk, new SVipInfo { vipLevel = 1, vipTimeout = (int)SyncTime.GetSystemTimeLong() + 86400 }));
        Assert.Equal(1, PlayerInfomation.Instance.VIPLevel);
        var top = PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg");
        Assert.Equal("bb01", GameHarness.Find(top.transform, "m_VIPSprite").GetComponent<NGUISprite>().spriteName);
    }

    [Fact]
    public void AChargeItemAsksGooglePlayForItsGold()
    {
        using var game = new GameHarness();
        DataManager.Instance.ParseChargeData(); // as the login does
        var panel = GameHarness.Open<Panel_Charge>("Charge_Panel");
        GameHarness.Click(GameHarness.Find(panel.transform, "m_Items2"), "m_BuyButton");
        Assert.Equal("com.jalvavio.tg1.gold1020", GoogleIAB.PurchaseRequests.Last()); // charge.android's third row
    }

    [Fact]
    public void EvolveFromTheCardDetailSendsTheCardAndShowsTheRebirth()
    {
        using var game = new GameHarness();
        // Card 101 in slot 1 is evolved. Slots 2 and 3 hold the two materials its rebirth needs.
        foreach (var card in new[] { GameHarness.Item(101, 1), GameHarness.Item(101, 2), GameHarness.Item(103, 3) }) // the card and its rebirth's two materials
            GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, card); });
        GameHarness.Open<Panel_Home>("CardHome_Panel");
        var detail = GameHarness.Open<Panel_CardDetailManage>("CardDetailManage_Dlg");
        detail.Set(PlayerInfomation.Instance.BagData[1]);
        // Evolve from the detail dialog brings in the rebirth panel. Its process button and the
        // popup's OK send EvolveCard with bag 2, slot 1 and the material slots.
        GameHarness.Click(detail, "m_EvolveBtn");
        EngineLoop.Run(3f);
        GameHarness.Click(Assert.IsType<Panel_CardRebirth>(PanelManagerCtrl.CurrentPanel), "m_ProcessBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_EvolveCard);
        Assert.Equal(((byte)2, 1u), (pk.ReadByte(), pk.ReadUint()));
        vectorInt.Read(pk, out var materials);
        Assert.Equal(new[] { 2, 3 }, materials);
        // Result 0 switches to the rebirth animation panel within a second.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_EvolveCardResult, r => r.WriteInt(0));
        EngineLoop.Run(1f);
        Assert.IsType<Panel_CardRebirthAnimation>(PanelManagerCtrl.CurrentPanel);
    }

    [Fact]
    public void LostIslandHomeShowsTheStageReached()
    {
        using var game = new GameHarness();
        // Level 5502 reached: the title shows that level's table name. The first list button is
        // disabled and the second enabled.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateLostIslandLevel, pk => { pk.WriteInt(5502); pk.WriteInt(0); });
        var panel = GameHarness.Open<Panel_HomeLostIsland>("HomeLostIsland_Panel");
        Assert.Equal(DataManager.Instance.LevelData[5502].Name, GameHarness.Label(panel, "m_TitleText"));
        Assert.Equal(new[] { false, true }, new[] { "m_ListButton0", "m_ListButton1" }.Select(b => GameHarness.Find(panel.transform, b).GetComponent<XUIButton>().isEnabled));
    }

    [Fact]
    public void ANewPlayersLostIslandHomeOpensItsFirstStage()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_HomeLostIsland>("HomeLostIsland_Panel");
        // With no level reported, the buttons are the other way round: the first is enabled and
        // the second disabled.
        Assert.Equal(new[] { true, false }, new[] { "m_ListButton0", "m_ListButton1" }.Select(b => GameHarness.Find(panel.transform, b).GetComponent<XUIButton>().isEnabled));
    }

    [Fact]
    public void LostShopSellsOutTheBoughtItemAndRefreshWithoutGoldLeadsToCharge()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_LostTheShop>("LostTheShop_Panel");
        game.Request(ProtocolGame_METHOD.uMethodID_RequestLostShop);
        // The shop reply holds items 1 and 2, then 500, a uint64, 10, an int and another uint64.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RequestLostShopResult, pk => { vectorInt.Write(pk, new vectorInt { 1, 2 }); pk.WriteInt(500); pk.WriteUint64(0); pk.WriteInt(10); pk.WriteInt(0); pk.WriteUint64(0); });
        // The item is found by its position index 1, not by its place in the grid.
        var item = GameHarness.Find(panel.transform, "m_Grid").GetComponentsInChildren<StoreLostItem>().First(i => i.GetPositionIndex() == 1);
        GameHarness.Click(item, "m_BuyButton");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUpWait>("PopupWait_Dlg"), "m_OkButton");
        // Buying sends that item's position. Result 0 marks the item sold out.
        Assert.Equal(1, game.Request(ProtocolGame_METHOD.uMethodID_BuyLostShopItem).ReadInt());
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_BuyLostShopItemResult, pk => pk.WriteInt(0));
        Assert.True(GameHarness.Find(item.transform, "m_SoldOutObj").gameObject.activeSelf);
        GameHarness.Click(panel, "m_RefreshBtn");
        game.Request(ProtocolGame_METHOD.uMethodID_RefreshLostShop);
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RefreshLostShopResult, pk =>
        {
            // The refresh reply starts with the less-gold error and is otherwise empty. The error
            // popup's OK then leads to the charge panel.
            pk.WriteInt(EServerErrorType.eGS_LessMoney_Gold); vectorInt.Write(pk, new vectorInt()); pk.WriteInt(0); pk.WriteUint64(0); pk.WriteInt(0); pk.WriteInt(0); pk.WriteUint64(0);
        });
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        EngineLoop.Run(2f);
        Assert.IsType<Panel_Charge>(PanelManagerCtrl.CurrentPanel);
    }

    [Fact]
    public void DailyMissionIsAcceptedThenCommittedWhenDone()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_Mission>("Mission_Dlg");
        var map = new mapMissionControl();
        // Four entries with ids 1, 2, 3, 1 and db ids 10 to 13, each with 2 of 3 left. The first
        // row is db id 10.
        for (int i = 0; i < 4; i++) map[10 + i] = new SMissionControlInfo { id = i % 3 + 1, dbID = 10 + i, maxNum = 3, left = 2, contentID = 101, type = new EMissionTrackType() };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_SendMissionControlMap, pk => mapMissionControl.Write(pk, map));
        var item = GameHarness.Find(panel.transform, "m_ListMission0");
        // The same row's get button accepts first. Once the tracked count reaches 3 of 3 with
        // state 1, the button commits instead.
        GameHarness.Click(item, "m_GetBtn");
        Assert.Equal(10, game.Request(ProtocolGame_METHOD.uMethodID_AcceptMissionRequest).ReadLong());
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateMissionInfo, pk => SMissionTrackInfo.Write(pk, new SMissionTrackInfo { id = 1, dbID = 10, nowCount = 3, state = new EMissionState(1) }));
        Assert.Equal("3/3", GameHarness.Label(item, "m_State"));
        GameHarness.Click(item, "m_GetBtn");
        Assert.Equal(10, game.Request(ProtocolGame_METHOD.uMethodID_CommitMissionRequest).ReadLong());
    }

    [Fact]
    public void EnhanceFeedsTheChosenFruitsAndCountsUpTheGain()
    {
        using var game = new GameHarness();
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, GameHarness.Item(101, 1)); });
        var fruit = GameHarness.Item(20001, 5);
        fruit.count = 3;
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(3); SItemInfo.Write(pk, fruit); });
        PanelManagerCtrl.BringIn("CardEnhance_Panel", SwitchType.None);
        var panel = PanelManagerCtrl.GetPanelComponent<Panel_CardEnhance>("CardEnhance_Panel");
        panel.SetCard(PlayerInfomation.Instance.BagData[1]); // as the card's detail does
        EngineLoop.Run(0.2f);
        GameHarness.Find(panel.transform, "m_Items1").gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        Assert.Null(PanelManagerCtrl.Instance.transform.Find("ConfirmEnhance_Dlg")); // the bank holds none of that fruit
        GameHarness.Find(panel.transform, "m_Items0").gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        var confirm = PanelManagerCtrl.GetDialogComponent<Panel_ConfirmEnhance>("ConfirmEnhance_Dlg");
        // One press of add takes the fruit count to 2. OK sends UseDevilFruit with one fruit
        // entry, from slot 5 with count 2, followed by bag 2 and slot 1 of the card.
        GameHarness.Click(confirm, "m_AddButton");
        GameHarness.Click(confirm, "m_OkButton");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_UseDevilFruit);
        vectorSDevilFruitInfos.Read(pk, out var fruits);
        var fed = Assert.IsType<SDevilFruitInfo>(Assert.Single(fruits));
        Assert.Equal((5u, 2u, (byte)2, 1u), (fed.srcslot, fed.count, pk.ReadByte(), pk.ReadUint()));
        var card = GameHarness.Item(101, 1);
        // The card comes back with 60 more basic HP. After the count-up the HP label shows the
        // gain as (+60).
        card.property.Add(new SItemAttributeInfo { attrID = (byte)E_Attribute_Type.E_ADD_HP_BASIC, attrVal = 60 });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, r => { r.WriteByte(2); SItemInfo.Write(r, card); });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UseDevilFruitResult, r => r.WriteInt(0));
        EngineLoop.Run(3f);
        Assert.Equal("(+60)", GameHarness.Label(panel, "m_EnhanceHpText"));
        Assert.False(CameraTool.locked); // the count-up let the screen go
    }

    [Fact]
    public void ClanQuestShowsTheBossLeftAndStartsTheStage()
    {
        using var game = new GameHarness();
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GuildCreateSucceed, r =>
        {
            GuildProperty.Write(r, new GuildProperty { GuildId = 5, GuildName = "Wolves", GuildBadge = 1, GuildLevel = 1 });
            GuildMemberInfo.Write(r, new GuildMemberInfo { MemberId = 1, MemberName = "Ryu", MemberJob = new EGuildJobType() });
        });
        var panel = GameHarness.Open<Panel_ClanQuest>("ClanQuest_Panel");
        game.Request(ProtocolGame_METHOD.uMethodID_GuildGetPveProgress);
        // Progress 20000 on map 650. The area's remaining-HP label should read 30,000 of 50,000,
        // formatted with thousands separators by #,#.
        var progress = new vectorGuildPveProgress { new GuildPveProgress { MapId = 650, Progress = 20000, AttackCount = 1 } };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GuildGetPveProgressSucceed, r => vectorGuildPveProgress.Write(r, progress));
        GameHarness.Click(panel, "m_BigArea0");
        EngineLoop.Run(1.5f); // the map zooms to the area
        Assert.Equal(string.Format("{0:#,#}/{1:#,#}", 30000, 50000), GameHarness.Label(panel, "m_RemainHp"));
        // Start sends GuildStartPve with the map id.
        GameHarness.Click(panel, "m_StartBtn");
        Assert.Equal(650, game.Request(ProtocolGame_METHOD.uMethodID_GuildStartPve).ReadInt());
    }

    [Fact]
    public void ServerErrorsAreShownByTheirTextAndNotEnoughCoinLeadsToTheMallsMoneyPage()
    {
        using var game = new GameHarness();
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg"), "m_EnergyTextField");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_EnergyAdd>("EnergyAdd_Dlg"), "m_BuyBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_Buy>("Buy_Dlg"), "m_OkButton");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUpWait>("PopupWait_Dlg"), "m_OkButton");
        game.Request(ProtocolGame_METHOD.uMethodID_BuyItem);
        // Code 9999, which has no text of its own, shows its number and not the raw default-error
        // key.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_BuyItemResult, pk => pk.WriteInt(9999));
        string shown = GameHarness.Label(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("PopupS_Dlg"), "m_ContentText");
        Assert.Equal((true, false), (shown.Contains("9999"), shown.Contains("fDefaultError"))); // a code without a text of its own, by number
        // A not-enough-coin error shows a translated text, not the code's name. Its OK leads to
        // the mall with its second page open.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_BuyItemResult, pk => pk.WriteInt(EServerErrorType.eGS_LessMoney_Coin));
        var popup = PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg");
        Assert.NotEqual("eGS_LessMoney_Coin", GameHarness.Label(popup, "m_ContentText"));
        GameHarness.Click(popup, "m_OkButton");
        EngineLoop.Run(2f);
        var page = GameHarness.Find(Assert.IsType<Panel_Mall>(PanelManagerCtrl.CurrentPanel).transform, "m_Pages1");
        Assert.True(page.gameObject.activeSelf);
        // That page holds the coin item 99999, which is priced in gold in the shop table.
        var coins = Assert.Single(page.GetComponentsInChildren<BuyButton>(), b => b.ID == 99999); // the coins it leads to, for gold
        Assert.Equal((int)GameEnum.CurrencyType.CT_Gold, DataManager.Instance.ShopItemData[coins.ID].CurrencyType);
    }

    [Fact]
    public void TakingAMailsAttachmentsEmptiesItsDetail()
    {
        using var game = new GameHarness();
        var panel = GameHarness.Open<Panel_MailHome>("MailHome_Panel");
        // Mail 77 carries 500 coins and two items. The detail lists three attachments.
        var mails = new vectorMailInfos { new SMailInfo { id = 77, coin = 500, type = new EMailType(), state = new EMailState(), reason = new EMailReason(),
            itemVec = new vectorItemInfos { GameHarness.Item(101, 0), GameHarness.Item(30001, 0) } } };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GetPlayerMailResult, pk => vectorMailInfos.Write(pk, mails));
        GameHarness.Find(panel.transform, "m_Grid").GetComponentInChildren<MailInfoItem>().gameObject.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
        var attachments = panel.GetComponentInChildren<MailObjectItem>();
        Assert.Equal(3, attachments.list.Count); // a card, an item and the coins
        // The right button takes everything from the mail. The reply with id 77 and 0 empties the
        // list and sets the mail's coins to 0.
        GameHarness.Click(panel, "m_RightBtn");
        Assert.Equal(77, game.Request(ProtocolGame_METHOD.uMethodID_GetMailAll).ReadLong());
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GetMailAllResult, pk => { pk.WriteLong(77); pk.WriteInt(0); });
        Assert.Empty(attachments.list);
        Assert.Equal(0, PlayerInfomation.Instance.Mails[77].coin);
    }

    [Fact]
    public void FriendRequestsAcceptedAndRefusedLeaveTheList()
    {
        using var game = new GameHarness();
        var card = new SFriendCardInfo { cardinfo = GameHarness.Item(101, 0) };
        var applicants = new mapFriendApplyInfos();
        foreach (string name in new[] { "Ken", "Ann" }) applicants[name] = new SFriendApplyInfo { nickname = name, account = name, cardInfo = card };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_SendFriendBeApplyList, pk => mapFriendApplyInfos.Write(pk, applicants));
        var panel = GameHarness.Open<Panel_FriendRequest>("FriendRequest_Panel");
        // The applicant's row is looked up again on each call. It is null once that row is gone
        // from the grid.
        FriendRequestItem Item(string id) => GameHarness.Find(panel.transform, "m_Grid").GetComponentsInChildren<FriendRequestItem>().FirstOrDefault(i => i.Info.ID == id);
        // Accept sends the applicant's id. The reply's friend info makes Ken a friend.
        GameHarness.Click(Item("Ken"), "m_AcceptBtn");
        Assert.Equal("Ken", game.Request(ProtocolGame_METHOD.uMethodID_AcceptFriend).ReadString());
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_AcceptFriendResult, pk => { pk.WriteInt(0); SFriendInfo.Write(pk, new SFriendInfo { nickname = "Ken", account = "Ken", serverName = "", guildName = "", cardInfo = card }); });
        // Reject sends Ann's id. Her refuse reply is written with the name first and the code
        // after.
        GameHarness.Click(Item("Ann"), "m_RejectBtn");
        Assert.Equal("Ann", game.Request(ProtocolGame_METHOD.uMethodID_RefuseFriend).ReadString());
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_RefuseFriendResult, pk => { pk.WriteString("Ann"); pk.WriteInt(0); });
        EngineLoop.Frame();
        Assert.Equal((null, null), (Item("Ken"), Item("Ann")));
        // Both rows are gone, and the friend count reads one out of the player's maximum.
        Assert.Equal("1/" + PlayerInfomation.Instance.FriendMaxNum, GameHarness.Label(panel, "m_FriendNumText"));
    }

    [Fact]
    public void AwakenAMaxedLastStageCardSpendsItsRunes()
    {
        using var game = new GameHarness();
        var card = GameHarness.Item(106, 1);
        // At level 25 with its evolve cap also 25, card 106 is at the top of its last stage.
        card.level = 25;
        card.property.Add(new SItemAttributeInfo { attrID = (byte)E_Attribute_Type.E_ATT_EVOLVE, attrVal = 25 }); // its level cap
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, card); });
        var rune = GameHarness.Item(40101, 3);
        rune.count = 2;
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(3); SItemInfo.Write(pk, rune); });
        GameHarness.Open<Panel_Home>("CardHome_Panel");
        var detail = GameHarness.Open<Panel_CardDetailManage>("CardDetailManage_Dlg");
        detail.Set(PlayerInfomation.Instance.BagData[1]);
        // Evolving such a card brings in the rune awakening panel, not rebirth. Start sends
        // WakeCard with bag 2, slot 1 and the rune slot 3.
        GameHarness.Click(detail, "m_EvolveBtn");
        EngineLoop.Run(3f);
        GameHarness.Click(Assert.IsType<Panel_RuneEvolove>(PanelManagerCtrl.CurrentPanel), "m_Start");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_WakeCard);
        Assert.Equal(((byte)2, 1u), (pk.ReadByte(), pk.ReadUint()));
        vectorInt.Read(pk, out vectorInt runes);
        Assert.Equal(new[] { 3 }, runes);
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_WakeCardResult, r => r.WriteInt(0));
        EngineLoop.Run(1f);
        Assert.IsType<Panel_CardRebirthAnimation>(PanelManagerCtrl.CurrentPanel);
    }

    [Fact]
    public void FullShardsAreCompoundedIntoTheirEquipment()
    {
        using var game = new GameHarness();
        // Ten shards of 50101 in slot 6 of bag 4.
        var shards = GameHarness.Item(50101, 6);
        shards.count = 10;
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(4); SItemInfo.Write(pk, shards); });
        // With the equipment button open, a full stack of shards raises the compound confirm
        // before the equipment list.
        PlayerInfomation.Instance.MissionState = GameEnum.StartHardMission; // the equipment button opens then
        GameHarness.Click(GameHarness.Open<Panel_Home>("CardHome_Panel"), "m_ManageEquipBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_ConfirmConpound>("ConfirmCompound_Dlg"), "m_ConfirmConpoundBtn");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_splitComposeReq);
        Assert.Equal(((byte)4, 6u), (pk.ReadByte(), pk.ReadUint()));
        // The new equipment is pushed into the same slot before the ack, and the ack brings up the
        // compound result dialog.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, r => { r.WriteByte(4); SItemInfo.Write(r, GameHarness.Item(500100, 6)); });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_splitComposeAck, r => { r.WriteByte(4); r.WriteUint(6); r.WriteInt(0); });
        EngineLoop.Run(0.2f);
        Assert.NotNull(PanelManagerCtrl.GetDialogComponent<Panel_EquipmentCompound>("EquipmentCompound_Dlg"));
    }

    [Fact]
    public void OnlineRewardIsTakenOnceItsTimeIsUp()
    {
        using var game = new GameHarness();
        // 400 seconds online. Reward 1 is marked finished and reward 2 is not.
        var info = new SDayOnlineRewardInfo { totaltime = 400, rewardinfo = new mapDayOnlineRewardInfo() };
        info.rewardinfo[1] = new SOnlineOneRewardInfo { ID = 1, finishflag = true };
        info.rewardinfo[2] = new SOnlineOneRewardInfo { ID = 2 };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateDayOnlineRewardInfo, pk => SDayOnlineRewardInfo.Write(pk, info));
        var panel = GameHarness.Open<Panel_Gift>("Gift_Dlg");
        Transform first = GameHarness.Find(panel.transform, "Gift1"), second = GameHarness.Find(panel.transform, "Gift2");
        Assert.False(GameHarness.Find(second, "m_GetGiftBtn").GetComponent<XUIButton>().isEnabled); // 15 minutes are not up
        // Taking reward 1 sends its id. The result 0 with id 1 shows that gift as complete.
        GameHarness.Click(first, "m_GetGiftBtn");
        Assert.Equal(1, game.Request(ProtocolGame_METHOD.uMethodID_GetDayOnlineReward).ReadInt());
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GetDayOnlineRewardResult, pk => { pk.WriteInt(0); pk.WriteInt(1); });
        Assert.True(GameHarness.Find(first, "m_Complete").gameObject.activeSelf);
    }

    [Fact]
    public void TheHomesEquipmentButtonListsTheEquipmentBag()
    {
        using var game = new GameHarness();
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(4); SItemInfo.Write(pk, GameHarness.Item(500100, 3)); });
        PlayerInfomation.Instance.MissionState = GameEnum.StartHardMission; // the equipment button opens then
        GameHarness.Click(GameHarness.Open<Panel_Home>("CardHome_Panel"), "m_ManageEquipBtn");
        EngineLoop.Run(2f);
        // The equipment deck lists the one equipment in bag 4.
        var item = Assert.Single(Assert.IsType<Panel_EquipDeck>(PanelManagerCtrl.CurrentPanel).GetComponentsInChildren<EquipItem>());
        Assert.Equal(500100, item.Info.ID);
    }

    [Fact]
    public void TheEquipmentSearchListsTheHardStagesDroppingItAndGoesToOne()
    {
        using var game = new GameHarness();
        var detail = GameHarness.Open<Panel_EquipDetailManage>("EquipDetial1_Dlg");
        // The detail is set from an EquipmentInfo built from the id alone, with no bag slot.
        detail.Set(new EquipmentInfo(500100));
        GameHarness.Click(detail, "m_SearchBtn");
        var search = PanelManagerCtrl.GetDialogComponent<Panel_SearchMap>("SearchMap");
        EngineLoop.Frame();
        var maps = search.GetComponentsInChildren<SearchMapEquipmentItem>().Where(m => m.MapID > 100); // the title above them aside
        Assert.Equal(new[] { "Forest Path" }, maps.Select(m => GameHarness.Label(m, "m_MapName"))); // SearchMaterial.basic
        // The first listed map goes to the quest panel and records stage 101 as the last hard
        // quest.
        GameHarness.Click(search, "m_ListMap0");
        EngineLoop.Run(2f);
        Assert.IsType<Panel_Quest>(PanelManagerCtrl.CurrentPanel);
        Assert.Equal(101, PlayerInfomation.Instance.LastQuestID_Hard);
    }

    [Fact]
    public void ACardDonatedToTheClanRaisesTheDedication()
    {
        using var game = new GameHarness();
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, GameHarness.Item(101, 2)); });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GuildCreateSucceed, r =>
        {
            GuildProperty.Write(r, new GuildProperty { GuildId = 5, GuildName = "Wolves", GuildBadge = 1, GuildLevel = 1 });
            GuildMemberInfo.Write(r, new GuildMemberInfo { MemberId = 1, MemberName = "Ryu", MemberJob = new EGuildJobType() });
        });
        var home = GameHarness.Open<Panel_ClanHome>("ClanHome_Panel");
        // m_Tabs5 shows the donation page, whose card button opens the clan card selector.
        GameHarness.Click(home, "m_Tabs5");
        var donation = GameHarness.Find(home.transform, "m_ClanDonationPanel");
        GameHarness.Click(donation, "m_CardDonateBtn");
        var select = PanelManagerCtrl.GetDialogComponent<Panel_ClanCardSelect>("ClanCardSelect_Dlg");
        GameHarness.Click(select, "CardItem000");
        // Choosing the card in bag 2, slot 2 totals that card's contribution from the donate
        // table.
        Assert.Equal(DataManager.Instance.GuildDonateData[101].Contribution.ToString(), GameHarness.Label(select, "m_TotalMoney"));
        GameHarness.Click(select, "m_ProcessBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        // The donation request lists that single card by bag and slot. The succeed reply's 50
        // becomes the player's dedication label.
        vectorGuildDonationInfos.Read(game.Request(ProtocolGame_METHOD.uMethodID_GuildDonationItemRequest), out var donated);
        var card = Assert.IsType<GuildDonationInfo>(Assert.Single(donated));
        Assert.Equal((2, 2), (card.BagId, card.SlotPostion));
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GuildDonationItemSucceed, r => r.WriteInt(50));
        Assert.Equal("50", GameHarness.Label(donation, "m_MyDedicate"));
    }
}
