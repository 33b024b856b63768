/*
 * Tests of the title and intro video scenes, and of how the runner treats input it does not know.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleStartsTheVideoWithTheStudentFlagOnlyAfterStudent()
    {
        Runner runner = Play.Start("title");
        // Clicking student before start sets the flag carried into the video.
        runner.Do("click student\nclick start\nwait 0.1");
        Assert.NotNull(Play.Find<VideoController>());
        Assert.True(ScoreEnd.Student);

        // A flag that is already true is cleared when start is clicked without student.
        runner = Play.Start("title", 0, true);
        runner.Do("click start\nwait 0.1");
        Assert.NotNull(Play.Find<VideoController>());
        Assert.False(ScoreEnd.Student);
    }

    [Fact]
    public void VideoShowsNextAfterItsCountdownAndLoadsScene2ByItself()
    {
        Runner runner = Play.Start("video");
        // The video URL is intro.mp4 under StreamingAssets in the current directory.
        Assert.Equal(Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets", "intro.mp4"), Play.Find<UnityEngine.Video.VideoPlayer>().url);
        // At 9.5 seconds next is refused with a message. At 10.5 seconds it prints nothing and
        // loads the balloon level.
        Assert.Contains("can't be pressed", runner.Do("wait 9.5\nclick next\nwait 0.1"));
        Assert.NotNull(Play.Find<VideoController>());
        Assert.Equal("", runner.Do("wait 1\nclick next\nwait 0.1"));
        Assert.NotNull(Play.Find<GameController_web>());

        runner = Play.Start("video");
        // With no click, the video scene changes on its own between 19.9 and 20.1 seconds.
        runner.Do("wait 19.9");
        Assert.NotNull(Play.Find<VideoController>());
        runner.Do("wait 0.2");
        Assert.NotNull(Play.Find<GameController_web>());
    }

    [Fact]
    public void UnknownCommandsKeysButtonsAndScenesSayOneLineAndTheRunGoesOn()
    {
        Runner runner = Play.Start("title");
        string output = runner.Do("jump\npress Enter\nclick play\nhold up 1\nwait 0.1");
        // Each of the four unknown lines prints one line, wait prints nothing, and the title scene
        // stays loaded.
        Assert.Equal(4, output.Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Length);
        Assert.NotNull(Play.Find<Student>());
        // An unknown scene name makes Start return false.
        Assert.False(new Runner().Start("credits"));
    }
}
