/*
 * Plays a stage to the result screen with PlayToGameOver, tapping once per point, then checks how
 * the score is settled. It checks the score's place in the per-stage tables (held in memory and in
 * PlayerPrefs keys named highScore + mode + stage + "No" + rank), the mark and big-chick indices,
 * the gacha count, and the result screen's buttons. Tables are seeded through PlayerPrefs before
 * the stage is entered.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameOverTests : GameTest
{
    [Fact]
    public void GameOverSettlesTheScoreIntoTheTableAndShowsTheMarkThenRetries()
    {
        // A prior best of 4 is seeded, so the new 6 must push it down to second place.
        PlayerPrefs.SetInt("highScoreAdvanceDonNo0", 4);
        PlayToGameOver("Don", 6);
        Assert.Equal(gmode.GameOver, GameManager.cmode);
        Assert.Equal(6, Game.GetSettledScore());
        // Rank is zero-based, so 0 means first place.
        Assert.Equal(0, Game.GetPersonalRank());
        // Inserting shifts the table down: 6 goes in at the top, 4 moves to slot 1, and unused
        // slots stay 0.
        Assert.Equal(new[] { 6, 4, 0 }, Comm.GetManager().stgs[0].arrHighScoreAdvance.Take(3));
        Assert.Equal(6, PlayerPrefs.GetInt("highScoreAdvanceDonNo0"));
        Assert.Equal(1, Game.GetMarkIdx());
        // The starting count of 5 rises by one after this game, and the saved value matches.
        Assert.Equal(5 + 1, Manager.gachaTotalCount);
        Assert.Equal(6, PlayerPrefs.GetInt("gachaTotalCount"));
        Assert.Contains("label \"6\" (Score) 100x0", Screen);
        Assert.Contains("label \"6\" (ScoreBig) 135x0", Screen);
        Assert.Contains("label \"1 Times\" (GachaLabel)", Screen);
        // The mark box is not drawn at once. After 1.2 s it appears at 150x60.
        Assert.DoesNotContain("box \"txMark1\"", Screen);
        Host.Wait(1.2f);
        Assert.Contains("box \"txMark1\" 150x60", Screen);

        // Retry goes back to prepare on the same stage and clears every dropped chick.
        Host.Click("buttonRetry");
        Assert.Equal(gmode.Prepare, GameManager.cmode);
        Assert.Equal(0, Chicks.childCount);
    }

    [Fact]
    public void ClassicModeKeepsItsOwnTable()
    {
        // gameMode 0 selects the classic table, as the asserts below show.
        PlayerPrefs.SetInt("gameMode", 0);
        PlayerPrefs.SetInt("highScoreClassicTakoNo0", 9);
        PlayToGameOver("Tako", 3);
        // 3 is below the seeded 9, so it takes rank 1, the second place.
        Assert.Equal(1, Game.GetPersonalRank());
        Assert.Equal(new[] { 9, 3 }, Comm.GetManager().stgs[2].arrHighScoreClassic.Take(2));
        // The advance table for the same stage stays empty.
        Assert.Equal(0, Comm.GetManager().stgs[2].arrHighScoreAdvance[0]);
        Assert.Equal(0, Game.GetMarkIdx());
    }

    [Fact]
    public void BombDropsACrownHideSwitchesLayoutAndHomeReturnsToTitle()
    {
        PlayToGameOver("Don", 2);
        Rigidbody chick = Chicks.GetChild(0).GetComponent<Rigidbody>();
        // Bomb pushes the first chick upward with a force of 800.
        Host.Click("buttonBomb");
        Assert.Equal(800, chick.force.y);
        Assert.Contains("box \"\" (none) 100x100", Screen);
        // On an empty table, 2 is first place. After 4.1 s the last chick dropped is the one named
        // gold.
        Host.Wait(4.1f);
        Assert.Equal("gold", Chicks.GetChild(Chicks.childCount - 1).name);

        // Hide removes the Home button and leaves the score label. Back restores the screen so
        // Home can be clicked.
        Host.Click("buttonHide");
        Assert.DoesNotContain("buttonHome", Screen);
        Assert.Contains("label \"2\" (Score) 100x0", Screen);
        Host.Click("buttonBack");
        Host.Click("buttonHome");
        Assert.Equal(tmode.Title1, TitleManager.cmode);
        Assert.Contains("buttonHowto", Screen);
    }

    [Fact]
    public void AnExactBigScoreBelowTheTopThreeDropsItsBigChick()
    {
        // Three entries of 30 fill the top three places, so a score of 7 lands at rank 3 and gets
        // big-chick index 0.
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("highScoreAdvanceDonNo" + i, 30);
        PlayToGameOver("Don", 7);
        Assert.Equal(3, Game.GetPersonalRank());
        Assert.Equal(0, Game.GetBigTalteniaIdx());
        Host.Click("buttonBomb");
        Host.Wait(4.1f);
        Transform big = Chicks.GetChild(Chicks.childCount - 1);
        Assert.Equal("hanamayu", big.name);
        // The big chick is scaled three times in each axis and has a mass of 10.
        Assert.Equal(new Vector3(3, 3, 3), big.localScale);
        Assert.Equal(10, big.GetComponent<Rigidbody>().mass);
    }

    [Fact]
    public void ShareButtonsOpenTheirUrlsWithStageScoreAndMark()
    {
        PlayToGameOver("Don", 6);
        Host.Click("buttonTwitter");
        Host.Click("buttonFacebook");
        Host.Click("buttonLine");
        Host.Click("buttonOfficial");
        string[] urls = Host.Output.Where(l => l.StartsWith("OpenURL")).ToArray();
        // The share message is the Facebook URL's text after ?t=, and the other share URLs are
        // checked against it.
        string text = urls[1].Substring(urls[1].IndexOf("?t=") + 3);
        // The message holds the stage name, the score 6 and the level name for mark 1, with spaces
        // as + and the colon encoded as %3A.
        Assert.Matches(@"^\+APP\+MORE!\w+\+Rice\+bowl\+My\+Score%3A6\+Level%3AApprentice$", text);
        // The tweet carries the same message followed by a hashtag encoded as %23.
        Assert.Matches(@"^OpenURL http://twitter\.com/intent/tweet\?text=" + Regex.Escape(text) + @"\+%23\w+$", urls[0]);
        Assert.Equal(new[] { "OpenURL http://www.facebook.com/sharer.php?t=" + text, "OpenURL http://line.me/R/msg/text/?" + text,
            "OpenURL http://www.official-site.example" }, urls.Skip(1));
    }

    [Fact]
    public void PersonalRankingListsTheTenBestWithCrownsAndMarksForTheTopThree()
    {
        // Ten seeded scores from 60 down to 15 in steps of 5 fill the list, and the game's 1 falls
        // below all of them.
        for (int i = 0; i < 10; i++) PlayerPrefs.SetInt("highScoreAdvanceBentoNo" + i, 60 - 5 * i);
        PlayToGameOver("Bento", 1);
        Host.Click("buttonRankingP");
        string[] lines = Screen.Split('\n');
        // Only the top three rows carry crowns 1 to 3. Each mark follows its row's score: 60 and
        // 55 give mark 5, and 50 gives mark 4.
        Assert.Equal(new[] { "txCrown1", "60", "txMark5", "txCrown2", "55", "txMark5", "txCrown3", "50", "txMark4" },
            lines.Where(l => l.Contains("txCrown") || l.Contains("ScoreBig") || l.Contains("txMark")).Select(l => l.Split('"')[1]));
        // Row 10 holds the lowest seeded score, 15, in the small Score style.
        Assert.Contains("label \"No.10\" (RankNo) 80x0", Screen);
        Assert.Contains("label \"15\" (Score) 50x0", Screen);
        // Back returns to the result screen with its ranking button still there.
        Host.Click("buttonBack");
        Assert.Equal(gmode.GameOver, GameManager.cmode);
        Assert.Contains("buttonRankingP", Screen);
    }
}
