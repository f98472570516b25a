/*
 * Runs BrabevikInit's ad frames against a loopback HTTP server that serves a fixed frame
 * description and records every request path. Each test points Application.persistentDataPath at a
 * new temp folder, so prefs written by earlier runs cannot leak in, and restores it at the end. It
 * resets the engine loop, calls ShowFrame, then pumps frames with GameHarness.Until until the
 * expected request paths appear in the server's log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BrabevikTests
{
    /// <summary>
    /// The frame the server returns. Its impression address holds a {0} placeholder that each
    /// handler replaces with a running count, so the first fetched frame logs n=1, the second n=2,
    /// and impressions from different fetches can be told apart.
    /// </summary>
    const string Frame = "{\"Status\":\"Ok\",\"Expiration\":10,\"Background\":{\"ImageUrl\":\"https://ads.example/bg.png\",\"Width\":320,\"Height\":270,\"Orientation\":\"Detect\",\"Portrait\":{\"X\":50,\"Y\":50},\"Landscape\":{\"X\":10,\"Y\":10}},"
        + "\"AdLocation\":{\"X\":10,\"Y\":20,\"Width\":300,\"Height\":240},\"CloseButton\":{\"ImageUrl\":\"https://ads.example/close.png\",\"X\":290,\"Y\":5,\"Width\":20,\"Height\":20},"
        + "\"Ad\":{\"ImageUrl\":\"https://ads.example/ad.png\",\"ImpressionUrl\":\"https://ads.example/v1/impression?n={0}\",\"CloseUrl\":\"https://ads.example/v1/close\"}}";

    [Fact]
    public void ShowFrameFetchesTheFrameShowsItAndRetriesAFailedImpression()
    {
        string prefsPath = Application.persistentDataPath;
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BrabevikTests" + Guid.NewGuid().ToString("N"));
        bool impressionFails = true;
        int frames = 0;
        // Ad requests get 200 with a newly numbered frame. Impression requests get 500 while
        // impressionFails holds and 200 after it is cleared. Everything else, such as the images,
        // gets 200.
        using var server = new LoopbackServer(path =>
            path.StartsWith("/v1/ads") ? (200, Frame.Replace("{0}", (++frames).ToString()))
            : (path.StartsWith("/v1/impression") && impressionFails ? 500 : 200, "image"));
        EngineLoop.Reset();

        BrabevikInit.ShowFrame("GameLoad");
        // The impression is the last step of showing a frame, so waiting for it means the fetch
        // and the display have both run.
        Assert.True(GameHarness.Until(() => server.Requests.Contains("/v1/impression?n=1")));

        Assert.Contains(server.Requests, p => p.StartsWith("/v1/ads?") && p.Contains("f=GameLoad") && p.Contains("u="));
        Assert.True(GameObject.Find("Ad_GameLoad").GetComponent<MonoBehaviour>().enabled);
        // the app quit (the player's quit, Unity's OnApplicationQuit) keeps the failed impression for the next start
        Assert.True(GameHarness.Until(() =>
        {
            // The quit is repeated on every pumped frame until the unfinished-requests prefs entry
            // holds the failed impression.
            Player.Command("quit");
            return PlayerPrefs.GetString("_BrabevikUnfinishedRequests").Contains("impression?n=1");
        }));

        // Impressions now succeed. After a reset, a new ShowFrame should resend the kept n=1
        // impression, so that exact path is logged twice: once failed and once replayed.
        impressionFails = false;
        EngineLoop.Reset();
        BrabevikInit.ShowFrame("GameLoad");
        Assert.True(GameHarness.Until(() => server.Requests.Count(p => p == "/v1/impression?n=1") == 2));
        Application.persistentDataPath = prefsPath;
    }

    [Fact]
    public void AnExpiredFrameIsFetchedAgainAndItsShowingLogsOneImpression()
    {
        string prefsPath = Application.persistentDataPath;
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BrabevikTests" + Guid.NewGuid().ToString("N"));
        int frames = 0;
        // Expiration 0 makes each fetched frame stale at once, so the second ShowFrame must fetch
        // a new frame, numbered 2, rather than reuse the first.
        using var server = new LoopbackServer(path =>
            path.StartsWith("/v1/ads") ? (200, Frame.Replace("\"Expiration\":10", "\"Expiration\":0").Replace("{0}", (++frames).ToString())) : (200, "image"));
        EngineLoop.Reset();

        BrabevikInit.ShowFrame("HopeEmpty");
        Assert.True(GameHarness.Until(() => server.Requests.Contains("/v1/impression?n=1")));
        BrabevikInit.ShowFrame("HopeEmpty");
        Assert.True(GameHarness.Until(() => server.Requests.Contains("/v1/impression?n=2")));
        // Fifty extra frames with nothing to wait for, so that any surplus impression has time to
        // arrive before the count of exactly two is checked.
        GameHarness.Until(() => false, 50);
        Assert.Equal(2, server.Requests.Count(p => p.StartsWith("/v1/impression")));
        Application.persistentDataPath = prefsPath;
    }
}
