/*
 * Checks the news board on the start screen against the news site that GameTest starts. In
 * Japanese, the feed is fetched and its newest item is compared with the saved
 * LatestNewsRSSDateTime to decide whether the info button blinks a new mark. Opening the board
 * saves the newest item's time. In English, no feed is fetched and the board shows two fixed
 * links.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NewsTests : GameTest
{
    const string Japanese = "ja_JP.UTF-8";

    /// <summary>
    /// Samples the controls over 24 frames so a blink can show both button states, and returns each
    /// info button's distinct text, sorted.
    /// </summary>
    static string[] InfoButtonsOverABlink() =>
        Enumerable.Range(0, 24).SelectMany(i => { Host.Frame(); return Host.Controls.Where(c => c.text.StartsWith("buttonInfo")).Select(c => c.text); })
            .Distinct().OrderBy(t => t).ToArray();

    [Fact]
    public void InJapaneseNewerNewsBlinksTheInfoButtonsNewMark()
    {
        StartGame(Japanese);
        Assert.True(Manager.isvInfoButtonNew);
        Assert.Equal(new[] { "buttonInfo", "buttonInfoNew" }, InfoButtonsOverABlink());

        // Saving the newest item's time marks the feed as read, so the next start shows no new
        // mark.
        PlayerPrefs.SetString("LatestNewsRSSDateTime", "2026/12/12 10:00:00");
        Restart();
        Assert.False(Manager.isvInfoButtonNew);
        Assert.Equal(new[] { "buttonInfo" }, InfoButtonsOverABlink());
    }

    [Fact]
    public void TheBoardListsSixItemsOpensTheirLinksAndClearsTheMark()
    {
        StartGame(Japanese);
        ClickWhere(c => c.text.StartsWith("buttonInfo"));
        var items = Host.Controls.Where(c => c.style == "GUIInfoLabelNews").Select(c => c.text).ToArray();
        Assert.Equal(6, items.Length);
        // Items are listed newest first, each with its date between stars above the headline.
        Assert.Equal("★2026/12/12★\n新しいステージ「ピザ」が登場！", items[0]);
        Assert.Equal("★2026/7/1★\nお弁当ステージ公開", items[5]);
        // Clicking an item by its text opens that item's link.
        Host.Click(items[1]);
        Assert.Contains("OpenURL http://www.news-feed.example/news/6", Host.Output);
        // The time is saved again in the game's own format, with minutes and seconds not
        // zero-padded.
        Assert.Equal("2026/12/12 10:0:0", PlayerPrefs.GetString("LatestNewsRSSDateTime"));

        Host.Click("buttonBack");
        Assert.False(Manager.isvInfoButtonNew);
        Restart();
        Assert.False(Manager.isvInfoButtonNew);
    }

    [Fact]
    public void WithNoSiteTheBoardShowsTheError()
    {
        // The news site is stopped for this test and restarted in finally so later tests still
        // find it.
        News?.Dispose();
        try
        {
            StartGame(Japanese);
            // With no feed there is no new mark, and the board shows the fetch error instead of
            // any items.
            Assert.False(Manager.isvInfoButtonNew);
            Host.Click("buttonInfo");
            Assert.Contains("label \"ニュースを取得できませんでした。\" (BoardLabel)", Screen);
            Assert.DoesNotContain("GUIInfoLabelNews", Screen);
        }
        finally { News = StartNews(); }
    }

    [Fact]
    public void InEnglishTheBoardOffersTwoFixedLinksAndNoFeedIsFetched()
    {
        // The site's request count before the start. It is compared at the end to show that
        // English makes no request.
        int requests = News?.Requests ?? 0;
        StartGame();
        Host.Click("buttonInfo");
        int[] links = Host.Controls.Where(c => c.style == "GUIInfoLabelNews").Select(c => c.number).ToArray();
        Assert.Equal(2, links.Length);
        foreach (int n in links) Host.Click("#" + n);
        Assert.Equal(new[] { "OpenURL http://www.game-site.example/", "OpenURL http://www.facebook.com/gamepage.example" },
            Host.Output.Where(l => l.StartsWith("OpenURL")));
        Assert.Equal(requests, News?.Requests ?? 0);
        // The saved time stays at the default that Settings reads.
        Assert.Equal("2000/01/01 00:00:00", Settings.LoadLatestNewsRSSDateTime());
    }
}
