// Plain stand-in of the game's score server (not its code), written from the packets
// QuasaTo.ComLib sends and reads: UDP, little-endian, each request ending in 8 bytes of an MD5
// over the request and the auth key. Scores are kept in memory, the best one per user and stage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

public sealed class ScoreServer : IDisposable
{
    const int NameLength = 30;
    readonly UdpClient socket;
    readonly byte[] key;
    readonly Dictionary<(int stage, int user), (int score, string name)> scores = new Dictionary<(int, int), (int, string)>();
    readonly HashSet<int> users = new HashSet<int>();
    readonly Thread thread;
    int nextUserId = 1;

    public ScoreServer(int port = 8888, string authKey = "AUTH_KEY_PLACEHOLDER")
    {
        socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        key = Encoding.UTF8.GetBytes(authKey);
        thread = new Thread(Serve) { IsBackground = true };
        thread.Start();
    }

    public bool Stopped { get; private set; }

    static void Main(string[] args)
    {
        using var server = new ScoreServer(args.Length > 0 ? int.Parse(args[0]) : 8888);
        Console.WriteLine("score server on udp 127.0.0.1:" + (args.Length > 0 ? args[0] : "8888"));
        server.thread.Join();
    }

    void Serve()
    {
        while (!Stopped)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            byte[] p;
            try { p = socket.Receive(ref from); }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException) { return; }
            byte[] answer = Authentic(p) ? Answer(p) : null;
            if (answer != null) socket.Send(answer, answer.Length, from);
        }
    }

    bool Authentic(byte[] p)
    {
        if (p.Length < 3 + 8) return false;
        byte[] hash = MD5.HashData(p.Take(p.Length - 8).Concat(key).ToArray());
        return Enumerable.Range(0, 8).All(i => p[p.Length - 8 + i] == hash[i * 2]);
    }

    byte[] Answer(byte[] p)
    {
        var a = new List<byte> { p[1], p[2], 0 };
        lock (scores)
            switch (p[0])
            {
                case 0x01: Short(a, Short(p, 3)); Int(a, 1); break;
                case 0x02: SetScore(a, Short(p, 3), Int(p, 5), Encoding.UTF8.GetString(p, 9, NameLength).TrimEnd('\0'), Int(p, 39)); break;
                case 0x03: Ranking(a, Short(p, 3), Int(p, 5), Int(p, 9), Short(p, 13)); break;
                case 0x04:
                    int user = Int(p, 3);
                    users.Remove(user);
                    foreach (var k in scores.Keys.Where(k => k.user == user).ToList()) scores.Remove(k);
                    break;
                case 0xf1: Int(a, users.Count); Int(a, scores.Count); break;
                case 0xff: Stopped = true; break;
                default: a[2] = 1; break;
            }
        return a.ToArray();
    }

    List<(int user, int score, string name)> Board(int stage) =>
        scores.Where(s => s.Key.stage == stage).Select(s => (s.Key.user, s.Value.score, s.Value.name))
              .OrderByDescending(s => s.score).ThenBy(s => s.user).ToList();

    int RankOf(int stage, int user) => scores.TryGetValue((stage, user), out var s) ? 1 + Board(stage).Count(x => x.score > s.score) : 0;

    void SetScore(List<byte> a, int stage, int user, string name, int score)
    {
        if (user == 0 || !users.Contains(user)) { user = user == 0 ? nextUserId++ : user; users.Add(user); }
        if (!scores.TryGetValue((stage, user), out var best) || score > best.score) scores[(stage, user)] = (score, name);
        Short(a, stage); Int(a, user); Int(a, RankOf(stage, user)); Int(a, Board(stage).Count);
    }

    void Ranking(List<byte> a, int stage, int user, int start, int count)
    {
        var board = Board(stage);
        var page = board.Skip(Math.Max(start, 1) - 1).Take(Math.Min(count, 255)).ToList();
        Short(a, stage); Int(a, user); Int(a, RankOf(stage, user)); Int(a, board.Count); Int(a, Math.Max(start, 1));
        a.Add((byte)page.Count);
        foreach (var e in page)
        {
            byte[] name = Encoding.UTF8.GetBytes(e.name ?? "");
            for (int i = 0; i < NameLength; i++) a.Add(i < name.Length ? name[i] : (byte)0);
            Int(a, e.score);
        }
    }

    static int Short(byte[] p, int o) => p[o] | p[o + 1] << 8;
    static int Int(byte[] p, int o) => BitConverter.ToInt32(p, o);
    static void Short(List<byte> a, int v) { a.Add((byte)v); a.Add((byte)(v >> 8)); }
    static void Int(List<byte> a, int v) => a.AddRange(BitConverter.GetBytes(v));

    public void Dispose()
    {
        Stopped = true;
        socket.Close();
    }
}
