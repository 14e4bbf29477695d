/*
 * Tests the online ranking through ComLib, a UDP client, against the score server that GameTest
 * starts on port 8888. It covers scores sent from the result screen, the world-ranking screen, and
 * ComLib's own requests and answers. Board reads a stage's board directly from the server so a
 * test can check what the game sent. The last two tests run their own servers on other ports, so
 * they do not depend on the shared one.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using QuasaTo;
using UnityEngine;
using Xunit;

public class RankingTests : GameTest
{
    const string Key = "AUTH_KEY_PLACEHOLDER";

    /// <summary>
    /// Requests entries from rank 1, up to 30, for the given user. The client is closed even when
    /// the request throws.
    /// </summary>
    static ComLib.AnswerRanking Board(int stageId, int userId)
    {
        var c = new ComLib("score.example", 8888, Key);
        try { return c.GetRanking(stageId, userId, 1, 30); } finally { c.Close(); }
    }

    [Fact]
    public void AFirstPlaceReachesTheServerUnderTheStageIdAndKeepsTheUserId()
    {
        PlayToGameOver("Morisoba", 4);
        // The first score sent gives the player a user id, which is saved in PlayerPrefs.
        int user = PlayerPrefs.GetInt("UserId");
        Assert.NotEqual(0, user);
        ComLib.AnswerRanking board = Board(1, user);
        // Rank is one-based, so Scores[Rank - 1] is this player's own entry when the list starts
        // at rank 1.
        Assert.Equal(4, board.Scores[board.Rank - 1]);

        // In classic mode, the same stage's score is sent under stage id 101 instead of 1, and the
        // saved user id is reused.
        Manager.gameMode = 0;
        SwitchStage("Morisoba");
        Play();
        for (int i = 0; i < 2; i++) Host.Tap(320, 800);
        GiveUp();
        Assert.Equal(user, PlayerPrefs.GetInt("UserId"));
        board = Board(101, user);
        Assert.Equal(2, board.Scores[board.Rank - 1]);
    }

    [Fact]
    public void WorldRankingShowsTwentyInTwoColumnsWhenThereAreTwentyPlayers()
    {
        var c = new ComLib("score.example", 8888, Key);
        // Twenty players with scores from 100 down to 81 are sent first, so the player's 2 becomes
        // the 21st entry.
        for (int i = 0; i < 20; i++) c.SendScore(10, 0, "p" + i, 100 - i);
        c.Close();
        PlayToGameOver("Pizza", 2);
        Host.Click("buttonRankingw");
        Host.Wait(0.2f);
        Assert.Equal(gmode.RankingW, GameManager.cmode);
        string[] labels = Host.Controls.Where(l => l.kind == "label").Select(l => l.text).ToArray();
        // The label after No. gives the player's rank of 21, and the score 2 is shown as well.
        Assert.Equal("21", labels[labels.ToList().IndexOf("No.") + 1]);
        Assert.Contains("2", labels);
        // The twenty entries sit in two columns, read row by row: No.1 beside No.11, and No.10
        // beside No.20.
        Assert.Equal(new[] { "No.1", "100", "No.11", "90" }, labels.SkipWhile(l => l != "No.1").Take(4));
        Assert.Equal(new[] { "No.10", "91", "No.20", "81" }, labels.SkipWhile(l => l != "No.10").Take(4));
        Host.Click("buttonBack");
        Assert.Equal(gmode.GameOver, GameManager.cmode);
    }

    [Fact]
    public void WorldRankingSaysPreparingWithFewPlayersAndCantGetWithNoServer()
    {
        PlayToGameOver("Yamucha", 1);
        Host.Click("buttonRankingw");
        Host.Wait(0.2f);
        // With too few players on the board, the screen says the ranking is being prepared.
        Assert.Contains("label \"Sorry, Prepareing for ranking...\" (RankNo)", Screen);
        Host.Click("buttonBack");

        // Stopping the shared server makes the next request fail. finally restarts it for later
        // tests.
        Server?.Dispose();
        try
        {
            Host.Click("buttonRankingw");
            Host.Wait(0.2f);
            Assert.Contains("label \"Sorry, Can't get ranking...\" (RankNo)", Screen);
        }
        finally { Server = StartServer(); }
    }

    [Fact]
    public void ComLibTalksToTheServerStandIn()
    {
        // A separate server on port 8899, so the counts below start from an empty board.
        using var server = new ScoreServer(8899, Key);
        var c = new ComLib("score.example", 8899, Key);
        ComLib.AnswerVersion version = c.GetVersion(5);
        Assert.Equal((0, 5), (version.Status, version.StageId));
        ComLib.AnswerScore alice = c.SendScore(50, 0, "alice", 120);
        ComLib.AnswerScore bob = c.SendScore(50, 0, "bob", 80);
        // Sending with user id 0 registers a new user: alice ranks 1 of 1, then bob ranks 2 of 2
        // with a different id.
        Assert.Equal((1, 1, 2, 2), (alice.Rank, alice.AllUsers, bob.Rank, bob.AllUsers));
        Assert.NotEqual(alice.UserId, bob.UserId);
        // Resending alice's lower 100 under her own id still leaves her at rank 1.
        Assert.Equal(1, c.SendScore(50, alice.UserId, "alice", 100).Rank);

        // Asking from base rank 2 for up to 10 entries returns only bob's row. Rank is the asking
        // user's own place.
        ComLib.AnswerRanking board = c.GetRanking(50, bob.UserId, 2, 10);
        Assert.Equal((2, 2, 2), (board.Rank, board.AllUsers, board.BaseRank));
        Assert.Equal(new[] { 80 }, board.Scores);
        Assert.Equal(new[] { "bob" }, board.Names);
        // User id 0 reads the board from the top.
        Assert.Equal(new[] { 120, 80 }, c.GetRanking(50, 0, 1, 10).Scores);

        Assert.Equal(0, c.DeleteUser(bob.UserId).Status);
        Assert.Equal(new[] { 120 }, c.GetRanking(50, 0, 1, 10).Scores);
        ComLib.AnswerStatus status = c.GetStatus();
        // After bob is deleted, the server holds one user and one score.
        Assert.Equal((1, 1), (status.UserCacheCount, status.ScoreCacheCount));
        // StopServer is a request sent to the server, and Stopped confirms it took effect before
        // the client closes.
        c.StopServer();
        Assert.True(server.Stopped);
        c.Close();
    }

    [Fact]
    public async Task ComLibReachesAnIPv6ServerAndTakesNoAnswerMeantForAnotherRequest()
    {
        // A plain UDP socket on the IPv6 loopback plays the server so the test controls every
        // byte. The 5 s receive timeout keeps a missing request from hanging the test.
        using var server = new UdpClient(new IPEndPoint(IPAddress.IPv6Loopback, 0));
        server.Client.ReceiveTimeout = 5000;
        var c = new ComLib("::1", ((IPEndPoint)server.Client.LocalEndPoint).Port, Key);
        IPEndPoint from = null;
        Task<ComLib.AnswerVersion> ask = Task.Run(() => c.GetVersion(5));
        byte[] request = server.Receive(ref from);
        // request id, status 0, stage 5, version 1
        byte[] answer = { request[1], request[2], 0, 5, 0, 1, 0, 0, 0 };
        server.Send(answer, answer.Length, from);
        Assert.Equal(5, (await ask).StageId);

        // The next request gets only that answer again, late, and then nothing.
        ask = Task.Run(() => c.GetVersion(5));
        // The second request gets only the earlier answer, which carries the previous request's
        // id. It must be dropped, so this GetVersion returns null.
        server.Receive(ref from);
        server.Send(answer, answer.Length, from);
        Assert.Null(await ask);
        c.Close();
    }
}
