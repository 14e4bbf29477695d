/*
 * Plays stages through prepare, play, give-up and game over with GameTest's helpers. It checks the
 * GameManager's mode, the stage objects under it, its sounds and the chick queue. Chicks are
 * dropped by tapping near the bottom of the screen, removed by triggering the Destroyer collider,
 * and examined as children of TalteniaManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StageGameTests : GameTest
{
    /// <summary>
    /// Each sound is a child of Sound under the GameManager, with its own AudioSource.
    /// </summary>
    static AudioSource Sound(string name) => InGame("Sound/" + name).GetComponent<AudioSource>();

    [Fact]
    public void PrepareShowsBowlBackAndCameraThenTheTapAreaStartsTheGame()
    {
        EnterStage("Morisoba");
        Assert.Equal(gmode.Prepare, GameManager.cmode);
        Assert.NotNull(InGame("Morisoba(Clone)/Futa"));
        Assert.NotNull(InGame("Wafu(Clone)"));
        // Prepare places the camera at this fixed position before play.
        Assert.Equal(new Vector3(0, 2.8f, -2), InGame("Main Camera").position);
        Play();
        Assert.Equal(gmode.Game, GameManager.cmode);
        Assert.True(Sound("WhistleS").isPlaying && Sound("BGM").isPlaying);
        // One second into play the lid is hidden. A second later the bowl's parts are at their
        // play positions.
        Host.Wait(1);
        Assert.False(InGame("Morisoba(Clone)/Futa").gameObject.activeSelf);
        Host.Wait(1);
        Assert.Equal(3, InGame("Morisoba(Clone)/Soba").position.y, 2);
        Assert.Equal(new Vector3(0, 1.05f, 0), InGame("Morisoba(Clone)/Zaru").position);
        Assert.Equal(Vector3.zero, InGame("Morisoba(Clone)/Zaru2").position);


        // isvBackModel is set to 0 before switching, and the Don stage then shows no Wafu object.
        Manager.isvBackModel = 0;
        Game.BackToTitle(tmode.Title2);
        Host.Frame(2);
        Assert.Contains("menuPizza", Screen);
        Host.Click("menuDon");
        Host.Wait(0.2f);
        Assert.Null(InGame("Wafu(Clone)"));
        Host.Click("buttonBack");
        Assert.Equal(tmode.Title2, TitleManager.cmode);
    }

    [Fact]
    public void PlayDropsChicksStocksThemTurnsTheCameraAndMovesTheirParts()
    {
        EnterStage("Don");
        Play();
        Assert.Contains("box \"next_nomayu\" 80x80", Screen);
        Host.Frame(81); // the first chick comes after the parts' 80-frame beat has passed
        Host.Tap(320, 800);
        // Each dropped chick adds one point.
        Assert.Equal(1, Game.GetScore());
        Assert.Equal("nomayu", Chicks.GetChild(0).name);
        Assert.Contains("box \"next_futomayu\" 80x80", Screen);
        // A tap higher on the screen, at y 350, drops no chick.
        Host.Tap(320, 350);
        Assert.Equal(1, Chicks.childCount);

        // Stock turns the current chick into a 60x60 button and moves the queue on. Clicking that
        // button makes it the next chick again.
        Host.Click("buttonStock");
        Host.Wait(0.2f);
        Assert.Contains("button \"next_futomayu\" 60x60", Screen);
        Assert.Contains("box \"next_orange\" 80x80", Screen);
        Host.Click("next_futomayu");
        Assert.Contains("box \"next_futomayu\" 80x80", Screen);

        float x = InGame("Main Camera").position.x;
        // A horizontal drag turns the camera, which changes its x.
        Host.Drag(300, 100, 400, 100);
        Assert.NotEqual(x, InGame("Main Camera").position.x, 2);

        Transform body = Chicks.GetChild(0).FindChild("TalteniaBody/TalteniaBody");
        Assert.NotNull(body);
        Vector3 foot = body.FindChild("FootL").localEulerAngles;
        bool eyeMoved = false;
        // Allows up to 240 frames for the body to blink or move a foot.
        for (int i = 0; i < 240 && !eyeMoved; i++)
        {
            Host.Frame();
            eyeMoved = body.FindChild("Eye1").gameObject.activeSelf || body.FindChild("FootL").localEulerAngles != foot;
        }
        Assert.True(eyeMoved);

        while (Game.GetNextTalteniaTexture(0).name != "next_angel") Host.Tap(320, 800);
        // Once the angel is next, its preview blinks between empty and the angel over 24 frames.
        var shown = Enumerable.Range(0, 24).Select(i => { Host.Frame(); return Host.Controls[1].text; }).Distinct();
        Assert.Equal(new[] { "", "next_angel" }, shown.OrderBy(t => t));
    }

    [Fact]
    public void FallsCostLivesAnAngelBringsThePenaltyAndTheLastLifeEndsTheGame()
    {
        EnterStage("Tako");
        Play();
        // Twelve drops give 12 points.
        for (int i = 0; i < 12; i++) Host.Tap(320, 800);
        Assert.Equal(12, Game.GetScore());
        // A chick reaching the Destroyer costs one life (10 to 9) and one point.
        Host.Trigger("Destroyer", "nomayu");
        Assert.Equal(9, Game.GetLife());
        Assert.Equal(11, Game.GetScore());

        // The angel's fall plays AngelFall and puts next_bomb or next_tako at the head of the
        // queue.
        Host.Trigger("Destroyer", "angel");
        Assert.Contains("AngelFall (0.00, 0.00, 0.00) [AudioSource(playing)]", Host.Scene());
        Assert.Contains(Game.GetNextTalteniaTexture(0).name, new[] { "next_bomb", "next_tako" });

        // The angel also cost a life, leaving 8. Five more falls bring it to 3 with the BGM still
        // at normal pitch. The next fall, leaving 2 lives, raises the pitch to 1.2.
        for (int i = 8; i > 3; i--) Host.Trigger("Destroyer", Chicks.GetChild(0).name);
        Assert.Equal(1f, Sound("BGM").pitch);
        Host.Trigger("Destroyer", Chicks.GetChild(0).name);
        Assert.Equal(2, Game.GetLife());
        Assert.Equal(1.2f, Sound("BGM").pitch, 3);
        // One more chick is dropped so two are there to fall. Losing the last two lives ends play
        // in Waiting with the long whistle.
        Host.Tap(320, 800);
        Host.Trigger("Destroyer", Chicks.GetChild(0).name);
        Host.Trigger("Destroyer", Chicks.GetChild(0).name);
        Assert.Equal(gmode.Waiting, GameManager.cmode);
        Assert.True(Sound("WhistleL").isPlaying);

        SwitchStage("Don");
        Play();
        // On Don, a bomb is next after the angel falls.
        Host.Trigger("Destroyer", DropUntil("angel").name);
        Assert.Equal("next_bomb", Game.GetNextTalteniaTexture(0).name);
    }

    [Fact]
    public void GiveUpAsksYesOrNo()
    {
        EnterStage("Don");
        Play();
        Host.Click("buttonGiveUp");
        // No resumes play with the give-up button showing again. Yes ends play at once in Waiting.
        Host.Click("buttonNo");
        Assert.Equal(gmode.Game, GameManager.cmode);
        Assert.Contains("buttonGiveUp", Screen);
        Host.Click("buttonGiveUp");
        Host.Click("buttonYes");
        Assert.Equal(gmode.Waiting, GameManager.cmode);
    }
}
