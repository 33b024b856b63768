// Stand-in for the Unity engine: the frame loop that the host drives, with time, input, physics and
// scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the engine: the loaded scene's objects, the builders of the build list and
    /// one frame at a time.
    /// </summary>
    public static class Engine
    {
        public const double FrameTime = 0.02;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static bool Quit;
        internal static double Now;
        internal static int pendingScene = -1;
        internal static readonly List<(GameObject obj, double at)> destroys = new List<(GameObject, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double since, at;
        }

        /// <summary>
        /// A scene asked for by LoadScene is built at the start of the next frame, after the one
        /// that asked for it.
        /// </summary>
        public static void Frame()
        {
            if (pendingScene >= 0)
            {
                Objects.Clear();
                routines.Clear();
                destroys.Clear();
                touching.Clear();
                int i = pendingScene;
                pendingScene = -1;
                Scenes[i]();
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                b.Send("Awake");
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Physics((float)(FrameTime * Time.timeScale));
            }
            Send("Update");
            Now += FrameTime * Time.timeScale;
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (Now > r.since && Now >= r.at - 1e-6)
                {
                    Step(r);
                }
            }
            foreach (var d in destroys.Where(d => Now >= d.at - 1e-6).ToList())
            {
                destroys.Remove(d);
                d.obj.transform.SetParent(null);
                Remove(d.obj);
            }
            Input.down.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.since = Now;
            r.at = Now + (r.body.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        /// <summary>
        /// As in the engine, a script's exception is logged and the frame goes on.
        /// </summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                e = e.GetBaseException();
                Debug.Log($"{e.GetType().Name}: {e.Message}");
            }
        }

        static List<T> Live<T>() where T : Component
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.enabled && b.started && b.gameObject.activeInHierarchy)
                {
                    b.Send(message);
                }
            }
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            Objects.Remove(o);
            for (int i = 0; i < o.transform.childCount; i++)
            {
                Remove(o.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Gravity moves each rigidbody that no enabled Animator drives; colliders that begin to
        /// overlap, one of them a trigger, send OnTriggerEnter to both objects.
        /// </summary>
        static void Physics(float dt)
        {
            foreach (Rigidbody b in Live<Rigidbody>())
            {
                Animator a = b.GetComponent<Animator>();
                if (a != null && a.enabled)
                {
                    continue;
                }
                if (b.useGravity)
                {
                    b.velocity.y -= 9.81f * dt;
                }
                b.transform.position = b.transform.position + b.velocity * dt;
            }
            List<Collider> cs = Live<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
            {
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Unlike Unity, which also needs a Rigidbody on one of the two, any overlap
                    // with a trigger counts here, and only x and y are compared.
                    if ((a.isTrigger || b.isTrigger) && Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)) && !touching.Contains((b, a)))
                        {
                            a.gameObject.Send("OnTriggerEnter", b);
                            b.gameObject.Send("OnTriggerEnter", a);
                        }
                    }
                }
            }
            touching = now;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Scaled time: 0 freezes waits, repeating calls and physics, while Update still runs.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1f;
    }

    /// <summary>
    /// Only four keys exist here, unlike Unity's KeyCode, which names every key; the host accepts
    /// only these names.
    /// </summary>
    public enum KeyCode
    {
        Space,
        Backspace,
        LeftArrow,
        RightArrow
    }

    /// <summary>
    /// The host presses and releases keys; a key is down only in the first frame after its press.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void Press(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Here the folder lies under the working directory; in a Unity player it lies under the
        /// player's data folder.
        /// </summary>
        public static string streamingAssetsPath => Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");

        public static void Quit()
        {
            // Unity closes the player; here only the flag is set, and the host stops after its
            // current command.
            Engine.Quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }
    }
}
