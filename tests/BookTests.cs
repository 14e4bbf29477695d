/*
 * Tests the chick book by driving the game through Host commands, the way a player would. Each
 * test writes collected chicks, and sometimes favourites, into PlayerPrefs before it opens the
 * list. It then checks the pages, the detail view, the favourite marks, the saved prefs and how
 * favourites are used in a stage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BookTests : GameTest
{
    /// <summary>
    /// Looked up again on every use, so after a page change or a return to List1 it sees the
    /// children that are there now.
    /// </summary>
    static Transform Piyos => GameObject.FindGameObjectWithTag("TalteniaListManager").transform.FindChild("Piyos");

    /// <summary>
    /// The language is passed to OpenTitle2; the Japanese test passes ja_JP.UTF-8 to get the
    /// Japanese popup text.
    /// </summary>
    static void OpenNormalList(string lang = "en_US.UTF-8")
    {
        OpenTitle2(lang);
        Host.Click("buttonTalteniaNote");
        Host.Wait(0.2f);
        Host.Click("buttonNormal");
    }

    static void Collect(params string[] names)
    {
        // A GachaNum_Normal_ count of 1 makes that chick show by name; uncollected slots stay
        // dummy(Clone) with "???" as their text.
        foreach (string n in names) PlayerPrefs.SetInt("GachaNum_Normal_" + n, 1);
    }

    [Fact]
    public void ListsShowNineChicksAPageInOrderWithDummiesForUncollected()
    {
        Collect("futomayu");
        OpenNormalList();
        Assert.Equal(pmode.List2, TalteniaListManager.cmode);
        Assert.Equal(9, Piyos.childCount);
        Assert.Equal(new[] { "dummy(Clone)", "futomayu", "dummy(Clone)" }, Piyos.Cast<Transform>().Take(3).Select(t => t.name));
        // If the page is read as three columns, slot 1 is row 0, column 1 and slot 5 is row 1,
        // column 2. The two positions then give a column step of 0.26, a row step of 0.36 and a
        // middle column at x 0.
        Assert.Equal(new Vector3(0, 0.43f, 0.5f), Piyos.GetChild(1).position);
        Assert.Equal(new Vector3(0.26f, 0.07f, 0.5f), Piyos.GetChild(5).position);
        Assert.Equal("Thick brows", Piyos.GetChild(1).FindChild("TextMesh").GetComponent<TextMesh>().text);
        Assert.Equal("???", Piyos.GetChild(0).FindChild("TextMesh").GetComponent<TextMesh>().text);
        Assert.DoesNotContain("buttonL", Screen);

        Host.Click("buttonR");
        // The second page holds three chicks and has no buttonR, so the normal list has 9 + 3 = 12
        // entries.
        Assert.Equal(3, Piyos.childCount);
        Assert.DoesNotContain("buttonR", Screen);
        Host.Click("buttonL");
        Assert.Equal(9, Piyos.childCount);
        Host.Click("buttonBack");
        Assert.Equal(pmode.List1, TalteniaListManager.cmode);
        // Going back to List1 leaves Piyos with no children, so the item list that follows fills
        // an empty parent.
        Assert.Equal(0, Piyos.childCount);
        Host.Click("buttonItem");
        Assert.Equal(new[] { "bomb", "honey", "grape" }, Piyos.Cast<Transform>().Take(3).Select(t => t.name));
        Host.Click("buttonBack");
        Host.Click("buttonBack");
        Assert.Equal(tmode.Title2, TitleManager.cmode);
    }

    [Fact]
    public void PickingAChickShowsItAndTogglesItAsAFavouriteUpToThree()
    {
        Collect("futomayu", "hosomayu", "tsurimayu", "taremayu");
        OpenNormalList();
        // The first Hit opens the detail view, the second adds a "mark" child, and the third
        // removes it and clears slot 0 of myPiyos.
        Host.Hit("futomayu");
        Assert.Equal(pmode.Detail, TalteniaListManager.cmode);
        Assert.Equal(new[] { "futomayu" }, Piyos.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.Contains("label \"My eyebrows are heavy.\" (Complain)", Screen);
        Host.Hit("futomayu");
        Assert.NotNull(Piyos.FindChild("futomayu/mark"));
        Host.Hit("futomayu");
        Host.Frame();
        Assert.Null(Piyos.FindChild("futomayu/mark"));
        Assert.Equal("", MyItemSettings.myPiyos[0].prefabName);

        // futomayu was unmarked above, so this loop marks futomayu, hosomayu and tsurimayu into
        // the three slots and then refuses taremayu with the popup.
        foreach (string n in new[] { "futomayu", "hosomayu", "tsurimayu", "taremayu" })
        {
            Host.Click("buttonBack");
            Host.Hit(n);
            Host.Hit(n);
        }
        Assert.Null(Piyos.FindChild("taremayu/mark"));
        Assert.Contains("label \"You can set only 3 chicks.\" (PopupLabel)", Screen);
        ClickArea(100);
        Assert.DoesNotContain("PopupLabel", Screen);
        Host.Click("buttonBack");
        // Favourites are saved under keys myPiyos0 to myPiyos2 as "Normal,<name>"; the third slot
        // therefore holds tsurimayu.
        Assert.Equal("Normal,tsurimayu", PlayerPrefs.GetString("myPiyos2"));
        Assert.NotNull(Piyos.FindChild("hosomayu/mark"));

        // The in-memory list is reset before the restart, so the three names checked next are
        // rebuilt from the saved prefs.
        MyItemSettings.InitMyPiyos();
        Restart();
        Assert.Equal(new[] { "futomayu", "hosomayu", "tsurimayu" }, MyItemSettings.myPiyos.Select(p => p.prefabName));
    }

    [Fact]
    public void AFourthFavouriteIsRefusedInJapaneseWhenPlayingInJapanese()
    {
        Collect("futomayu", "hosomayu", "tsurimayu", "taremayu");
        // Filling all three slots through prefs means the list opens with the marks already shown,
        // and the very next chick is refused.
        PlayerPrefs.SetString("myPiyos0", "Normal,futomayu");
        PlayerPrefs.SetString("myPiyos1", "Normal,hosomayu");
        PlayerPrefs.SetString("myPiyos2", "Normal,tsurimayu");
        OpenNormalList("ja_JP.UTF-8");
        Assert.NotNull(Piyos.FindChild("tsurimayu/mark"));
        Host.Hit("taremayu");
        Host.Hit("taremayu");
        Assert.Contains("label \"既に３匹設定されています。\" (PopupLabel)", Screen);
    }

    [Fact]
    public void FavouritesAreDroppedInAStageWithTheFavouritesSet()
    {
        Collect("hanamayu", "hoshimayu", "marumayu");
        OpenNormalList();
        foreach (string n in new[] { "hanamayu", "hoshimayu", "marumayu" })
        {
            Host.Hit(n);
            Host.Hit(n);
            Host.Click("buttonBack");
        }
        Host.Click("buttonBack");
        Host.Click("buttonBack");
        Host.Click("menuDon");
        Host.Wait(0.2f);
        Play();
        var favourites = new[] { "hanamayu", "hoshimayu", "marumayu" };
        // Each round taps eight times, and the fourth chick of each batch must be a favourite:
        // child 3, then child 11, then child 19.
        for (int round = 0; round < 3; round++)
        {
            for (int i = 0; i < 8; i++) Host.Tap(320, 800);
            Assert.Contains(Chicks.GetChild(round * 8 + 3).name, favourites);
        }
    }
}
