using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BrabevikTests
{
    [Fact]
    public void ShowFrameFetchesTheFrameShowsItAndRetriesAFailedImpression()
    {
        string prefsPath = Application.persistentDataPath;
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "BrabevikTests" + Guid.NewGuid().ToString("N"));
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        string host = "127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://" + host + "/");
        listener.Start();
        Environment.SetEnvironmentVariable("GAME_HTTP_HOST", host);
        var requests = new ConcurrentQueue<string>();
        bool impressionFails = true;
        int frames = 0;
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext c = listener.GetContext();
                string path = c.Request.Url.PathAndQuery;
                requests.Enqueue(path);
                string body = "image";
                if (path.StartsWith("/v1/ads"))
                    body = "{\"Status\":\"Ok\",\"Expiration\":10,\"Background\":{\"ImageUrl\":\"https://ads.example/bg.png\",\"Width\":320,\"Height\":270,\"Orientation\":\"Detect\",\"Portrait\":{\"X\":50,\"Y\":50},\"Landscape\":{\"X\":10,\"Y\":10}},"
                        + "\"AdLocation\":{\"X\":10,\"Y\":20,\"Width\":300,\"Height\":240},\"CloseButton\":{\"ImageUrl\":\"https://ads.example/close.png\",\"X\":290,\"Y\":5,\"Width\":20,\"Height\":20},"
                        + "\"Ad\":{\"ImageUrl\":\"https://ads.example/ad.png\",\"ImpressionUrl\":\"https://ads.example/v1/impression?n=" + ++frames + "\",\"CloseUrl\":\"https://ads.example/v1/close\"}}";
                else if (path.StartsWith("/v1/impression") && impressionFails)
                    c.Response.StatusCode = 500;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
        });
        EngineLoop.Reset();

        BrabevikInit.ShowFrame("GameLoad");
        RunUntil(() => requests.Contains("/v1/impression?n=1"));

        Assert.Contains(requests, p => p.StartsWith("/v1/ads?") && p.Contains("f=GameLoad"));
        Assert.True(GameObject.Find("Ad_GameLoad").GetComponent<MonoBehaviour>().enabled);
        GameObject brabevik = GameObject.Find("Brabevik");
        RunUntil(() =>
        {
            brabevik.SendMessage("OnApplicationExit", SendMessageOptions.RequireReceiver);
            return PlayerPrefs.GetString("_BrabevikUnfinishedRequests").Contains("impression?n=1");
        });

        impressionFails = false;
        EngineLoop.Reset();
        BrabevikInit.ShowFrame("GameLoad");
        RunUntil(() => requests.Count(p => p == "/v1/impression?n=1") == 2);
        listener.Stop();
        Environment.SetEnvironmentVariable("GAME_HTTP_HOST", null);
        Application.persistentDataPath = prefsPath;
    }

    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            EngineLoop.Frame();
            System.Threading.Thread.Sleep(10);
        }
        Assert.True(done());
    }
}
