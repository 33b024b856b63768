/*
 * Runs the game from a console. Main loads the scene named or numbered by the first argument, "0"
 * (the title) by default, and exits with code 1 if no such scene exists. It then passes each line
 * read from standard input to Command until input ends or a script quits. The constructor
 * registers the eight scene builders with the engine. Command turns wait, press, hold, click and
 * show into frames run, keys held and button handlers called through the buttons list that the
 * builders fill.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's host part: loads a scene of the build list, runs frames and takes a player's typed
/// commands. Buttons and hold buttons are the host's: a name, an object of the scene and handlers.
/// </summary>
public partial class Runner
{
    /// <summary>
    /// The index in this array is the build index, so the order must match the builders in the
    /// constructor; Start takes either a name or its number.
    /// </summary>
    public static readonly string[] SceneNames = { "title", "video", "L1", "L2", "L3", "L4", "end", "pc_end" };
    /// <summary>
    /// Filled by the scene builders and cleared before each build; press gets true when a hold
    /// button goes down and false when it is released, while click buttons ignore the value.
    /// </summary>
    readonly List<(string name, GameObject obj, Action<bool> press, bool hold)> buttons = new List<(string, GameObject, Action<bool>, bool)>();

    public static void Main(string[] args)
    {
        Runner runner = new Runner();
        if (!runner.Start(args.Length > 0 ? args[0] : "0"))
        {
            Environment.Exit(1);
        }
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            runner.Command(line);
        }
    }

    public Runner()
    {
        Action[] builders = { Title, Video, L1, L2, L3, L4, End, PcEnd };
        for (int i = 0; i < builders.Length; i++)
        {
            // A copy made inside the loop, so each lambda keeps its own builder; capturing i
            // instead would give 8 by the time a scene is built.
            Action build = builders[i];
            Engine.Scenes[i] = () =>
            {
                // Drops the previous scene's buttons, whose objects the engine has already cleared
                // before calling this builder.
                buttons.Clear();
                build();
            };
        }
    }

    /// <summary>
    /// Loads the scene, by build index or name, and runs its first frame.
    /// </summary>
    public bool Start(string scene)
    {
        int i = Array.IndexOf(SceneNames, scene);
        // A name is tried first, then a number, so "L1" and "2" both give 2; a number with no
        // registered scene, such as "9" or "-1", is refused.
        if (i < 0 && !int.TryParse(scene, out i) || !Engine.Scenes.ContainsKey(i))
        {
            Console.WriteLine($"unknown scene: {scene}");
            return false;
        }
        // LoadScene only marks the scene; this Frame builds it and runs its Awake, Start and first
        // Update.
        SceneManager.LoadScene(i);
        Engine.Frame();
        return true;
    }

    public void Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Seconds become frames: "wait 1.5" runs 75 frames of 0.02 s. A malformed or negative time
        // falls through to the unknown command message.
        if (w.Length == 2 && w[0] == "wait" && Frames(w[1], out int frames))
        {
            Run(frames);
        }
        else if (w.Length == 2 && w[0] == "press")
        {
            if (Key(w[1], out KeyCode key))
            {
                // The key counts as down and as held for exactly one frame.
                Input.Press(key);
                Run(1);
                Input.Release(key);
            }
            else
            {
                Console.WriteLine($"unknown key: {w[1]}");
            }
        }
        else if (w.Length == 3 && w[0] == "hold" && Frames(w[2], out frames))
        {
            Hold(w[1], frames);
        }
        else if (w.Length == 2 && w[0] == "click")
        {
            // Only click buttons match here; a hold button has to be used with the hold command.
            Find(w[1], false)?.press(true);
        }
        else if (w.Length == 1 && w[0] == "show")
        {
            foreach (GameObject o in Engine.Objects.Where(o => o.transform.parent == null).ToList())
            {
                Show(o, "");
            }
        }
        else if (w.Length > 0)
        {
            Console.WriteLine($"unknown command: {line}");
        }
    }

    void Run(int frames)
    {
        for (int i = 0; i < frames && !Engine.Quit; i++)
        {
            Engine.Frame();
        }
    }

    void Hold(string name, int frames)
    {
        if (Key(name, out KeyCode key))
        {
            Input.Press(key);
            Run(frames);
            Input.Release(key);
            return;
        }
        var button = Find(name, true);
        if (button != null)
        {
            button.Value.press(true);
            Run(frames);
            button.Value.press(false);
        }
    }

    static bool Key(string name, out KeyCode key)
    {
        // TryParse also takes numbers, so "0" gives Space; IsDefined refuses numbers outside the
        // enum, such as "7".
        return Enum.TryParse(name, out key) && Enum.IsDefined(key);
    }

    static bool Frames(string seconds, out int frames)
    {
        bool ok = float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) && s >= 0;
        // Rounds to the nearest frame, so any time under 0.01 s gives 0 frames and the command
        // runs nothing.
        frames = ok ? (int)Math.Round(s / Engine.FrameTime) : 0;
        return ok;
    }

    /// <summary>
    /// The button of that name whose object is active in hierarchy; a hidden one can't be pressed.
    /// </summary>
    (string name, GameObject obj, Action<bool> press, bool hold)? Find(string name, bool hold)
    {
        var named = buttons.Where(b => b.name == name && b.hold == hold).ToList();
        if (named.Count == 0)
        {
            Console.WriteLine(hold ? $"unknown key or hold button: {name}" : $"unknown button: {name}");
            return null;
        }
        // Several buttons can share a name, as the two back buttons of the end scene do; the first
        // visible one wins.
        foreach (var b in named.Where(b => b.obj.activeInHierarchy))
        {
            return b;
        }
        Console.WriteLine($"{name} is not on the screen and can't be pressed");
        return null;
    }

    void Show(GameObject o, string indent)
    {
        if (!o.activeInHierarchy)
        {
            return;
        }
        string line = indent + o.name;
        Sprite sprite = o.GetComponent<SpriteRenderer>()?.sprite ?? o.GetComponent<Image>()?.sprite;
        if (sprite != null)
        {
            line += ": " + sprite.name;
        }
        if (buttons.Any(b => b.obj == o))
        {
            line += " [button]";
        }
        if (o.GetComponent<Collider>() != null)
        {
            line += " at " + o.transform.position;
        }
        Console.WriteLine(line);
        for (int i = 0; i < o.transform.childCount; i++)
        {
            Show(o.transform.GetChild(i).gameObject, indent + "  ");
        }
    }
}
