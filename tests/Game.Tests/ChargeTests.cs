/*
 * Builds the smallest scene ChargeManager needs: input, the menu, and a PanelManagerCtrl holding a
 * Wait_Dlg prefab. It waits for the public key to be fetched from a loopback HTTP server, then
 * charges 100. The purchase should go only to the Google Play request list, with no charge call to
 * the server and the gold unchanged.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ChargeTests
{
    [Fact]
    public void AGooglePlayChargeEndsUnpaidWithoutAskingTheServerForGold()
    {
        // The address lookup gets an API base, and every other path, including the public key,
        // gets a plain text body.
        using var server = new LoopbackServer(path => (200, path == "/get_api_address.php" ? "http://api.example" : "KEY"));
        EngineLoop.Reset();
        RSATool.publicKey = null; // as a fresh start has it
        new GameObject("InputManager").AddComponent<InputManager>();
        new GameObject("MenuObject").AddComponent<MenuObject>();
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var wait = new GameObject("Wait_Dlg");
        wait.transform.parent = prefabs.transform;
        wait.AddComponent<GUI_Wait>();
        var ui = new GameObject("PanelManagerCtrl");
        // The object is inactive while PanelManagerCtrl is added, so Unity holds back its Awake
        // until SetActive(true). By then the dialog list holds Wait_Dlg.
        ui.SetActive(false);
        ui.AddComponent<PanelManagerCtrl>().m_MenuDialogs = new[] { wait };
        ui.SetActive(true);
        var charge = new GameObject("ChargeManager").AddComponent<ChargeManager>();
        Assert.True(GameHarness.Until(() => server.Requests.Contains("/game_pub_key.php")));
        int gold = PlayerInfomation.Instance.Gold;

        charge.Charge(100);
        // A second of frames lets any purchase callback or server call happen before the checks.
        EngineLoop.Run(1f);

        Assert.Equal("com.jalvavio.tg1.gold100", GoogleIAB.PurchaseRequests.Last());
        Assert.DoesNotContain("/charge_googleplay.php", server.Requests);
        Assert.Equal(gold, PlayerInfomation.Instance.Gold);
    }
}
