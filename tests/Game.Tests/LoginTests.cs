using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Logging in on the player's first screen, as a person types it, against the server stand-in and its login.json.
[Collection("Engine")]
public class LoginTests : IDisposable
{
    static readonly StringWriter s_Out = new StringWriter();
    // the console's writer: its writes lock on it, so the reads do too (the server writes on its own thread)
    static readonly TextWriter s_Console = TextWriter.Synchronized(s_Out);
    /// <summary>
    /// Static field initializers run before the static constructor, so both ports are already
    /// chosen when login.json is rewritten below.
    /// </summary>
    static readonly int s_HttpPort = FreePort(), s_TcpPort = FreePort();

    // the server stand-in with its login.json, on free ports
    static LoginTests()
    {
        Console.SetOut(s_Console);
        string replies = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // A temporary copy of login.json points the game's TCP address at this run's port, and the
        // shipped file is left as it is.
        File.WriteAllText(replies, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "login.json")).Replace("127.0.0.1:7001", "127.0.0.1:" + s_TcpPort));
        string[] args = { replies, s_HttpPort.ToString(), s_TcpPort.ToString() };
        // This is a background thread, so the server loop does not keep the test process alive
        // after the tests end.
        new Thread(() => Server.Main(args)) { IsBackground = true }.Start();
        Assert.True(GameHarness.Until(() => { try { new TcpClient("127.0.0.1", s_TcpPort).Dispose(); return true; } catch (SocketException) { return false; } }, 1000));
    }

    // a free port the game's short (ChargeManager.ServerPort) holds
    static int FreePort()
    {
        // The search starts at a random port from 20000 up to 29999 and counts up. Ports in this
        // range stay under 32767, the most a short holds.
        for (int port = new System.Random().Next(20000, 30000); ; port++)
        {
            try
            {
                var l = new TcpListener(System.Net.IPAddress.Loopback, port);
                // Start throws SocketException when the port is taken, and the loop moves on to
                // the next one.
                l.Start();
                l.Stop();
                return port;
            }
            catch (SocketException) { }
        }
    }

    // the game quits: its connection closes
    public void Dispose()
    {
        CS_Main.Instance.g_commModule.Shutdown();
    }

    static void StartGame(Action device = null)
    {
        EngineLoop.Reset();
        Environment.SetEnvironmentVariable("GAME_HTTP_HOST", "127.0.0.1:" + s_HttpPort);
        // Each start gets its own empty data folder, so files an earlier test wrote are not read.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // The device setup runs after the reset and before the scene is built, so the scene's
        // start-up reads what it stored.
        device?.Invoke();
        Player.BuildMainScene();
        // The condition never holds, so this just runs 100 frames to let the scene start.
        GameHarness.Until(() => false, 100);
    }

    // the start button: the patch, then the login choice the device's last login leads to
    static void StartUp(string button)
    {
        Player.Command("click m_StartUpBtn");
        Assert.True(GameHarness.Until(() => Screen().Contains("[" + button + "]"), 500));
        EngineLoop.Frame(); // its panel's buttons start listening
    }

    static string Output()
    {
        // Reading without the writer's lock would race the server thread's writes.
        lock (s_Console) return s_Out.ToString();
    }

    static string Screen()
    {
        // Keep only what the "screen" command prints after the current end of the output.
        int from = Output().Length;
        Player.Command("screen");
        return Output().Substring(from);
    }

    [Fact]
    public void GuestLogsInAndTheFirstScreenShowsWhatTheServerGave()
    {
        StartGame();
        Player.Command("click m_StartUpBtn");
        // As in StartGame, this is a fixed wait for the start-up to show its choices.
        GameHarness.Until(() => false, 100);
        Player.Command("click m_GuestLoginBtn");
        string screen = "";
        // the first screen, and the requests that follow the login as the server stand-in printed them (on its own thread)
        GameHarness.Until(() => (screen = Screen()).Contains("Quest_Panel") && screen.Contains("m_CoinText: 12500") && Output().Contains("GetPlayerMail"), 2000);
        Assert.Contains("Quest_Panel", screen);
        Assert.Contains("m_NameText: Ryu", screen);
        Assert.Contains("m_LevelText: Lv. 12", screen);
        Assert.Contains("m_CoinText: 12500", screen);
        Assert.True(Assert.Single(UnityEngine.Object.FindObjectsOfType<BrowserUI>()).visible); // the promo page, in the game's browser frame
        string server = Output();
        Assert.Contains("RequestToken \"guest", server);
        Assert.Contains("UserLogin \"guest", server);
        Assert.Contains("GetPlayerMail", server);
    }

    [Fact]
    public void AccountLoginWithARefusedPasswordEndsInTheGamesPopup()
    {
        StartGame(() => PlayerPrefs.SetString(ChargeSpicy.KEY_GuestAccount, "guest-7")); // this device's guest
        StartUp("m_ExistingUserBtn");
        Player.Command("click m_ExistingUserBtn");
        Player.Command("type m_UserNameInput alice");
        Player.Command("type m_PasswordInput wrong");
        Player.Command("click m_StartBtn");
        Assert.True(GameHarness.Until(() => Screen().Contains("PopupS_Dlg"), 2000));
        // The popup text is compared with the localized string, so the test holds in any language.
        Assert.Contains("m_ContentText: " + StringLoc.Loc("tLoginFailPwd"), Screen());
        Assert.Contains("game_login.php plat=lornerio account=alice password=", Output());
        Assert.DoesNotContain("Quest_Panel", Screen());
        Assert.Equal("guest-7", PlayerPrefs.GetString(ChargeSpicy.KEY_GuestAccount)); // the refused login keeps it
    }

    [Fact]
    public void ContinueLogsTheSelfRegisteredAccountInAgain()
    {
        StartGame(() =>
        {
            // what this device kept of its last login
            PlayerPrefs.SetString("KNickName", "Carol");
            PlayerPrefs.SetInt(PlayerInfomation.Instance.KEY_LoginType, (int)LoginType.SELFREGISTER);
            PlayerPrefs.SetString("m_UserNameInput", "carol");
        });
        StartUp("m_ContinueBtn");
        Player.Command("click m_ContinueBtn");
        Assert.True(GameHarness.Until(() => Output().Contains("game_login.php plat=lornerio account=carol"), 2000));
    }
}
