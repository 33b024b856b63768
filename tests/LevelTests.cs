/*
 * Tests of the level scenes that run inside the shared UI_Manager frame. Each test presets the
 * total with Play.Start, which defaults to zero, and advances time with wait commands. Ended
 * checks the final screen, the round score as a digit pair, and the total after the round was
 * added. It then clicks next and expects the following level's controller to be loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// The end screen shows the round's score, the total has grown by it, and `next` goes on.
    /// </summary>
    static void Ended<TNext>(Runner runner, UI_Manager ui, string score, int total) where TNext : Component
    {
        // The total in ScoreEnd.endScore is the preset value plus the round score. For example, 4
        // plus 3 gives 7.
        Assert.True(ui.End_UI.activeSelf);
        Assert.Equal(score, Play.Digits(ui.Endui_Score));
        Assert.Equal(total, ScoreEnd.endScore);
        runner.Do("click next\nwait 0.1");
        Assert.NotNull(Play.Find<TNext>());
    }

    [Fact]
    public void LevelFrameWaitsForStartThenCountsDownAndAddsTheRoundToTheTotal()
    {
        Runner runner = Play.Start("L1", 5);
        UI_Manager ui = Play.Find<UI_Manager>();
        // Before start is clicked, time does not count down: three seconds pass and the timer
        // still reads 60.
        runner.Do("wait 3");
        Assert.Equal(60, ui.ui_SceneTime);
        Assert.Equal("11", Play.Digits(ui.All_Score));
        runner.Do("click start\nwait 3.1");
        // The timer runs in whole seconds, so 3.1 seconds after start it reads 57.
        Assert.Equal(57, ui.ui_SceneTime);
        // T answers with Space and F with Backspace. Each balloon gets 3.5 seconds.
        foreach (char answer in "TFTTF")
        {
            runner.Do(answer == 'T' ? "press Space\nwait 3.5" : "press Backspace\nwait 3.5");
        }
        // After the first five balloons, the room has moved down to y = -3.
        Assert.Equal(-3f, Play.Find<GameController_web>().room.transform.position.y, 3);
        foreach (char answer in "TFFTFT")
        {
            runner.Do(answer == 'T' ? "press Space\nwait 3.5" : "press Backspace\nwait 3.5");
        }
        runner.Do("wait 5");
        Assert.True(ui.End_UI.activeSelf);
        Assert.False(ui.UI_Object[0].activeSelf);
        // Eleven balloons answered gives a round score of 11 and a total of 5 + 11 = 16.
        Assert.Equal("11", Play.Digits(ui.Endui_Score));
        Assert.Equal(16, ScoreEnd.endScore);
    }

    [Fact]
    public void BalloonsScoreRightAnswersByKeyOrButtonAndTheTimeOutEndsTheRoundOnce()
    {
        Runner runner = Play.Start("L1");
        UI_Manager ui = Play.Find<UI_Manager>();
        GameController_web game = Play.Find<GameController_web>();
        runner.Do("click start\npress Space\nwait 0.5");
        // A right answer by key scores at once. The balloon keeps its child object for about three
        // seconds before it is removed.
        Assert.Equal(1, ui.Score);
        Assert.Equal(1, game.Options[0].transform.childCount);
        runner.Do("wait 3");
        Assert.Equal(0, game.Options[0].transform.childCount);
        // The x button counts as an answer in the same way as the Backspace key.
        runner.Do("press Backspace\nwait 3.5\nclick x\nwait 1.5");
        Assert.Equal(2, ui.Score);
        Assert.Equal("XText2", game.TextObject.GetComponent<SpriteRenderer>().sprite.name);
        runner.Do("wait 2\nclick o\nwait 3.5");
        Assert.Equal(3, ui.Score);
        // Seven questions have been shown by this point.
        Assert.Equal("07", Play.Digits(game.QA_Num.QA_ID));
        runner.Do("press Space\nwait 3.5\npress Backspace\nwait 3.5\npress Space\nwait 3.5\npress Space\nwait 6");
        // Two wrong balloons in a row: the second drifts its whole way after its stick.
        Assert.Equal(20f, game.Options[7].transform.position.x, 3);
        runner.Do("wait 60");
        // The 60-second wait runs out the round timer, and the game ends the round only once.
        Assert.Equal(0f, game.Options[10].transform.position.y, 3);
        Ended<L2Controller>(runner, ui, "03", 3);
        Assert.Equal(3, ScoreEnd.endScore);
    }

    [Fact]
    public void CatchScoresCaughtOItemsOnlyAndTheFloorRemovesMissedOnes()
    {
        Runner runner = Play.Start("L2");
        UI_Manager ui = Play.Find<UI_Manager>();
        L2Controller game = Play.Find<L2Controller>();
        runner.Do("click start\nwait 1.5");
        // The first item has left the scene after 1.5 seconds without scoring.
        Assert.DoesNotContain(game.Q1OptionObject[0], Engine.Objects);
        Assert.Equal(0, ui.Score);
        runner.Do("wait 5.5");
        // The caught item is an O, so it scores and its sprite is shown.
        Assert.Equal(1, ui.Score);
        Assert.Equal("q1-3-O", game.showTr.GetComponent<SpriteRenderer>().sprite.name);
        runner.Do("wait 2");
        Assert.Equal(1, ui.Score);
        // The missed item is removed at the floor with a boom and no score change.
        Assert.DoesNotContain(game.Q1OptionObject[4], Engine.Objects);
        Assert.Equal("boom", game.boomTranform.transform.GetChild(0).gameObject.name);
    }

    [Fact]
    public void CatchMovesWithinItsEdgesAndEndsAfterTheSecondSet()
    {
        Runner runner = Play.Start("L2", 4);
        UI_Manager ui = Play.Find<UI_Manager>();
        L2Controller game = Play.Find<L2Controller>();
        runner.Do("hold RightArrow 2");
        // Holding right for two seconds stops the player at x = 7.5.
        Assert.Equal(7.5f, game.Player.transform.position.x);
        runner.Do("click start\nhold left 1.5\nwait 16");
        Assert.Equal(0f, game.Player.transform.position.x, 3);
        // When the first set ends, its timer has run out and the second question panel is up.
        Assert.True(game.UIQ[2].activeSelf);
        Assert.True(ui.ui_SceneTime <= 0);
        runner.Do("wait 5");
        // Five seconds later, the timer has been refilled for the second set.
        Assert.True(ui.ui_SceneTime > 25);
        runner.Do("wait 18");
        // Three catches on a start of 4 give a total of 7.
        Ended<L3Controller>(runner, ui, "03", 7);
    }

    [Fact]
    public void CapsScoreTheRightCapAndEndAfterTheThirdRound()
    {
        Runner runner = Play.Start("L3");
        UI_Manager ui = Play.Find<UI_Manager>();
        L3Controller game = Play.Find<L3Controller>();
        runner.Do("click start\nwait 1.1");
        Assert.Equal("round0", game.UI_round.GetComponent<Image>().sprite.name);
        runner.Do("wait 1");
        Assert.True(game.Npc[3].activeSelf);
        // Round 0 shows cap 3 as the right one. Picking it scores and spawns a "right" marker.
        runner.Do("wait 8\nclick cap3\nwait 1.2");
        Assert.Equal(1, ui.Score);
        Assert.Equal("right", game.InstTranfrom.transform.GetChild(0).gameObject.name);
        runner.Do("wait 15\nclick cap2\nwait 1.2");
        Assert.Equal(1, ui.Score);
        // A wrong cap spawns "wrong" and leaves the score unchanged.
        Assert.Equal("wrong", game.InstTranfrom.transform.GetChild(0).gameObject.name);
        runner.Do("wait 15\nclick cap1\nwait 7");
        // The third pick scores, giving 02. The round then ends and the next level loads.
        Ended<L4Controller>(runner, ui, "02", 2);
    }

    [Fact]
    public void HolesScoreOItemsAndEndAfterTheFifthRound()
    {
        Runner runner = Play.Start("L4");
        UI_Manager ui = Play.Find<UI_Manager>();
        L4Controller game = Play.Find<L4Controller>();
        runner.Do("click start\nwait 1.2");
        // Hole 0 holds an O item.
        Assert.Equal("O0", game.holeObjects[0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name);
        runner.Do("click hole0\nwait 0.5");
        Assert.Equal(1, ui.Score);
        // Clicking hole 0 scores once and hides its button.
        Assert.False(game.AnButton[0].activeSelf);
        runner.Do("click hole5\nwait 0.2");
        // Hole 5 raises the Xanswer animation and adds no score.
        Assert.True(game.holeObjects[5].GetComponent<Animator>().GetBool("Xanswer"));
        Assert.Equal(1, ui.Score);
        runner.Do("wait 40");
        // After 40 seconds the fifth round is over, and the end screen follows.
        Ended<EndSceneCotroller>(runner, ui, "01", 1);
    }
}
