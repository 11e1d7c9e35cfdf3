// A plain stand-in of the Unity engine, not the engine: only the members that the game's scripts,
// the example and the tests call. Engine is the host's side: it builds and starts scenes and runs
// frames; the engine's messages (Awake, OnEnable, Start, Update, Invoke) are called by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> Build;
        public static List<GameObject> Roots = new List<GameObject>();
        internal static string pending;
        internal static bool running;
        static List<(MonoBehaviour c, string method, float due)> timers = new List<(MonoBehaviour, string, float)>();

        /// <summary>Swaps the scene: the old objects go, the host builds the named one, then it starts.</summary>
        public static void Load(string scene)
        {
            running = false;
            Roots.Clear();
            timers.Clear();
            Build(scene);
            running = true;
            foreach (GameObject root in Roots.ToList()) Refresh(root);
        }

        public static void Frame(float dt = 0.1f)
        {
            if (pending != null)
            {
                string scene = pending;
                pending = null;
                Load(scene);
            }
            Time.time += dt * Time.timeScale;
            List<MonoBehaviour> live = All<MonoBehaviour>().Where(c => c.live).ToList();
            foreach (MonoBehaviour c in live.Where(c => c.live && !c.started)) { c.started = true; Send(c, "Start"); }
            foreach (MonoBehaviour c in live.Where(c => c.live)) Send(c, "Update");
            foreach (var t in timers.Where(t => t.due <= Time.time + 1e-4f).ToList())
            {
                timers.Remove(t);
                Send(t.c, t.method);
            }
        }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 10); i++) Frame();
        }

        /// <summary>Components of type T in the scene, in tree order; inactive ones too.</summary>
        public static IEnumerable<T> All<T>(bool activeOnly = false)
        {
            return Roots.ToList().SelectMany(r => Tree(r, activeOnly)).SelectMany(g => g.components).OfType<T>();
        }

        static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.activeSelf) return Enumerable.Empty<GameObject>();
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject, activeOnly)));
        }

        internal static void Invoke(MonoBehaviour c, string method, float delay)
        {
            timers.Add((c, method, Time.time + delay));
        }

        /// <summary>Calls Awake and OnEnable on what became active in the hierarchy.</summary>
        internal static void Refresh(GameObject g)
        {
            if (!running) return;
            foreach (MonoBehaviour c in Tree(g, false).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                bool active = c.gameObject.activeInHierarchy;
                if (active && !c.live)
                {
                    c.live = true;
                    if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
                    if (c.live) Send(c, "OnEnable");
                }
                else if (!active)
                {
                    c.live = false;
                }
            }
        }

        internal static void Send(MonoBehaviour c, string message)
        {
            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { m?.Invoke(c, null); }
            catch (TargetInvocationException e) { Console.WriteLine("error in " + c.GetType().Name + "." + message + ": " + e.InnerException.Message); }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only null counts as false here, whereas in Unity an object that has been destroyed also
        /// tests false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.All<T>(true).ToArray();

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Unity's constructor takes a name and component types. Here the second argument sets the
        /// parent and the third gives a RectTransform in place of a Transform.
        /// </summary>
        public GameObject(string name, Transform parent = null, bool rect = false)
        {
            this.name = name;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            transform.name = name;
            components.Add(transform);
            Engine.Roots.Add(this);
            if (parent != null) transform.parent = parent;
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, while Unity sends both at once when the object is
            // active. A component added after the scene has started stays out of the frames until
            // its object is switched off and on again.
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, live, started;
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition, localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position, but this one keeps localPosition, so
            // the world position moves by the new parent's position.
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.Roots.Remove(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Engine.Roots.Add(gameObject);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // World values add the parents' local ones: the stand-in has no rotation or scale maths.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Prints plain numbers such as (0, 0, -6), where Unity prints fixed decimals.
        /// </summary>
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color cyan => new Color(0, 1, 1);
        public static Color magenta => new Color(1, 0, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
        /// <summary>
        /// Drops trailing zeros, giving RGBA(1, 0.5, 0, 1), where Unity prints three fixed
        /// decimals.
        /// </summary>
        public override string ToString() => $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})";
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
    }

    /// <summary>Ints and strings, kept as text in PlayerPrefs.txt in the working directory.</summary>
    public static class PlayerPrefs
    {
        public const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => int.TryParse(GetString(key), out int v) ? v : 0;
        public static string GetString(string key) => Prefs.TryGetValue(key, out string v) ? v : "";
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            // Each change is written to the file at once, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or until the application quits.
            Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Save() => System.IO.File.WriteAllLines(File, Prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HideInInspector : Attribute { }
    public class Collider : Component { }
    public class AudioSource : Component { public float volume = 1f; }
    public class Material : Object { public Color color = Color.white; }
    public class MeshRenderer : Component { public Material sharedMaterial; }
    public class Sprite : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; }
    public class Font : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; public Font font; }
    public class Image : Component { public Color color = Color.white; }
    public class Button : Component { }
    public class ToggleGroup : Component { }

    /// <summary>Turning one on turns off the other toggles of its group.</summary>
    public class Toggle : Component
    {
        public ToggleGroup group;
        bool on;

        public bool isOn
        {
            get => on;
            set
            {
                if (value && group != null)
                    foreach (Toggle t in Engine.All<Toggle>().Where(t => t.group == group)) t.on = false;
                on = value;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The swap happens at the start of the next frame, as in the engine.</summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
