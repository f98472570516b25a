/*
 * Opens single panels and dialogs built from the player's prefabs inside a GameHarness and drives
 * them as a player would. Clicks go through GameHarness.Click or Player commands, and server
 * messages are injected with GameHarness.Receive. Outgoing messages are read back with
 * game.Request to check their fields. Each test holds the harness in a using, so its setup ends
 * with the test. The test that moves the synced clock puts it back in a finally.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The jobs whose opener or item only the player's prefab content holds, each reached through it.
[Collection("Engine")]
public class PlacedComponentTests
{
    [Fact]
    public void TheQuestMapsVipButtonOpensTheVipShopFromVip2()
    {
        using var game = new GameHarness();
        GameHarness.Open<Panel_Quest>("Quest_Panel");
        Player.Command("click m_Button"); // below VIP 2 the button is moved out of view
        EngineLoop.Run(2f);
        Assert.IsType<Panel_Quest>(PanelManagerCtrl.CurrentPanel);
        // VIP level 2 arrives as a server UpdateVIPInfo message; after it, the same click leads to
        // the VIP shop.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateVIPInfo, pk => SVipInfo.Write(pk, new SVipInfo { vipLevel = 2 }));
        Player.Command("click m_Button");
        EngineLoop.Run(2f);
        Assert.IsType<Panel_VipShop>(PanelManagerCtrl.CurrentPanel);
        // Reads the RequestVIPShop message the game sent once the shop opened.
        game.Request(ProtocolGame_METHOD.uMethodID_RequestVIPShop);
    }

    [Fact]
    public void TheHopeGiftIsTakenInItsHoursAndThenShownCollected()
    {
        using var game = new GameHarness();
        // Sets the synced clock to today's StartTime02 hour, in UTC seconds since 1970, so the
        // second hope gift is inside its hours.
        SyncTime.Sync((long)(DateTime.UtcNow.Date.AddHours(HopeBonusItem.StartTime02) - new DateTime(1970, 1, 1)).TotalSeconds);
        try
        {
            var hope = GameHarness.Find(GameHarness.Open<Panel_Gift>("Gift_Dlg").transform, "HopeBonusItem").GetComponent<HopeBonusItem>();
            GameHarness.Click(hope, "m_GetHopeBtn02");
            game.Request(ProtocolGame_METHOD.uMethodID_GetSendHopeEveryDay);
            // The ack is written as the ints 1 then 0. After one frame, the label has to read
            // tGetHopeOver.
            GameHarness.Receive(ProtocolGame_METHOD.uMethodID_GetSendHopeEveryDayAck, pk => { pk.WriteInt(1); pk.WriteInt(0); });
            EngineLoop.Frame();
            Assert.Equal(StringLoc.Loc("tGetHopeOver"), GameHarness.Label(hope, "m_BtnLabel02"));
        }
        finally { SyncTime.Sync((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds); }
    }

    [Fact]
    public void TheArenaShowsTheNextTournamentReward()
    {
        using var game = new GameHarness();
        var arena = GameHarness.Open<Panel_Arena>("Arena_Panel");
        // The expected value is the first TournamentRewardData entry, in the dictionary's
        // enumeration order, whose score exceeds PVPPoint. For example, with PVPPoint 120 and
        // scores 100, 200, 300, it is 200.
        int next = DataManager.Instance.TournamentRewardData.Values.First(r => r.TournamentScore > PlayerInfomation.Instance.PVPPoint).TournamentScore;
        Assert.Equal(string.Format(StringLoc.Loc("UI_Arena_NextPoint"), next), GameHarness.Label(arena, "m_Require"));
    }

    [Fact]
    public void ACardInPvPCooldownAsksToSpeedItUpWhenChosen()
    {
        using var game = new GameHarness();
        var card = GameHarness.Item(104, 1);
        // The PvP-unavailable attribute holds an end time 600 seconds past the synced clock, so
        // the card is still cooling down when it is chosen.
        card.property.Add(new SItemAttributeInfo { attrID = (byte)E_Attribute_Type.E_ATT_PVP_UNAVAILABLE, attrVal = (uint)SyncTime.GetSystemTimeLong() + 600 });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(2); SItemInfo.Write(pk, card); });
        GameHarness.Click(GameHarness.Open<Panel_PVPPrepare>("PVPPrepare_Panel"), "m_ChooseBtn");
        EngineLoop.Run(0.5f);
        // CardItem000 is the first card in the select dialog. Choosing it opens the popup, and its
        // OK button sends the speed-up request.
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_CardSelect>("CardSelect_Dlg"), "CardItem000");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_SpeedUpCardPvPCooldown);
        Assert.Equal(new[] { 2, 1 }, new[] { pk.ReadByte(), (int)pk.ReadUint() });
    }

    [Fact]
    public void AShopItemOpensThePreviewOfItsSummon()
    {
        using var game = new GameHarness();
        var shop = GameHarness.Open<Panel_Shop>("Shop_Panel");
        game.Request(ProtocolGame_METHOD.uMethodID_RequestPlayerShopInfo);
        var items = new vectorShopItemInfos { new SShopItemInfo { ID = 1, moneyType = 4, price = 50, isVisible = true, shopType = 1, limitCardMap = new mapIntInt() } };
        // The track info is sent only after the shop's RequestPlayerShopInfo has been read, as a
        // reply would follow it. m_Items0 is the first slot it fills.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_SendShopRareitemTrackInfo, pk => { pk.WriteBool(false); vectorShopItemInfos.Write(pk, items); });
        GameHarness.Click(shop, "m_Items0");
        EngineLoop.Run(2f);
        Assert.IsType<Panel_SummonPreviews>(PanelManagerCtrl.CurrentPanel);
    }

    [Fact]
    public void TheChargePanelShowsTheMonthCardsDaysLeft()
    {
        using var game = new GameHarness();
        var charge = GameHarness.Open<Panel_Charge>("Charge_Panel");
        // The days left arrive as one int, and the label must be the tMonthCardLeftDay format
        // filled with it.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateMonthCardLeftDay, pk => pk.WriteInt(12));
        Assert.Equal(string.Format(StringLoc.Loc("tMonthCardLeftDay"), 12), GameHarness.Label(charge, "m_MonthDay"));
    }

    [Fact]
    public void ShareFromTheFriendsPanelOffersThePlatforms()
    {
        using var game = new GameHarness();
        GameHarness.Click(GameHarness.Open<Panel_FriendHome>("FriendHome_Panel"), "SocialShareButton");
        var share = PanelManagerCtrl.GetDialogComponent<Panel_ShareChoose>("ShareChoose_Dlg");
        GameHarness.Click(share, "m_PlatformBtns1"); // Twitter: the stand-in answers not signed in, so nothing is posted
        Assert.False(GameHarness.Find(share.transform, "m_PlatformBtns1").GetComponent<XUIButton>().isEnabled);
    }

    [Fact]
    public void ACompletedCardSetIsCountedOnTheMoreButtonAndTheCollectionButton()
    {
        using var game = new GameHarness();
        var cards = new CardCollectInfoMap();
        // Every card id of set 1 is sent as collected, so exactly one set is complete and both
        // badges read 1.
        foreach (int id in DataManager.Instance.CardSetData[1].CardID) cards[id] = new SCardCollectInfo { ID = id };
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_UpdateCardCollectInfoMap, pk => CardCollectInfoMap.Write(pk, cards));
        var more = GameHarness.Open<Panel_More>("More_Panel"); // opened after: its badge counts on start
        Assert.Equal("1", GameHarness.Label(GameHarness.Find(more.transform, "CollectionNumBtn"), "m_Num"));
        // The top bar's MoreNum badge counts the same completed set.
        Assert.Equal("1", GameHarness.Label(GameHarness.Find(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg").transform, "MoreNum"), "m_Num"));
    }

    [Fact]
    public void SupportsBrowserButtonOpensThePromoSite()
    {
        using var game = new GameHarness();
        GameHarness.Click(GameHarness.Open<NGUIPanel>("Support_Panel"), "BrowserButton");
        BrowserUI frame = Assert.Single(UnityEngine.Object.FindObjectsOfType<BrowserUI>());
        // backend is a private field, so reflection reads it to get the URL the frame loaded.
        var backend = (BrowserBackend)typeof(BrowserUI).GetField("backend", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frame);
        Assert.Equal(GameEnum.PROMO_URL + "index.html", backend.Url);
    }

    [Fact]
    public void TheHomesEquipmentButtonCountsTheEquipmentReadyToCompound()
    {
        using var game = new GameHarness();
        var shards = GameHarness.Item(50101, 6);
        shards.count = 10;
        // The ten shards arrive before the home panel opens, so its badge counts them on start and
        // shows one equipment ready.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(4); SItemInfo.Write(pk, shards); });
        var home = GameHarness.Open<Panel_Home>("CardHome_Panel");
        Assert.Equal("1", GameHarness.Label(GameHarness.Find(home.transform, "EquipmentCompoundNum"), "m_Num"));
    }

    [Fact]
    public void AnEquipmentClickedInTheCardsListIsPutOnTheCard()
    {
        using var game = new GameHarness();
        // Both items arrive before the panel opens, and the deck's list then holds exactly one
        // DeckEquip_EquipItem, which Single requires.
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(1); SItemInfo.Write(pk, GameHarness.Item(101, 0)); });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_NotifyItemUpdate, pk => { pk.WriteByte(4); SItemInfo.Write(pk, GameHarness.Item(500100, 3)); });
        var deck = GameHarness.Open<Panel_EquipDeck>("CardEquipDeck_Panel");
        deck.Set(PlayerInfomation.Instance.DeckData[0]); // as the card detail's equipment button does
        EngineLoop.Run(0.2f);
        var item = deck.GetComponentsInChildren<DeckEquip_EquipItem>().Single();
        GameHarness.Click(item.transform.parent, item.name);
        var detail = PanelManagerCtrl.GetDialogComponent<Panel_EquipDetailManage>("EquipDetial_Dlg");
        string fragmentsLeft = string.Format(StringLoc.Loc("UI_EquipDetial1Title"), item.Equip.Info.FragmentMax - item.Equip.Info.FragmentCount);
        Assert.DoesNotContain(fragmentsLeft, detail.GetComponentsInChildren<NGUILabel>().Select(l => l.text)); // a whole item's detail
        GameHarness.Click(detail, "m_EquipBtn");
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<GUI_PopUp>("Popup_Dlg"), "m_OkButton");
        var pk = game.Request(ProtocolGame_METHOD.uMethodID_PutOnEquip);
        // The PutOnEquip request is read as a byte, a uint and two ints, expected as 1, 0, 1, 3.
        // The result message repeats them after a leading int 0, and deck 0's Equipments[1] must
        // then hold item 500100.
        Assert.Equal(new[] { 1, 0, 1, 3 }, new[] { pk.ReadByte(), (int)pk.ReadUint(), pk.ReadInt(), pk.ReadInt() });
        GameHarness.Receive(ProtocolGame_METHOD.uMethodID_PutOnEquipResult, r => { r.WriteInt(0); r.WriteByte(1); r.WriteUint(0); r.WriteInt(1); r.WriteInt(3); });
        Assert.Equal(500100, PlayerInfomation.Instance.DeckData[0].Equipments[1].ID);
    }

    [Fact]
    public void TheMenuTutorialsFirstStepShowsItsTipAndTheQuestButtonEndsIt()
    {
        using var game = new GameHarness();
        TutorialManager.Instance.StartTutorial(1, 10); // as the tutorial battle's end does
        // StartTutorial(1, 10) reports state 101 to the server at once; the Quest button's click
        // ends the step by reporting 0.
        Assert.Equal(101, game.Request(ProtocolGame_METHOD.uMethodID_UpdateStatTutorial).ReadInt());
        EngineLoop.Run(1f);
        var plot = PanelManagerCtrl.GetDialogComponent<Panel_Plot>("Plot_Dlg");
        Assert.Contains(TutorialManager.GetContent(101)[0], plot.GetComponentsInChildren<NGUILabel>().Select(l => l.text));
        GameHarness.Click(PanelManagerCtrl.GetDialogComponent<Panel_TopUI>("TopUI_Dlg"), "m_QuestBtn");
        Assert.Equal(0, game.Request(ProtocolGame_METHOD.uMethodID_UpdateStatTutorial).ReadInt());
    }

    [Fact]
    public void ATutorialStepTurnedOffBeforeItsDelayStaysOff()
    {
        using var game = new GameHarness();
        // The step is delayed by 1 second, and it is turned off before that. After 2 seconds of
        // frames, StateFlag must still be 0 and the camera unlocked.
        TutorialManager.Instance.StartTutorial(1, 10, 1f); // as the tutorial battle's end does
        TutorialManager.Instance.DisableCurrentTutorial(); // as a lost connection does
        EngineLoop.Run(2f);
        Assert.Equal(0, TutorialManager.Instance.StateFlag);
        Assert.False(CameraTool.locked);
    }
}
