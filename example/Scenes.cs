/*
 * Builds each scene of the build list in code. A builder creates GameObjects, which join the
 * engine's object list as they are made, and adds the game's scripts to them. It points the
 * scripts' fields at these objects and at named sprites. It then registers named buttons in the
 * shared buttons list, whose handlers call the scripts' methods. The engine runs a builder at the
 * start of a frame, so the scripts' Awake and Start follow in that same frame. A button under an
 * inactive object stays unpressable until a script shows its parent. Levels 2 to 5 share Level for
 * their HUD, start screen and end screen.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The scenes of the build list, built in code: the objects that a scene file would hold, with the
/// scripts' inspector fields set. Sprites are named blank placeholders.
/// </summary>
public partial class Runner
{
    void Title()
    {
        Student student = Make<Student>("Student");
        SceneController scenes = Make<SceneController>("SceneController");
        Button("student", null, student.studentButton);
        // The scene changes run the build list in order: title to video (1), each level to the
        // next, the end scene to pc_end (7), and the last two scenes back to the title (0).
        Button("start", null, () => scenes.SceneChange(1));
    }

    void Video()
    {
        VideoController video = Make<VideoController>("VideoController");
        SceneController scenes = Make<SceneController>("SceneController");
        video.videoName = "intro.mp4";
        video.sceneID = 2;
        video.video_Time = 10;
        video.time_Int = 1;
        video.Video_Object = Make("Video_Object");
        video.SceneVideo = video.Video_Object.AddComponent<VideoPlayer>();
        video.SceneButton = Button("next", null, () => scenes.SceneChange(2));
        // Starts hidden, so clicking "next" reports that it is not on the screen until the script
        // activates it.
        video.SceneButton.SetActive(false);
    }

    /// <summary>
    /// The level frame of scenes 2 to 5: the HUD, the start screen, whose `start` shows the HUD,
    /// starts the countdown and then the round's own start, and the end screen, whose `next` goes
    /// to the next scene.
    /// </summary>
    UI_Manager Level(int time, int allQA, int next, Action start = null)
    {
        UI_Manager ui = Make<UI_Manager>("UI_Manager");
        SceneController scenes = Make<SceneController>("SceneController");
        GameObject hud = Make("HUD");
        // The HUD is the level's only UI_Object; the o, x, left and right controls of the levels
        // hang under it, so they can be pressed only while it is active.
        ui.UI_Object = new[] { hud };
        ui.ui_time = Images("ui_time", 2, hud);
        ui.ui_Score = Images("ui_Score", 2, hud);
        ui.Start_UI = Make("Start_UI");
        ui.All_Score = Images("All_Score", 2, ui.Start_UI);
        // The end screen starts inactive, so its "next" cannot be pressed until the screen shows.
        ui.End_UI = Make("End_UI", null, false);
        ui.Endui_Score = Images("Endui_Score", 2, ui.End_UI);
        // Ten sprites named "0" to "9".
        ui.mathImage = Sprites("", 10);
        // Five music objects; only the first starts active.
        ui.musicObject = Enumerable.Range(0, 5).Select(i => Make($"music[{i}]", null, i == 0)).ToArray();
        ui.time_Int = 1;
        ui.ui_SceneTime = time;
        ui.All_QA = allQA;
        Button("start", ui.Start_UI, () =>
        {
            ui.UI_Show();
            ui.TimeStart();
            start?.Invoke();
        });
        Button("next", ui.End_UI, () =>
        {
            // The score is handed on before the scene change is requested; the new scene is built
            // only at the next frame.
            ui.GameScore();
            scenes.SceneChange(next);
        });
        return ui;
    }

    void L1()
    {
        UI_Manager ui = Level(60, 11, 3);
        GameController_web game = Make<GameController_web>("GameController_web");
        // One entry per option; eleven, matching the level's allQA of 11. Only option 0 starts
        // active.
        bool[] answers = { true, false, true, true, false, true, false, false, true, false, true };
        game.Options = new GameObject[answers.Length];
        for (int i = 0; i < answers.Length; i++)
        {
            AnswerBool option = Make<AnswerBool>($"option{i}", null, i == 0);
            option.ID = i;
            option.Answer = answers[i];
            // With an enabled Animator beside it, the engine's physics leaves this Rigidbody where
            // it is.
            option.gameObject.AddComponent<Animator>();
            option.gameObject.AddComponent<Rigidbody>();
            game.Options[i] = option.gameObject;
        }
        game.XText = Sprites("XText", answers.Length);
        game.roopeAnim = Make<Animator>("rope");
        // The rope and its Animator are the same object.
        game.rope = game.roopeAnim.gameObject;
        game.room = Make("room");
        game.backAnim = new[] { Make<Animator>("back[0]"), Make<Animator>("back[1]") };
        game.TextObject = Make<SpriteRenderer>("TextObject").gameObject;
        game.I_Manager = ui;
        // The inactive holder keeps the prefabs and their Boom scripts from running; Instantiate
        // copies the prefab's own active flag, so a clone is live under an active parent.
        GameObject prefabs = Make("prefabs", null, false);
        game.AddScoreOb = Prefab("AddScoreOb", prefabs);
        game.stick = Prefab("stick", prefabs);
        game.QA_Num = Make<QANnum>("main");
        game.QA_Num.main = game.QA_Num.gameObject;
        game.QA_Num.manager = ui;
        game.QA_Num.QA_ID = Images("QA_ID", 2, game.QA_Num.main);
        Button("o", ui.UI_Object[0], game.O_Space);
        Button("x", ui.UI_Object[0], game.X_Backspace);
    }

    void L2()
    {
        // Declared before Level so that the start lambda can refer to it; the lambda runs only
        // when start is clicked, long after game is assigned below.
        L2Controller game = null;
        UI_Manager ui = Level(30, 11, 4, () => game.GameStart_L2());
        game = Make<L2Controller>("L2Controller");
        game.ui_Manager = ui;
        game.speed = 1;
        game.triggerController = Make<TriggerController>("Player");
        game.triggerController.l2Controller = game;
        game.triggerController.ui_Manager = ui;
        game.Player = game.triggerController.gameObject;
        game.Player.transform.position = new Vector3(0f, -0.6f, 0f);
        // A trigger 2 wide around the player: an item 1 wide and 1 high meets it when their x
        // differ by less than 1.5 and their y by less than 1.
        Box(game.Player, true, 2f);
        game.Q1OptionObject = Items("q1", "OXOOXOXO");
        // Each string has eight letters, giving eight items per question, O or X in that order.
        game.Q2OptionObject = Items("q2", "OOXOOXOO");
        GameObject floor = Make<floor>("floor").gameObject;
        floor.transform.position = new Vector3(0f, -4f, 0f);
        // A trigger 40 wide at y -4, so a falling item meets it once its y drops below -3.
        Box(floor, true, 40f);
        GameObject prefabs = Make("prefabs", null, false);
        game.boom = Prefab("boom", prefabs);
        game.AddScore = Prefab("AddScore", prefabs);
        game.boomTranform = Make("boomTranform");
        game.showTr = Make<SpriteRenderer>("showTr").gameObject;
        game.UIQ = Enumerable.Range(0, 3).Select(i => Make($"UIQ[{i}]", null, false)).ToArray();
        // Hold buttons are added directly: LMoveBo and RMoveBo get true when the hold starts and
        // false when it ends.
        buttons.Add(("left", Make("left", ui.UI_Object[0]), game.LMoveBo, true));
        buttons.Add(("right", Make("right", ui.UI_Object[0]), game.RMoveBo, true));
    }

    /// <summary>
    /// Falling items of one question, inactive at y 5 and spread over x -6 to 6; O is tagged L2O and
    /// X L2X.
    /// </summary>
    static GameObject[] Items(string name, string tags)
    {
        GameObject[] items = new GameObject[tags.Length];
        for (int i = 0; i < tags.Length; i++)
        {
            // An item is named, and its sprite labelled, as for example "q1-0-O".
            string item = $"{name}-{i}-{tags[i]}";
            items[i] = Make<SpriteRenderer>(item, null, false).gameObject;
            items[i].GetComponent<SpriteRenderer>().sprite = new Sprite(item);
            items[i].tag = "L2" + tags[i];
            // With 8 items the step is 12/7, so item 0 sits at x -6 and item 7 at x 6.
            items[i].transform.position = new Vector3(-6f + 12f * i / (tags.Length - 1), 5f, 0f);
            // No Animator here, so gravity pulls the item down once a script activates it. Its box
            // is not a trigger and meets only the player's or the floor's trigger.
            items[i].AddComponent<Rigidbody>();
            Box(items[i], false, 1f);
        }
        return items;
    }

    static void Box(GameObject o, bool trigger, float width)
    {
        Collider box = o.AddComponent<Collider>();
        box.isTrigger = trigger;
        // Width sets only x; the box is 1 high and 1 deep.
        box.size = new Vector3(width, 1f, 1f);
    }

    void L3()
    {
        // A 90 s level with 3 questions that leads to scene 5.
        UI_Manager ui = Level(90, 3, 5);
        L3Controller game = Make<L3Controller>("L3Controller");
        game.uI_int = ui;
        game.cap2 = Sprites("cap", "cap-open");
        game.CapObject = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            game.CapObject[i] = Make<Animator>($"cap[{i}]").gameObject;
            // Each cap gets a child lid showing the closed cap sprite, cap2[0].
            Make<SpriteRenderer>("lid", game.CapObject[i]).sprite = game.cap2[0];
        }
        game.UI_Image = new[] { Make("UI_Image[0]"), Make("UI_Image[1]") };
        game.Npc = Enumerable.Range(0, 4).Select(i => Make($"Npc[{i}]", null, false)).ToArray();
        game.CapsAnimator = Make<Animator>("CapsAnimator", null, false).gameObject;
        // The four cap buttons hang under this inactive object and can be pressed only after the
        // script activates it.
        game.AnswerButton = Make("AnswerButton", null, false);
        for (int i = 0; i < 4; i++)
        {
            // A per-iteration copy, so each button passes its own cap; capturing i would make
            // every button pass 4.
            int cap = i;
            Button($"cap{i}", game.AnswerButton, () => game.AnswerPlayer(cap));
        }
        game.InstTranfrom = Make("InstTranfrom");
        GameObject prefabs = Make("prefabs", null, false);
        // Index 0 is the right mark, index 1 the wrong one.
        game.AnswerPrefab = new[] { Prefab("right", prefabs), Prefab("wrong", prefabs) };
        game.L3_addScore = Prefab("L3_addScore", prefabs);
        game.UI_round = Make<Image>("UI_round").gameObject;
        game.round = Sprites("round", 3);
        // Three values, as many as the round sprites and the level's 3 questions.
        game.AnswerInt = new[] { 3, 0, 1 };
    }

    void L4()
    {
        UI_Manager ui = Level(60, 7, 6);
        L4Controller game = Make<L4Controller>("L4Controller");
        game.I_Manager = ui;
        game.holeObjects = new GameObject[10];
        game.AnButton = new GameObject[10];
        // A press on one of these six holes passes true; a press on holes 3, 5, 7 and 8 passes
        // false.
        int[] oHoles = { 0, 1, 2, 4, 6, 9 };
        for (int i = 0; i < 10; i++)
        {
            int hole = i;
            game.holeObjects[i] = Make<Animator>($"hole[{i}]").gameObject;
            Make<SpriteRenderer>("item", game.holeObjects[i], false);
            // Hole buttons have no parent, so they can be pressed at any time. Each press gives
            // the script the hole's number before the answer.
            game.AnButton[i] = Button($"hole{i}", null, () =>
            {
                game.ObjectID(hole);
                game.AnswerButton(oHoles.Contains(hole));
            });
        }
        GameObject prefabs = Make("prefabs", null, false);
        game.hit = Prefab("hit", prefabs);
        game.L4_ScoreObject = new[] { Prefab("L4_ScoreObject", prefabs) };
        game.OQ_Sprite = Sprites("O", 3);
        game.XQ_Sprite = Sprites("X", 6);
        game.UIG = Make("UIG");
    }

    void End()
    {
        EndSceneCotroller end = Make<EndSceneCotroller>("EndSceneCotroller");
        SceneController scenes = Make<SceneController>("SceneController");
        // UI_Object indices follow this array: 0 intro, 1 consent, 2 declined, 3 and 4 the two
        // forms, 5 done.
        string[] steps = { "intro", "consent", "declined", "student-form", "other-form", "done" };
        end.UI_Object = steps.Select(s => Make(s)).ToArray();
        end.ui_Score = Images("ui_Score", 4, null);
        end.mathImage = Sprites("", 10);
        end.titleUI = Sprites("title-student", "title-other");
        end.titleImage = Make<Image>("titleImage").gameObject;
        end.gObutton = Button("go", null, () => scenes.SceneChange(7));
        GameObject consent = end.UI_Object[1];
        end.agreeImage = Make("agreeImage", consent);
        Button("next", end.UI_Object[0], () => end.Next_step(1));
        Button("agree", consent, () => end.AgreeButton(true));
        Button("ok", consent, end.AgreeOrNot);
        Button("back", consent, () => end.Up_step(1));
        // Two buttons are named back; Find picks the first visible one, so the step that is
        // showing decides which Up_step runs.
        Button("back", end.UI_Object[2], () => end.Up_step(2));
        // Skip(3).Take(2) picks the two form steps; each gets two input fields and its own send
        // button.
        foreach (GameObject form in end.UI_Object.Skip(3).Take(2))
        {
            Make<WebGLNativeInputField>("field[0]", form);
            Make<WebGLNativeInputField>("field[1]", form);
            Button("send", form, end.Fill_In_OK);
        }
        Button("again", end.UI_Object[5], () =>
        {
            // The score is reset before the title is requested.
            scenes.ScoreRetrun();
            scenes.SceneChange(0);
        });
    }

    void PcEnd()
    {
        PC_end end = Make<PC_end>("PC_end");
        SceneController scenes = Make<SceneController>("SceneController");
        end.AIIScore = Images("AIIScore", 4, null);
        end.mathImage = Sprites("", 10);
        end.Score_int = 32;
        Button("quit", null, end.QuitGame);
        Button("again", null, () =>
        {
            scenes.ScoreRetrun();
            scenes.SceneChange(0);
        });
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        // A null parent leaves the object at the root; the GameObject constructor has already
        // added it to the scene being built.
        o.transform.SetParent(parent?.transform);
        // An inactive object also hides its children, since activeness is checked up the
        // hierarchy.
        o.SetActive(active);
        return o;
    }

    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    GameObject Button(string name, GameObject parent, Action click)
    {
        GameObject o = Make(name, parent);
        // Click handlers ignore the pressed flag.
        buttons.Add((name, o, _ => click(), false));
        return o;
    }

    /// <summary>
    /// A prefab lies under an inactive holder; Boom removes each clone after its lifetime.
    /// </summary>
    static GameObject Prefab(string name, GameObject holder)
    {
        return Make<Boom>(name, holder).gameObject;
    }

    static Sprite[] Sprites(string name, int count)
    {
        // Names end in the index, as "X0" to "X5"; an empty name gives "0" to "9".
        return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
    }

    static Sprite[] Sprites(params string[] names)
    {
        return names.Select(n => new Sprite(n)).ToArray();
    }

    static Image[] Images(string name, int count, GameObject parent)
    {
        // Objects are named with the index in brackets, as "ui_time[0]" and "ui_time[1]".
        return Enumerable.Range(0, count).Select(i => Make<Image>($"{name}[{i}]", parent)).ToArray();
    }
}
