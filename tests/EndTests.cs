/*
 * Tests of the end-of-game screens. Each one presets the running total and the student flag
 * through Play.Start, drives the scene with newline-separated Runner commands, and reads
 * components through Play.Find. Score images are read as digit pairs through Play.Digits, tens
 * first, so Skip(2) moves to the second pair on the same screen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests
{
    [Fact]
    public void EndScreenAfterAPlayedRoundGoesThroughConsentFormAndDone()
    {
        Runner runner = Play.Start("L4", 19, true);
        runner.Do("click start\nwait 1.2\nclick hole0\nwait 40\nclick next\nwait 0.1");
        EndSceneCotroller end = Play.Find<EndSceneCotroller>();
        // The total starts at 19, and the single O caught at hole0 adds one, so the first pair
        // reads 20.
        Assert.Equal("20", Play.Digits(end.ui_Score));
        Assert.Equal("32", Play.Digits(end.ui_Score.Skip(2).ToArray()));
        Assert.Equal("title-student", end.titleImage.GetComponent<Image>().sprite.name);
        Assert.True(end.gObutton.activeSelf);
        runner.Do("click next\nclick agree\nclick ok\nclick send\nwait 0.2");
        // Only 0.2 seconds after send, panel 3 is still showing and panel 5 is not yet shown.
        Assert.True(end.UI_Object[3].activeSelf);
        Assert.False(end.UI_Object[5].activeSelf);
        runner.Do("wait 0.2");
        // After another 0.2 seconds the two panels have swapped.
        Assert.True(end.UI_Object[5].activeSelf);
        Assert.False(end.UI_Object[3].activeSelf);
        runner.Do("click again\nwait 0.1");
        // Clicking again resets the total to zero and reopens the scene that holds Student.
        Assert.Equal(0, ScoreEnd.endScore);
        Assert.NotNull(Play.Find<Student>());
    }

    [Fact]
    public void EndScreenShowsGoAtTheGroupsThresholdAndDeclinesWithoutTheTick()
    {
        // Without the student flag, the go button stays hidden at 24 and shows at 25. With the
        // flag set, it also stays hidden at 19.
        Play.Start("end", 24);
        Assert.False(Play.Find<EndSceneCotroller>().gObutton.activeSelf);
        Play.Start("end", 19, true);
        Assert.False(Play.Find<EndSceneCotroller>().gObutton.activeSelf);
        Runner runner = Play.Start("end", 25);
        EndSceneCotroller end = Play.Find<EndSceneCotroller>();
        Assert.True(end.gObutton.activeSelf);
        // A second agree clears the tick, so ok brings up panel 2 instead of going on.
        runner.Do("click next\nclick agree\nclick agree\nclick ok");
        Assert.True(end.UI_Object[2].activeSelf);
        // After going back, a single agree leaves the tick set, so ok hides panel 2 and shows
        // panel 4.
        runner.Do("click back\nclick agree\nclick ok");
        Assert.False(end.UI_Object[2].activeSelf);
        Assert.True(end.UI_Object[4].activeSelf);
    }

    [Fact]
    public void PcEndShowsTheTotalBesideTheMaximumAndQuits()
    {
        Runner runner = Play.Start("end", 27);
        runner.Do("click go\nwait 0.1");
        PC_end pc = Play.Find<PC_end>();
        // The PC end screen shows the preset total of 27 unchanged, since no round was played.
        Assert.Equal("27", Play.Digits(pc.AIIScore));
        Assert.Equal("32", Play.Digits(pc.AIIScore.Skip(2).ToArray()));
        runner.Do("click quit");
        Assert.True(Engine.Quit);
    }
}
