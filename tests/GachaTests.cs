/*
 * Drives the capsule-toy screen from start to finish using the shared GameTest helpers. The screen
 * is opened from title 2 or from the result screen, the handle is clicked, and the results are
 * read from the screen, the manager statics and PlayerPrefs. The draw count (gachaTotalCount)
 * starts at 5 on an empty store and each draw uses one. Tests set it through PlayerPrefs before
 * the screen opens, or directly on Manager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GachaTests : GameTest
{

    /// <summary>
    /// Waits 0.2 s after the click so the gacha screen is open before callers read controls.
    /// </summary>
    static void OpenFromTitle2()
    {
        OpenTitle2();
        Host.Click("buttonGacha");
        Host.Wait(0.2f);
    }

    /// <summary>
    /// Clicks the handle, waits 1.5 s for the result view, then returns the English name from the
    /// single TalteniaName control. Single throws if exactly one such control is not showing.
    /// </summary>
    static string Draw()
    {
        Host.Click("buttonHandle");
        Host.Wait(1.5f);
        return Host.Controls.Single(c => c.style == "TalteniaName").text;
    }

    [Fact]
    public void ADrawFromTitle2SavesTheChickAndTheCountThenOkAndBack()
    {
        OpenFromTitle2();
        Assert.Contains("label \"Capusle toy 5Times\" (GachaLabel)", Screen);
        string name = Draw();
        Assert.Equal(gchmode.Taltenia, GachaManager.cmode);
        Assert.Contains("box \"txNew\"", Screen);
        XmlTaltenia chick = TalteniaXMLLoder.piyos.Single(p => p.name_en == name);
        // Each chick's prefab sits under exactly one of the two groups. That group name is part of
        // the PlayerPrefs key counting how often the chick was drawn.
        string group = new[] { "Normal", "Gacha1" }.Single(g => Resources.Load("TalteniaGacha/" + g + "/" + chick.tag) != null);
        Assert.Equal(1, PlayerPrefs.GetInt("GachaNum_" + group + "_" + chick.tag));
        // The label read 5Times before the draw, so one draw leaves 4, both in memory and in the
        // saved value.
        Assert.Equal(4, Manager.gachaTotalCount);
        Assert.Equal(4, PlayerPrefs.GetInt("gachaTotalCount"));

        Host.Click("buttonOk");
        Assert.Equal(gchmode.Gacha, GachaManager.cmode);
        // After OK, the capsule object for the draw must be gone from the GachaManager.
        Assert.Null(GameObject.FindGameObjectWithTag("GachaManager").transform.FindChild("Ball0(Clone)"));
        Assert.Contains("label \"Capusle toy 4Times\" (GachaLabel)", Screen);
        Host.Click("buttonBack");
        Assert.Equal(tmode.Title2, TitleManager.cmode);
    }

    [Fact]
    public void WeightsAreRunningTotalsAndOnlyARareChickIsMarkedRare()
    {
        // 300 draws are seeded so the loop below cannot run out before the rare chick shows.
        // GameTest's fixed random seed of 7 makes the sequence repeatable.
        PlayerPrefs.SetInt("gachaTotalCount", 300);
        OpenFromTitle2();
        var chicks = new[] { "Normal", "Gacha1" }.SelectMany(g => Resources.LoadAll("TalteniaGacha/" + g)).Cast<GameObject>()
            .Select(g => g.GetComponent<TalteniaDataGacha>()).ToArray();
        // rate holds running totals, so each chick's own weight is the gap to the previous entry.
        // For example, the ninth entry's 46 minus 45 gives a weight of 1 out of 61, the smallest
        // gap in the list.
        Assert.Equal(new[] { 5, 10, 15, 20, 25, 35, 40, 45, 46, 51, 56, 61 }, chicks.Select(c => c.rate));
        bool rare = false, seen = false;
        for (int i = 0; i < 300 && !rare; i++)
        {
            string name = Draw();
            rare = name == "Gold chick";
            // The txRare box must show exactly when the rare chick is drawn, and on no other draw.
            Assert.Equal(rare, Screen.Contains("box \"txRare\""));
            // txNew shows for No-brows only the first time it is drawn in this run, because the
            // per-chick count is saved.
            if (name == "No-brows") Assert.Equal(!seen, Screen.Contains("box \"txNew\""));
            seen |= name == "No-brows";
            Host.Click("buttonOk");
        }
        Assert.True(rare);
    }

    [Fact]
    public void FromGameOverBackReturnsToTheStageUnlessADrawWasMade()
    {
        // With a count of zero, the handle click below makes no draw and the screen stays in Gacha
        // mode.
        PlayerPrefs.SetInt("gachaTotalCount", 0);
        PlayToGameOver("Cake", 0);
        Host.Click("buttonGacha");
        Host.Click("buttonHandle");
        Assert.Equal(gchmode.Gacha, GachaManager.cmode);
        // Back with no draw made returns to the same stage, in prepare mode.
        Host.Click("buttonBack");
        Assert.Equal(gmode.Prepare, GameManager.cmode);
        Assert.Equal("Cake", Game.GetStageTag());

        Play();
        GiveUp();
        Host.Click("buttonGacha");
        // Set in memory only, giving exactly one draw.
        Manager.gachaTotalCount = 1;
        Draw();
        Host.Click("buttonOk");
        Host.Click("buttonBack");
        Assert.Equal(0, Manager.gachaTotalCount);
        // After a draw, Back leaves the game entirely: the GameManager object is gone and title 1
        // shows.
        Assert.Null(GameObject.FindGameObjectWithTag("GameManager"));
        Assert.Equal(tmode.Title1, TitleManager.cmode);
    }
}
