// Stand-in for the Unity engine: objects, components and transforms of the loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject with its components and children under parent, at the same local
        /// position.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.local = original.transform.local;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
            {
                copy.components.Add(c.Clone(copy));
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Instantiate(original.transform.GetChild(i).gameObject, copy.transform);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject can be destroyed here: a component makes the cast throw, while
            // Unity removes that component.
            Engine.destroys.Add(((GameObject)obj, Engine.Now + t));
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag here; Unity throws for a tag that the project does not
        /// define.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        /// <summary>
        /// A new object joins the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the engine's next Awake pass here, while Unity runs it at once when
            // the object is active.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }

        internal void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                m.Send(message, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone(GameObject owner)
        {
            // Fields are copied as they are, so references to the original's own children or
            // components still point at the original; Unity's Instantiate points them at the
            // copies.
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is MonoBehaviour m)
            {
                m.awoken = m.started = false;
            }
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the body at once up to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        /// <summary>
        /// The method is found by name; a value is passed only to a method that takes one.
        /// </summary>
        public void StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Find(methodName);
            object[] args = value == null ? new object[0] : new[] { value };
            if (m.GetParameters().Length != args.Length)
            {
                Debug.Log($"Coroutine {methodName} takes {m.GetParameters().Length} parameters, not {args.Length}: not started");
                return;
            }
            StartCoroutine((IEnumerator)m.Invoke(this, args));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StartCoroutine(Repeat(Find(methodName), time, repeatRate));
        }

        IEnumerator Repeat(MethodInfo m, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                m.Invoke(this, null);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        MethodInfo Find(string methodName)
        {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal void Send(string message, params object[] args)
        {
            MethodInfo m = Find(message);
            if (m != null)
            {
                Engine.Guard(() => m.Invoke(this, args));
            }
        }
    }

    /// <summary>
    /// Positions are world positions: a child keeps its offset from its parent and follows it.
    /// </summary>
    public class Transform : Component
    {
        internal Vector3 local;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Only the parent's position is added; Unity also applies the parent's rotation and
            // scale.
            get { return parent == null ? local : parent.position + local; }
            set { local = parent == null ? value : value - parent.position; }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public void Translate(float x, float y, float z)
        {
            local = local + new Vector3(x, y, z);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// x and y to two decimals; adding 0 turns a rounded -0 into 0.
        /// </summary>
        public override string ToString() => FormattableString.Invariant($"({Math.Round(x, 2) + 0.0}, {Math.Round(y, 2) + 0.0})");
    }
}
