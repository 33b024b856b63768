using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example's runner as a player would, from a freshly started engine.
/// </summary>
static class Play
{
    public static Runner Start(string scene, int endScore = 0, bool student = false)
    {
        Time.timeScale = 1;
        Engine.Quit = false;
        ScoreEnd.endScore = endScore;
        ScoreEnd.Student = student;
        Runner runner = new Runner();
        Assert.True(runner.Start(scene));
        return runner;
    }

    /// <summary>
    /// Runs the commands, one a line, and returns what the run printed.
    /// </summary>
    public static string Do(this Runner runner, string commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in commands.Split('\n'))
            {
                runner.Command(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static T Find<T>() where T : Component
    {
        return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// A digit pair as it reads, tens then ones.
    /// </summary>
    public static string Digits(UnityEngine.UI.Image[] pair)
    {
        return pair[1].sprite.name + pair[0].sprite.name;
    }
}
