/*
 * Tests drive the title screens through a simulated host. They seed PlayerPrefs, start the game,
 * then click named controls, press keys and advance time or frames, asserting on screen text, host
 * output lines, the scene dump and static manager fields. Settings saved on one run are checked
 * again after a restart, and Title2's buttons are followed into the stage, gacha and note
 * managers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void StartLoadsSavedSettingsAndShowsTitle1WithMusicAndBanner()
    {
        // PlayerPrefs are written before StartGame so the load at startup reads them; slot 1 is
        // never written, so its group name is expected to be empty.
        PlayerPrefs.SetInt("gachaTotalCount", 3);
        PlayerPrefs.SetString("myPiyos0", "Normal,futomayu");
        StartGame();
        Assert.Equal("en", Manager.lang);
        Assert.Equal(3, Manager.gachaTotalCount);
        Assert.Equal("futomayu", MyItemSettings.myPiyos[0].prefabName);
        Assert.Equal("", MyItemSettings.myPiyos[1].groupName);
        Assert.Contains("box \"textureTitle\"", Screen);
        Assert.Contains("BGMTitle (0.00, 0.00, 0.00) [AudioSource(playing)]", Host.Scene());
        Assert.Contains(Host.Output, l => l.StartsWith("Ad banner requested"));
    }

    [Fact]
    public void Title1SharesOpensTheDoorIntoTitle2AndEscapeQuits()
    {
        StartGame();
        Host.Click("buttonFacebook");
        Host.Click("buttonTwitter");
        Host.Click("buttonLine");
        string[] urls = Host.Output.Where(l => l.StartsWith("OpenURL")).ToArray();
        // The share text is cut from the first URL, after "?t=" (3 characters), and must reappear
        // unchanged in the Twitter and LINE URLs, in click order.
        string text = urls[0].Substring(urls[0].IndexOf("?t=") + 3);
        Assert.Matches(@"^\+APP\+MORE!\w+\+$", text);
        Assert.Equal(new[] { "OpenURL http://www.facebook.com/sharer.php?t=" + text, "OpenURL http://twitter.com/intent/tweet?text=" + text,
            "OpenURL http://line.me/R/msg/text/?" + text }, urls);

        ClickArea(400);
        Assert.DoesNotContain("buttonFacebook", Screen);
        // At 1.3 s the door has moved to about x 0.49 (checked to 2 decimal places) while the mode
        // is still Title1; by 2.1 s the mode has become Title2.
        Host.Wait(1.3f);
        Assert.Equal(0.49f, GameObject.FindGameObjectWithTag("TitleManager").transform.FindChild("GUITitle1(Clone)/Door").position.x, 2);
        Assert.Equal(tmode.Title1, TitleManager.cmode);
        Host.Wait(0.8f);
        Assert.Equal(tmode.Title2, TitleManager.cmode);
        Assert.Contains("buttonGacha", Screen);

        // Back leaves Title2 first; only then does escape set the quit request.
        Host.Click("buttonBack");
        Host.Key("escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void HowToPagesForwardAndBackWithCaptions()
    {
        StartGame();
        Host.Click("buttonHowto");
        Assert.Contains("box \"txHowTo1\" 400x480", Screen);
        Assert.Contains("box \"\" (none) 80x80", Screen);
        // Page 1 has no left button, and three right clicks reach page 4, which has no right
        // button.
        Assert.DoesNotContain("buttonL", Screen);
        for (int i = 0; i < 3; i++) Host.Click("buttonR");
        Assert.Contains("They are chicks newly joined.", Screen);
        Assert.DoesNotContain("buttonR", Screen);
        // One step back from page 4 shows page 3's image and caption.
        Host.Click("buttonL");
        Assert.Contains("By pressing the button at the \nbottom right,you can give up.", Screen);
        Assert.Contains("box \"txHowTo3\"", Screen);
        Host.Click("buttonBack");
        Assert.Contains("buttonHowto", Screen);
    }

    [Fact]
    public void ConfigChangesAreSavedOnBackAndLoadedAtTheNextStart()
    {
        StartGame();
        Host.Click("buttonConfig");
        // The slider sets volume to 0.8, "Right" sets nextTalteniaPosition to 1 and "No" sets
        // isvBackModel to 0, each applied at once.
        Host.Slide(0.8f);
        Host.Click("Right");
        Host.Click("No");
        Assert.Equal(0.8f, Manager.volume, 3);
        Assert.Equal(0.8f, AudioListener.volume, 3);
        Assert.Equal(1, Manager.nextTalteniaPosition);
        Assert.Equal(0, Manager.isvBackModel);
        Host.Click("buttonBack");
        Assert.Contains("Save Data!!", Host.Output);

        // The in-memory values are overwritten so the checks after Restart can only pass if the
        // values come back from saved data.
        Manager.volume = 0;
        Manager.nextTalteniaPosition = 0;
        Manager.isvBackModel = 1;
        Restart();
        Assert.Equal(0.8f, Manager.volume, 3);
        Assert.Equal(0.8f, AudioListener.volume, 3);
        Assert.Equal(1, Manager.nextTalteniaPosition);
        Assert.Equal(0, Manager.isvBackModel);
    }

    [Fact]
    public void Title2OffersEachStageTheDrawAndTheBookAndStartsTheirManagers()
    {
        PlayerPrefs.SetInt("gachaTotalCount", 7);
        OpenTitle2();
        // Stage menus must appear in exactly this order.
        Assert.Equal(new[] { "menuDon", "menuMorisoba", "menuTako", "menuBurger", "menuCake", "menuBento", "menuYamucha", "menuPizza" },
            Host.Controls.Where(c => c.text.StartsWith("menu")).Select(c => c.text));
        Assert.Contains("label \"Capusle toy 7Times\" (GachaLabel)", Screen);

        Host.Click("menuTako");
        Transform nowLoading = Comm.GetManager().transform.FindChild("NowLoading");
        Assert.True(nowLoading.gameObject.activeSelf);
        Assert.False(Comm.GetManager().transform.FindChild("Sound/BGMTitle").GetComponent<AudioSource>().isPlaying);
        // After 0.1 s the loading panel is hidden and the Tako stage is running.
        Host.Wait(0.1f);
        Assert.False(nowLoading.gameObject.activeSelf);
        Assert.Equal("Tako", Game.GetStageTag());

        Game.BackToTitle(tmode.Title2);
        // Two frames pass so the rebuilt title exists before its buttons are clicked.
        Host.Frame(2);
        Host.Click("buttonGacha");
        Host.Wait(0.1f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("GachaManager"));
        Host.Click("buttonBack");
        Host.Click("buttonTalteniaNote");
        Host.Wait(0.1f);
        Assert.NotNull(GameObject.FindGameObjectWithTag("TalteniaListManager"));
        // Opening the note leaves no TitleManager behind.
        Assert.Null(GameObject.FindGameObjectWithTag("TitleManager"));
    }
}
