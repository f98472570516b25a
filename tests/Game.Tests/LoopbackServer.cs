/*
 * Serves fixed HTTP answers on a loopback port for the game's HTTP calls. The constructor picks a
 * free port and points GAME_HTTP_HOST at it. A background task answers each request through the
 * given function and first queues its path and query, so a test can check what was asked and in
 * what order. Dispose stops the listener and clears GAME_HTTP_HOST again.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

// A loopback HTTP server that the game's HTTP reaches through GAME_HTTP_HOST; it keeps each request's path and query.
sealed class LoopbackServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

    // answer: path and query -> status code and body
    public LoopbackServer(Func<string, (int, string)> answer)
    {
        // Port 0 lets the system pick a free port. The socket is stopped at once so that
        // HttpListener can take that port.
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        string host = "127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port;
        socket.Stop();
        listener.Prefixes.Add("http://" + host + "/");
        listener.Start();
        Environment.SetEnvironmentVariable("GAME_HTTP_HOST", host);
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext c = listener.GetContext();
                string path = c.Request.Url.PathAndQuery;
                Requests.Enqueue(path);
                (int status, string body) = answer(path);
                c.Response.StatusCode = status;
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                c.Response.Close();
            }
        });
    }

    public void Dispose()
    {
        listener.Stop();
        Environment.SetEnvironmentVariable("GAME_HTTP_HOST", null);
    }
}
