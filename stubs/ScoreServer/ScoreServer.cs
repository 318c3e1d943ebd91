// Stand-in for the game's score server and its cross-promotion feed: a small HTTP server on
// 127.0.0.1. The game's addresses reach it through http_proxy, so only the path of a request counts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ScoreServer
{
    // A blank 1x1 PNG: the promotion's banner image.
    static readonly byte[] Banner = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

    readonly TcpListener listener;
    readonly Dictionary<string, (string name, int score, int civ)> best = new Dictionary<string, (string, int, int)>();

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    /// <summary>
    /// Listens on the port (0 for any free one) and answers on a background thread.
    /// </summary>
    public ScoreServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop() => listener.Stop();

    static void Main(string[] args)
    {
        ScoreServer server = new ScoreServer(int.Parse(args[0]));
        Console.WriteLine("score server on 127.0.0.1:" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; } // stopped
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                if (request.Length < 2)
                    continue;
                Uri url = new Uri(new Uri("http://localhost"), request[1]);
                lock (best)
                    Answer(stream, url.AbsolutePath, System.Web.HttpUtility.ParseQueryString(url.Query));
            }
        }
    }

    void Answer(Stream stream, string path, System.Collections.Specialized.NameValueCollection query)
    {
        switch (path)
        {
            case "/addscore.php":
                // The best score per device; a later send renames it, as a saved nickname does.
                string id = query["id"];
                int score = int.Parse(query["score"]);
                if (best.TryGetValue(id, out var old) && old.score > score)
                    score = old.score;
                best[id] = (query["name"], score, int.Parse(query["civ"]));
                Reply(stream, "200 OK", "text/plain", Encoding.UTF8.GetBytes("ok"));
                break;
            case "/getscore.php":
                // One line a score, best first: the text to show, '\r', the device id.
                var rows = best.OrderByDescending(p => p.Value.score)
                    .Select((p, i) => (i + 1) + ". " + p.Value.name + " " + p.Value.score + "\r" + p.Key);
                Reply(stream, "200 OK", "text/plain", Encoding.UTF8.GetBytes(string.Join("\n", rows)));
                break;
            case "/promo.txt":
                Reply(stream, "200 OK", "text/plain", Encoding.UTF8.GetBytes("promo1,market://details?id=com.example.promo,http://www.promo.example/banner.png"));
                break;
            case "/banner.png":
                Reply(stream, "200 OK", "image/png", Banner);
                break;
            default:
                Reply(stream, "404 Not Found", "text/plain", Encoding.UTF8.GetBytes("not found"));
                break;
        }
    }

    static void Reply(Stream stream, string status, string type, byte[] body)
    {
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(body, 0, body.Length);
    }
}
