// Stand-in for the Unity engine: the components that the scripts use, each doing its work in the
// plainest way. Sprites are named blank placeholders; no animation, video or sound plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the parameters that the scripts set; while enabled it holds its rigidbody still.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;

        public bool GetBool(string name) => GetInteger(name) != 0;

        public void SetInteger(string name, int value) => values[name] = value;

        public int GetInteger(string name) => values.TryGetValue(name, out int v) ? v : 0;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
    }

    /// <summary>
    /// A box of the given size around the object's position.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public string url;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
    }
}
