using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, as the player does, with empty device storage.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        UnityEngine.Random.InitState(7);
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

    public void Dispose() => Host.Reset();
}
