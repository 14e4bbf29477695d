/*
 * Checks the moving and decorative parts of each stage's bowl, found under the GameManager as
 * stage tag + (Clone)/ + path, along with the small bombs and sticky joints on chicks. Several
 * stages are visited in one run with SwitchStage. Each is started with the tap area, and positions
 * are read after a set wait. Host.Wait and Host.Frame advance game time, so each asserted position
 * is where an animation stands after that much time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageMachineryTests : GameTest
{
    /// <summary>
    /// Returns null when the stage or path is not present, which the decoration checks use to test
    /// presence.
    /// </summary>
    static Transform Bowl(string stageTag, string path) => InGame(stageTag + "(Clone)/" + path);
    /// <summary>
    /// Handles null, and an object under an inactive parent counts as hidden.
    /// </summary>
    static bool Active(Transform t) => t != null && t.gameObject.activeInHierarchy;

    [Fact]
    public void TheStartWhistleSetsEachStagesMachineryMoving()
    {
        EnterStage("Burger");
        Vector3 left = Bowl("Burger", "BurgerL").position;
        Play();
        Host.Wait(0.6f);
        // 0.6 s into play, the still cheese is hidden and the moving copy is shown.
        Assert.False(Active(Bowl("Burger", "Cheese")));
        Assert.True(Active(Bowl("Burger", "Cheese2/move")));
        Host.Wait(2);
        Assert.Equal(Vector3.zero, Bowl("Burger", "Burger").position);
        // After 2 s the left bun has moved 0.65 right and 0.15 down, and the right bun's x mirrors
        // it across 0. The vectors are compared as strings, which rounds away small float
        // differences.
        Assert.Equal((left + new Vector3(0.65f, -0.15f, 0)).ToString(), Bowl("Burger", "BurgerL").position.ToString());
        Assert.Equal(-left.x - 0.65f, Bowl("Burger", "BurgerR").position.x, 3);

        SwitchStage("Cake");
        Play();
        Host.Wait(1.5f);
        // The two cake halves end 0.23 on either side of the centre along z.
        Assert.Equal(new Vector3(0, 0, -0.23f), Bowl("Cake", "Cake/cake1").position);
        Assert.Equal(new Vector3(0, 0, 0.23f), Bowl("Cake", "Cake/cake2").position);

        SwitchStage("Tako");
        float y = Bowl("Tako", "TakoUp").position.y;
        Play();
        Host.Wait(1.5f);
        // The tako lid rises by 1.3 during play.
        Assert.Equal(y + 1.3f, Bowl("Tako", "TakoUp").position.y, 3);

        SwitchStage("Bento");
        Play();
        Host.Wait(2);
        Assert.Equal(Vector3.zero, Bowl("Bento", "Bear").position);
    }

    [Fact]
    public void PlatformsMoveOnlyOutsidePrepareAndPizzaSlicesRiseByTheShuffledHeights()
    {
        EnterStage("Tako");
        Vector3 plate = Bowl("Tako", "TakoPlate").position;
        Vector3[] takos = Enumerable.Range(1, 6).Select(i => Bowl("Tako", "Takos/tako" + i).position).ToArray();
        // In prepare the plate stays still for 0.5 s, and once play starts it moves.
        Host.Wait(0.5f);
        Assert.Equal(plate, Bowl("Tako", "TakoPlate").position);
        Play();
        Host.Wait(0.5f);
        Assert.NotEqual(plate.y, Bowl("Tako", "TakoPlate").position.y, 2);
        // After 0.5 s of play, exactly one of the six takos has moved.
        Assert.Equal(1, Enumerable.Range(1, 6).Count(i => Bowl("Tako", "Takos/tako" + i).position != takos[i - 1]));

        SwitchStage("Pizza");
        Play();
        // pizzaUpHeight is a shuffle of six heights from 0.2 to 0.7 in steps of 0.1. Entry i
        // belongs to piece i+1.
        float[] heights = pizzaManager.pizzaUpHeight.ToArray();
        Assert.Equal(new[] { 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f }, heights.OrderBy(h => h));
        Transform chick = DropUntil("nomayu");
        float[] start = Enumerable.Range(1, 6).Select(i => Bowl("Pizza", "Pizza/piece" + i).position.y).ToArray();
        // Firing pieces 1 to 4's triggers with the chick joins it to piece 1. isUp counts 3 raised
        // pieces, and piece 4 stays where it was.
        for (int i = 1; i <= 4; i++) Host.Trigger("piece" + i + "/Trigger", "nomayu");
        Host.Wait(1);
        FixedJoint joint = (FixedJoint)chick.GetComponents(typeof(FixedJoint))[0];
        Assert.Same(Bowl("Pizza", "Pizza/piece1").GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal(3, pizzaManager.isUp);
        for (int i = 1; i <= 3; i++)
        {
            float rise = Bowl("Pizza", "Pizza/piece" + i).position.y - start[i - 1];
            // Each raised piece rises by its own height, give or take 0.051, and shows its orange
            // topping.
            Assert.InRange(rise, heights[i - 1], heights[i - 1] + 0.051f);
            Assert.True(Active(Bowl("Pizza", "Pizza/piece" + i + "/pizza_Orange")));
        }
        Assert.Equal(start[3], Bowl("Pizza", "Pizza/piece4").position.y);
    }

    [Fact]
    public void DecorationsFollowTheSeasonTheBestScoreAndChance()
    {
        // The season is computed from today, so the check holds in either season.
        bool xmas = DateTime.Today >= new DateTime(DateTime.Today.Year, 11, 20);
        EnterStage("Don");
        Assert.Equal(xmas, Bowl("Don", "XmasDeco") != null);
        Assert.Equal(!xmas, Bowl("Don", "Deco") != null);
        // The Don bowl has exactly one accessory.
        Assert.Equal(1, Bowl("Don", "Acce").childCount);

        SwitchStage("Bento");
        // With no best score, Bento shows only b0 and Yamucha shows a single active dish.
        Assert.Equal(new[] { "b0" }, Bowl("Bento", "Bento").Cast<Transform>().Where(Active).Select(t => t.name));
        SwitchStage("Yamucha");
        Assert.Single(Bowl("Yamucha", "Yamucha").Cast<Transform>(), Active);

        SwitchStage("Cake");
        Transform candle = InGame("CakeAcce(Clone)/Candle");
        Host.Wait(0.5f);
        // The candle's tilt stays between 1 and 5 degrees as it sways.
        Assert.InRange(candle.eulerAngles.z, 1, 5);
        Host.Wait(1);
        Assert.InRange(candle.eulerAngles.z, 1, 4.9f);

        Game.BackToTitle(tmode.Title1);
        Host.Frame(2);
        // Back on title 1, the chick in the title GUI bobs. Over 12 frames its height spans -0.6
        // to -0.52.
        Transform chick = GameObject.FindGameObjectWithTag("TitleManager").transform.FindChild("GUITitle1(Clone)/Chick");
        float[] heights = Enumerable.Range(0, 12).Select(i => { Host.Frame(); return chick.position.y; }).ToArray();
        Assert.Equal(-0.52f, heights.Max(), 3);
        Assert.Equal(-0.6f, heights.Min(), 3);
    }

    [Fact]
    public void BestScoreWidensTheBentoChoice()
    {
        // A best score of 65 on Bento lets more than two bento kinds appear over 30 re-entries.
        PlayerPrefs.SetInt("highScoreAdvanceBentoNo0", 65);
        EnterStage("Bento");
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 30; i++)
        {
            seen.Add(Bowl("Bento", "Bento").Cast<Transform>().Single(Active).name);
            SwitchStage("Bento");
        }
        Assert.True(seen.Count > 2);
    }

    /// <summary>
    /// Each case drops one small-bomb chick and expects it to still be there at 2.5 s, then vanish
    /// within 20 frames, costing scoreLost points.
    /// </summary>
    [Theory]
    [InlineData("Don", "bomb", 1)]
    [InlineData("Pizza", "grape", 1)]
    [InlineData("Burger", "burger", 1)]
    [InlineData("Burger", "piece", 1)]
    [InlineData("Cake", "present", 1)]
    [InlineData("Morisoba", "honey", 0)]
    [InlineData("Morisoba", "ramen", 0)]
    [InlineData("Yamucha", "wan", 0)]
    public void SmallBombsGoOffAfterTheirFuse(string stageTag, string chickName, int scoreLost)
    {
        EnterStage(stageTag);
        Play();
        Transform chick = DropUntil(chickName);
        Rigidbody body = chick.GetComponent<Rigidbody>();
        Transform fire = chick.FindChild("Fire");
        // Only the grape chick has this part, so the result is null for the others.
        Rigidbody grapePart = chick.FindChild("grape2/g11")?.GetComponent<Rigidbody>();
        Host.Wait(2.5f);
        Assert.NotNull(Chicks.FindChild(chickName));
        int score = Game.GetScore();
        // The score is read just before each frame, so after the loop it holds the value from the
        // frame before the chick vanished.
        for (int i = 0; i < 20 && chick; i++)
        {
            score = Game.GetScore();
            Host.Frame();
        }
        Assert.False(chick);
        Assert.Equal(score - scoreLost, Game.GetScore());
        // The Don bomb pushes up with a force of 400 and its fire is off. The grape flings its
        // part.
        if (chickName == "bomb") Assert.True(body.force.y == 400 && !fire.gameObject.activeSelf);
        if (chickName == "grape") Assert.True(grapePart.force != Vector3.zero);
    }

    [Fact]
    public void TheGameOverBombThrowsTheStagesBombObjects()
    {
        // At game over, the bomb makes the bowl's burger non-kinematic, pushes it up by 500 and
        // spawns a BigBomb. 0.3 s later the burger is gone.
        PlayToGameOver("Burger", 1);
        Rigidbody burger = Bowl("Burger", "Burger").GetComponent<Rigidbody>();
        Host.Click("buttonBomb");
        Assert.False(burger.isKinematic);
        Assert.Equal(new Vector3(0, 500, 0), burger.force);
        // Both sides are prefixed with a newline so BigBomb matches only at the start of a line in
        // the scene dump.
        Assert.Contains("\nBigBomb(Clone) ", "\n" + Host.Scene());
        Host.Wait(0.3f);
        Assert.Null(Bowl("Burger", "Burger"));
    }

    [Fact]
    public void RecoveryGivesALifeBack()
    {
        EnterStage("Cake");
        Play();
        // A life is lost first, so the recovery chick has one to give back.
        Host.Trigger("Destroyer", DropUntil("nomayu").name);
        Transform chick = DropUntil("recovery");
        Assert.Equal(9, Game.GetLife());
        // After 3.1 s the box is replaced by the particle object and life is back to 10. Icon 9's
        // effect is still running and ends within 0.6 s more.
        Host.Wait(3.1f);
        Assert.False(chick.FindChild("box").gameObject.activeSelf);
        Assert.True(chick.FindChild("par").gameObject.activeSelf);
        Assert.Equal(10, Game.GetLife());
        Assert.True(Game.IsLifeEffecting(9));
        Host.Wait(0.6f);
        Assert.False(Game.IsLifeEffecting(9));
    }

    [Fact]
    public void StickyTriggersJoinChicksDuringPlayOnly()
    {
        EnterStage("Don");
        Play();
        Transform nomayu = DropUntil("nomayu");
        Transform orange = DropUntil("orange");
        Transform bomb = DropUntil("bomb");
        // Triggering orange's Stick collider with nomayu gives nomayu a FixedJoint to orange with
        // breakTorque 0.2.
        Host.Trigger("orange/Stick", "nomayu");
        FixedJoint joint = (FixedJoint)nomayu.GetComponents(typeof(FixedJoint)).Single();
        Assert.Same(orange.GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal(0.2f, joint.breakTorque);
        Host.Trigger("bomb/Stick", "orange");
        Assert.Same(bomb.GetComponent<Rigidbody>(), ((FixedJoint)orange.GetComponents(typeof(FixedJoint)).Single()).connectedBody);

        // After give-up the sticky trigger adds no joint, so nomayu keeps only its one.
        Host.Click("buttonGiveUp");
        Host.Click("buttonYes");
        Host.Trigger("bomb/Stick", "nomayu");
        Assert.Single(nomayu.GetComponents(typeof(FixedJoint)));
    }

    [Fact]
    public void ChickBodiesKeepOneBeakBlinkAndTurnTheirFeet()
    {
        EnterStage("Don");
        Play();
        Transform chick = DropUntil("nomayu");
        Host.Frame();
        Transform body = chick.FindChild("TalteniaBody/TalteniaBody");
        // Exactly one beak is shown on the body.
        Assert.Single(body.Cast<Transform>(), t => t.name.StartsWith("Beak"));
        // MoveEye shows Eye1 in place of Eye0, and Eye0 is back within 0.6 s.
        Game.MoveTalteniaParts(chick, "MoveEye");
        Assert.True(body.FindChild("Eye1").gameObject.activeSelf && !body.FindChild("Eye0").gameObject.activeSelf);
        Host.Wait(0.6f);
        Assert.True(body.FindChild("Eye0").gameObject.activeSelf && !body.FindChild("Eye1").gameObject.activeSelf);
        // MoveFoot turns the left foot to 340 and the right foot to 20 degrees at 0.4 s, and the
        // left is back to 0 by 0.8 s.
        Game.MoveTalteniaParts(chick, "MoveFoot");
        Host.Wait(0.4f);
        Assert.Equal(340, body.FindChild("FootL").localEulerAngles.z, 1);
        Assert.Equal(20, body.FindChild("FootR").localEulerAngles.z, 1);
        Host.Wait(0.4f);
        Assert.Equal(0, body.FindChild("FootL").localEulerAngles.z, 1);
    }
}
