// Stand-in for the game's web server, plain: HTTP on 127.0.0.1 at a port picked when it starts. It
// answers the pages the scripts ask for with texts the host can set, keeps the leaderboard, and
// answers a proxied GET of http://google.com/ with a page, for the internet check.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class GameServer : IDisposable
{
    readonly TcpListener listener;
    /// <summary>The leaderboard: what was submitted, in order.</summary>
    public readonly List<(string Name, int Score)> scores = new List<(string, int)>();

    /// <summary>The answer of each page by its name; a page left out answers 404.</summary>
    public readonly ConcurrentDictionary<string, string> Answers = new ConcurrentDictionary<string, string>();

    public int Port { get; }

    public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

    /// <summary>Listens on 127.0.0.1 at the given port, or at a free one for 0.</summary>
    public GameServer(int port = 0)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Answers["db.php"] = Url + "leaderboard.php";
        Answers["duyuruacikmi.php"] = "aktif";
        Answers["duyuru.php"] = "Yeni bolumler geldi!";
        Answers["uyarilar.php"] = "aktif";
        Answers["seri.php"] = "aktif";
        Answers["serimodslot.php"] = "5";
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Handle(client));
        }
    }

    void Handle(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string target = request.Length > 1 ? request[1] : "/";
            (int status, string body) = Answer(target);
            byte[] content = Encoding.UTF8.GetBytes(body);
            string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(content, 0, content.Length);
        }
    }

    (int, string) Answer(string target)
    {
        if (target.StartsWith("http://google.com"))
            return (200, "<!doctype html><html itemscope=\"\" itemtype=\"http://schema.org/WebPage\" lang=\"en\"><head></head><body></body></html>");
        if (target.StartsWith("http://")) target = new Uri(target).PathAndQuery;
        string path = target.Split('?')[0].TrimStart('/');
        if (path == "leaderboard.php") return (200, Leaderboard(target));
        return Answers.TryGetValue(path, out string text) && text != null ? (200, text) : (404, "Not Found");
    }

    string Leaderboard(string target)
    {
        var query = target.Contains('?')
            ? target.Substring(target.IndexOf('?') + 1).Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]))
            : new Dictionary<string, string>();
        lock (scores)
        {
            if (query.TryGetValue("name", out string name) && query.TryGetValue("score", out string score) && int.TryParse(score, out int points))
            {
                scores.Add((name, points));
                return "ok";
            }
            return string.Concat(scores.Select(s => s.Name + "\t" + s.Score + "\n"));
        }
    }

    public void Dispose() { listener.Stop(); }
}
