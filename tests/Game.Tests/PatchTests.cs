/*
 * Runs the start button's data patch against a LoopbackServer. Gateway answers the API address
 * lookup, the patch list (patch.php with the stored code) and each listed file. StartUp builds the
 * main scene, clicks start and waits until PatchManager reports the patch finished. The tests then
 * check which requests came, whether a patched table replaced the shipped one, and which patch
 * code PlayerPrefs keeps.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The data patch on the start screen (m_StartUpBtn), the login's HTTP gateway a loopback stand-in.
[Collection("Engine")]
public class PatchTests
{
    static Panel_StartNew StartUp()
    {
        EngineLoop.Reset();
        // Each run gets a fresh persistentDataPath, so patched files and saved state from earlier
        // runs are not read.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Player.BuildMainScene();
        GameHarness.Until(() => false, 25);
        Player.Command("click m_StartUpBtn");
        Assert.True(GameHarness.Until(() => PatchManager.Instance.patchFinished));
        return PanelManagerCtrl.GetPanelComponent<Panel_StartNew>("StartNew_Panel");
    }

    const string mailTypes = "Id\tTitle\tContent\nint\tstring\tstring\nId\tTitle\tContent\n34\tWelcome back\tThe gate is open again.\n";

    static (int, string) Gateway(string path, string patch)
    {
        // Paths that match nothing get 200 and "KEY". A null patch makes every /patch path answer
        // 404, which is how the failed-answer test breaks the patch list itself.
        return path == "/get_api_address.php" ? (200, "http://api.example") : path.StartsWith("/patch") ? (patch != null ? 200 : 404, patch ?? "") : (200, "KEY");
    }

    [Fact]
    public void StartingUpDownloadsTheNewerPatchAndTheTablesAreReadAgain()
    {
        // patch.php?code=1 answers with the new code 2 and one file, MailType.txt. Every other
        // /patch path returns mailTypes, whose row 34 carries a new title.
        using var server = new LoopbackServer(path => Gateway(path, path == "/patch.php?code=1" ? "2\nMailType.txt" : mailTypes));
        Assert.Equal("Welcome", DataManager.Instance.MailTypeData[34].Title);
        try
        {
            Panel_StartNew panel = StartUp();

            Assert.False(PatchManager.Instance.patchError);
            Assert.Equal(new[] { "/patch.php?code=1", "/patch/MailType.txt" }, server.Requests.Where(p => p.StartsWith("/patch")));
            Assert.Equal("Welcome back", DataManager.Instance.MailTypeData[34].Title);
            Assert.Equal("2", PlayerPrefs.GetString(PatchManager.patchCodeKey));
            Assert.True(GameHarness.Until(() => panel.mUIState == (int)StartUPStates.SELECTLOGIN));
        }
        finally
        {
            // the other tests read the shipped tables
            File.Delete(Path.Combine(Application.persistentDataPath, "MailType.txt"));
            // Init is non-public, so reflection calls it to reload the tables from the shipped
            // files once the patched copy is deleted.
            typeof(DataManager).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(DataManager.Instance, null);
        }
    }

    [Fact]
    public void APatchWhoseLaterFileFailsLeavesTheShippedTables()
    {
        // News.txt is listed after MailType.txt and is the file that fails. So the file that
        // downloaded fine must not be kept, and the stored code stays 1.
        using var server = new LoopbackServer(path => path == "/patch/News.txt" ? (404, "") : Gateway(path, path == "/patch.php?code=1" ? "2\nMailType.txt\nNews.txt" : mailTypes));
        StartUp();

        Assert.True(PatchManager.Instance.patchError);
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "MailType.txt"))); // the next start reads the shipped one
        Assert.Equal("1", PlayerPrefs.GetString(PatchManager.patchCodeKey));
    }

    [Fact]
    public void AFailedPatchAnswerShowsThePatchErrorAndRetryAsksAgain()
    {
        using var server = new LoopbackServer(path => Gateway(path, null));
        Panel_StartNew panel = StartUp();

        Assert.True(PatchManager.Instance.patchError);
        Assert.True(GameHarness.Until(() => GameHarness.Label(panel, "m_StatusText") == StringLoc.Loc("tLoginPatchError")));
        Player.Command("click m_RetryButton");
        Assert.True(GameHarness.Until(() => server.Requests.Count(p => p == "/patch.php?code=1") == 2));
    }
}
