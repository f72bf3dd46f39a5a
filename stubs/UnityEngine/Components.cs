// Stand-in for the Unity engine's components that hold state (SpriteRenderer, Canvas, Camera, Light,
// ParticleSystem, Animator, UI Text), its assets (Sprite, Texture2D, Font, Mesh, Material, Shader,
// RenderTexture), Resources and the small static services the scripts call. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// A blank placeholder is one unit square.
        /// </summary>
        public Bounds bounds { get; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class Texture2D : Object { }

    public class Font : Object { }

    public class Shader : Object { }

    public class Material : Object
    {
        public Shader shader;
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public readonly Dictionary<string, Vector2> vectors = new Dictionary<string, Vector2>();

        public Material(Shader shader) { this.shader = shader; }

        public void SetFloat(string n, float v) { floats[n] = v; }
        public void SetVector(string n, Vector2 v) { vectors[n] = v; }
    }

    public class RenderTexture : Object
    {
        public Color[] pixels;

        public RenderTexture(int width, int height, int depth) { pixels = new Color[width * height]; }
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies source into destination; the material bends no pixels here.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture destination, Material mat)
        {
            destination.pixels = (Color[])source.pixels.Clone();
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector2[] uv;
        public Vector2[] uv2;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public SpriteMaskInteraction maskInteraction;

        Bounds? customBounds;

        /// <summary>
        /// The sprite's box at the transform, unless custom world bounds were set.
        /// </summary>
        public Bounds bounds
        {
            get { return customBounds ?? new Bounds(transform.position, sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale)); }
            set { customBounds = value; }
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.objects)
                {
                    // Unlike Unity, whether the Camera component itself is enabled is not checked.
                    if (g.tag == "MainCamera" && !g.destroyed && g.activeInHierarchy && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
                }
                return null;
            }
        }

        /// <summary>
        /// The ray goes where the host points the mouse; Physics answers from that.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 screenPoint)
        {
            // screenPoint is ignored here. The ray always starts at the camera and points straight
            // down, whereas Unity casts it through the given screen point.
            return new Ray(transform.position, Vector3.up * -1);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play() { isPlaying = true; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime;

        public bool IsName(string n) { return state == n; }
    }

    /// <summary>
    /// Keeps the parameters it is given. A trigger listed in transitions leads to a state that
    /// lasts its clip length, then the animator goes back to its default state.
    /// </summary>
    public class Animator : Behaviour
    {
        public HashSet<string> triggers = new HashSet<string>();
        public Dictionary<string, float> floats = new Dictionary<string, float>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public Dictionary<string, (string state, float length)> transitions = new Dictionary<string, (string, float)>();
        public string state = "Default";
        float stateTime;
        float stateLength;

        public void SetTrigger(string n) { triggers.Add(n); }
        public void SetFloat(string n, float v) { floats[n] = v; }
        public void SetBool(string n, bool v) { bools[n] = v; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = stateLength > 0 ? stateTime / stateLength : 0 };
        }

        internal void tick(float dt)
        {
            foreach (string t in triggers)
            {
                if (transitions.TryGetValue(t, out var to))
                {
                    triggers.Remove(t);
                    state = to.state;
                    stateLength = to.length;
                    stateTime = 0;
                    return;
                }
            }
            stateTime += dt;
            if (stateLength > 0 && stateTime >= stateLength)
            {
                state = "Default";
                stateLength = 0;
            }
        }

        internal override Component cloneFor(GameObject owner)
        {
            Animator a = (Animator)base.cloneFor(owner);
            a.triggers = new HashSet<string>(triggers);
            a.floats = new Dictionary<string, float>(floats);
            a.bools = new Dictionary<string, bool>(bools);
            a.transitions = new Dictionary<string, (string, float)>(transitions);
            return a;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// A GameObject is a prefab the host registered, matched without regard to case; a
        /// Sprite, Texture2D or Font is a blank placeholder, the same one for the same path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (path == null) return null;
            string key = path.ToLowerInvariant();
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
            {
                return prefabs.TryGetValue(key, out GameObject g) ? g as T : null;
            }
            key = typeof(T).Name + ":" + key;
            if (!assets.TryGetValue(key, out Object a))
            {
                // A placeholder is made for any path, where Unity's Load gives null for an asset
                // that does not exist.
                a = (Object)Activator.CreateInstance(typeof(T));
                a.name = path.Substring(path.LastIndexOf('/') + 1);
                assets[key] = a;
            }
            return (T)a;
        }

        public static Object Load(string path) { return Load<Object>(path); }

        public static Object GetBuiltinResource(Type type, string path)
        {
            return type == typeof(Font) ? Load<Font>("builtin/" + path) : null;
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed sixtieth of a second here, whereas Unity reports the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static float fixedDeltaTime { get { return deltaTime; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here. In Unity these follow the actual window.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Cursor
    {
        public static Texture2D texture;

        /// <summary>
        /// The hotspot and mode are ignored, and only the texture is kept.
        /// </summary>
        public static void SetCursor(Texture2D t, Vector2 hotspot, CursorMode mode) { texture = t; }
    }

    public static class Application
    {
        public static int targetFrameRate;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string n)
        {
            // Only UI and Default are known here. Any other name gives -1, even where a Unity
            // project defines that layer.
            return n == "UI" ? 5 : n == "Default" ? 0 : -1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    }

    public enum CursorMode { Auto, ForceSoftware }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    [Flags]
    public enum HideFlags { None = 0, DontSave = 52, HideAndDontSave = 61 }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Font font;
        public Color color = Color.black;
        public TextAnchor alignment;
        public int fontSize = 14;
    }
}
