/*
 * Checks that a money update arriving from the server as a packet ends up both on the player
 * singleton and in the top bar's coin and gold labels. The test builds the scene objects, runs one
 * engine frame, then feeds a hand-built packet through the comm module before reading the results.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PlayerInfomationTests
{
    [Fact]
    public void MoneyFromTheServerLandsInThePlayerAndOnTheTopBar()
    {
        // Reset clears engine state left by other tests in the shared "Engine" collection, so the
        // scene starts empty.
        EngineLoop.Reset();
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("MenuObject").AddComponent<MenuObject>();
        var topUI = new GameObject("TopUI_Dlg").AddComponent<Panel_TopUI>();
        topUI.transform.Find("m_QuestBtn").gameObject.AddComponent<NGUICheckbox>(); // the prefab's tab
        // One frame runs after every object exists and before any packet is sent.
        EngineLoop.Frame();
        var pk = new Packet();
        pk.WriteInt(ProtocolGame_METHOD.uMethodID_UpdateMoneyInfo);
        SMoneyInfo.Write(pk, new SMoneyInfo { coin = 1500, gold = 42 });
        var comm = new CommModule();
        // The sender argument is null because only the payload bytes are used here.
        comm.OnReceive(null, pk.ToArray());
        // Update runs after OnReceive and before the assertions.
        comm.Update();
        Assert.Equal(1500, PlayerInfomation.Instance.Money);
        Assert.Equal(42, PlayerInfomation.Instance.Gold);
        Assert.Equal("1500", topUI.transform.Find("m_CoinText").GetComponent<NGUILabel>().text);
        Assert.Equal("42", topUI.transform.Find("m_GoldText").GetComponent<NGUILabel>().text);
    }
}
