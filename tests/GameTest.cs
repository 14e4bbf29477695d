using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the player does, with empty device storage.
public abstract class GameTest : IDisposable
{
    // The score server's stand-in, in-process, unless one already runs on its port.
    protected static ScoreServer Server = StartServer();

    // The news site's stand-in on port 80, unless one already runs there.
    protected static NewsSite News = StartNews();

    static GameTest() { }

    protected static NewsSite StartNews()
    {
        try { return new NewsSite(); }
        catch (System.Net.HttpListenerException) { return null; }
    }

    protected static ScoreServer StartServer()
    {
        try { return new ScoreServer(); }
        catch (System.Net.Sockets.SocketException) { return null; }
    }

    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        UnityEngine.Random.InitState(7);
        TalteniaNewsRSSLoder.isLoadRSS = false;
        TalteniaNewsRSSLoder.news = null;
    }

    protected static void StartGame(string lang = "en_US.UTF-8")
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        Host.Start("Main");
    }

    // The second start of the player on the same device.
    protected static void Restart()
    {
        Host.Reset();
        Host.Start("Main");
    }

    protected static string Screen => Host.Screen();

    // Clicks the first control on the screen that fits, e.g. a blank tap area by its width.
    protected static void ClickWhere(Func<GUIControl, bool> fits) => Host.Click("#" + Host.Controls.First(fits).number);
    protected static void ClickArea(float width) => ClickWhere(c => c.kind == "button" && c.text == "" && c.width == width);

    // From the start through title 1's door to title 2.
    protected static void OpenTitle2(string lang = "en_US.UTF-8")
    {
        StartGame(lang);
        ClickArea(400);
        Host.Wait(2.1f);
    }

    protected static void EnterStage(string stageTag)
    {
        OpenTitle2();
        Host.Click("menu" + stageTag);
        Host.Wait(0.2f);
    }

    // Back to title 2 and into another stage, as the program does it.
    protected static void SwitchStage(string stageTag)
    {
        Game.BackToTitle(tmode.Title2);
        Host.Frame(2);
        Host.Click("menu" + stageTag);
        Host.Wait(0.2f);
    }

    // Drops chicks until the named one is out.
    protected static Transform DropUntil(string chick)
    {
        for (int i = 0; i < 20; i++)
        {
            Host.Tap(320, 800);
            Transform t = Chicks.FindChild(chick);
            if (t != null) return t;
        }
        throw new InvalidOperationException(chick + " never came");
    }

    // Gives up and waits for the result screen.
    protected static void GiveUp()
    {
        Host.Click("buttonGiveUp");
        Host.Click("buttonYes");
        Host.Wait(3.1f);
    }

    protected static void PlayToGameOver(string stageTag, int score)
    {
        EnterStage(stageTag);
        Play();
        for (int i = 0; i < score; i++) Host.Tap(320, 800);
        GiveUp();
    }

    protected static void Play()
    {
        ClickArea(500);
        Host.Frame();
    }

    protected static GameManager Game => GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    protected static Transform InGame(string path) => Game.transform.FindChild(path);
    protected static Transform Chicks => InGame("TalteniaManager");

    public void Dispose() => Host.Reset();
}
