// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: only the members that src/ calls,
// and below them the host's part (Host), which plays the role of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }
    public enum RuntimePlatform { Android }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
        /// <summary>
        /// Unity waits until after the current Update loop before destroying; this stub marks the
        /// object destroyed and removes it at once.
        /// </summary>
        public static void Destroy(Object o) { Host.Destroy(o); }
        /// <summary>
        /// Unity also accepts a Component here and keeps its GameObject; this stub casts to
        /// GameObject, so a Component throws InvalidCastException.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public readonly Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeSelf && !Host.building) Host.Wake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public void SetActive(bool value)
        {
            bool was = activeSelf;
            activeSelf = value;
            if (value && !was && !Host.building)
                foreach (var c in components.ToList()) Host.Wake(c);
        }

        public void SendMessage(string methodName)
        {
            // Unity's default logs an error when no component has the method; here a missing
            // receiver is silently skipped.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Host.Send(b, methodName);
        }

        public static GameObject Find(string name) { return Host.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

        public void Invoke(string methodName, float time) { StartCoroutine(Host.Later(this, methodName, time)); }
    }

    // A box of the size that the host sets, centred on its transform.
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1) { return OverlapPointAll(point, layerMask).FirstOrDefault(); }

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = -1)
        {
            return Host.Enabled<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Host.Overlaps(c, point, new Vector2(0, 0)))
                .OrderBy(c => c.transform.position.z).ToArray();
        }
    }

    public static class Input
    {
        internal static Touch? finger;
        internal static KeyCode? key;
        public static int touchCount { get { return finger.HasValue ? 1 : 0; } }
        /// <summary>
        /// The index is ignored: this stub has a single finger.
        /// </summary>
        public static Touch GetTouch(int index) { return finger.Value; }
        public static bool GetKeyDown(KeyCode code) { return key == code; }
        /// <summary>
        /// The button number is ignored; the finger's Began frame stands for the press.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return finger.HasValue && finger.Value.phase == TouchPhase.Began; }
        public static Vector3 mousePosition { get { return finger.HasValue ? finger.Value.position : new Vector2(0, 0); } }
    }

    public class Camera : Behaviour
    {
        float? fixedAspect;
        public float aspect { get { return fixedAspect ?? (float)Screen.width / Screen.height; } set { fixedAspect = value; } }

        public static Camera main
        {
            get
            {
                // Unity returns the first enabled camera tagged MainCamera, or null when there is
                // none; this stub ignores tags and makes a new camera instead of giving null.
                return Host.Enabled<Camera>().FirstOrDefault() ?? new GameObject("Main Camera").AddComponent<Camera>();
            }
        }

        // One world unit is one pixel.
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout = -2;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>
        /// Always Android, whatever machine runs it.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void LoadLevel(int index) { Host.pending = index; }
        /// <summary>
        /// Neither opens a page nor quits the app: both only add to Host.Calls.
        /// </summary>
        public static void OpenURL(string url) { Host.Calls.Add("OpenURL " + url); }
        public static void Quit() { Host.Calls.Add("Quit"); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Unlike Unity, the values live only in this dictionary for the run, are never saved, and
        /// only ints are kept.
        /// </summary>
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static int GetInt(string key) { return ints.TryGetValue(key, out var v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool loop, isPlaying;
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// No sound is played; Play only sets isPlaying, and nothing in this stub clears it.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) { Host.Calls.Add(gameObject.name + " Animator " + name); }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public Vector2 contentOffset;
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and ignores the position and style; only the text is recorded.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Host.Labels.Add(text); }
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        /// <summary>
        /// Unity clamps or repeats coordinates that are out of range, by wrap mode; here an x past
        /// the width reads into the next row, and anything outside the array throws.
        /// </summary>
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }

        public void SetPixels(Color[] colors) { colors.CopyTo(pixels, 0); }
        /// <summary>
        /// Empty, where Unity uploads the pixels; GetPixel here reads the array directly, so
        /// changes show without it.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        /// <summary>
        /// The pivot and pixelsPerUnit are ignored.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    // The Java side of the phone: each call is recorded in Host.Calls.
    public class AndroidJavaObject
    {
        /// <summary>
        /// No Java runs; the call is only recorded with its arguments joined, so ("playSound", 0,
        /// false) becomes "playSound(0, False)".
        /// </summary>
        public void Call(string methodName, params object[] args) { Host.Calls.Add(methodName + "(" + string.Join(", ", args) + ")"); }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        // The one static that the game reads is UnityPlayer.currentActivity.
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
    }

    // The host's part, playing Unity's player: scenes by index, frames in Unity's order, the one finger and
    // the keys, and what the phone was asked to do.
    public static class Host
    {
        // What each scene index creates, as the inspector would set it; an index not given is an empty scene.
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        // URLs opened, Quit, Java calls, Chartboost and Animator triggers, in order.
        public static readonly List<string> Calls = new List<string>();
        // The GUI.Label texts drawn in the last frame.
        public static readonly List<string> Labels = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static int pending = -1;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public int frame;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frame;

        public static void Reset()
        {
            Scenes.Clear(); Calls.Clear(); Labels.Clear(); objects.Clear(); routines.Clear(); touching.Clear();
            PlayerPrefs.ints.Clear(); ChartBoostAndroid.cached.Clear();
            pending = -1; frame = 0; Input.finger = null; Input.key = null;
            Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0; Application.loadedLevel = 0;
            Screen.width = 1280; Screen.height = 720; Screen.sleepTimeout = -2; AudioListener.pause = false;
        }

        // An object of a scene at a point, with a 100 x 100 box collider and a script set as the inspector would.
        public static T Add<T>(string name, float x, float y, Action<T> set = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, y, 0);
            go.AddComponent<Collider2D>().size = new Vector2(100, 100);
            var c = go.AddComponent<T>();
            if (set != null) set(c);
            return c;
        }

        public static GameObject Hidden(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        // Destroys every object not kept by DontDestroyOnLoad, then builds the scene and wakes its objects.
        public static void Load(int index)
        {
            foreach (var o in objects.Where(o => !o.kept).ToList()) Destroy(o);
            pending = -1;
            Application.loadedLevel = index;
            int before = objects.Count;
            building = true;
            if (Scenes.TryGetValue(index, out var build)) build();
            building = false;
            foreach (var o in objects.Skip(before).ToList())
                if (o.activeSelf && !o.destroyed)
                    foreach (var c in o.components.ToList()) Wake(c);
        }

        // One frame of the given time: Start, Update, coroutines and Invoke timers, triggers, OnGUI, then a level load.
        public static void Frame(float seconds = 0.02f)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in Enabled<MonoBehaviour>())
                if (!b.started && IsLive(b)) { b.started = true; Send(b, "Start"); }
            foreach (var b in Enabled<MonoBehaviour>())
                if (IsLive(b)) Send(b, "Update");
            foreach (var r in routines.ToList())
            {
                if (!IsLive(r.owner)) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.resumeAt) Advance(r);
            }
            // Trigger messages come after Update and the coroutines here, whereas Unity's physics
            // step sends them before Update.
            Triggers();
            Labels.Clear();
            foreach (var b in Enabled<MonoBehaviour>())
                if (IsLive(b)) Send(b, "OnGUI");
            Input.key = null;
            if (pending >= 0) Load(pending);
        }

        // Puts the one finger at a screen point for one frame; it is gone after an Ended or Canceled frame.
        public static void Finger(float x, float y, TouchPhase phase)
        {
            Input.finger = new Touch { position = new Vector2(x, y), phase = phase };
            Frame();
            if (phase >= TouchPhase.Ended) Input.finger = null;
        }

        public static void Tap(float x, float y)
        {
            Finger(x, y, TouchPhase.Began);
            Finger(x, y, TouchPhase.Ended);
        }

        public static void Key(KeyCode code)
        {
            Input.key = code;
            Frame();
        }

        internal static void Wake(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (IsLive(b)) Send(b, "OnEnable");
        }

        // Calls a message method by name; one that returns IEnumerator runs as a coroutine.
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length
                && m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator steps)
                b.StartCoroutine(steps);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps, frame = frame };
            routines.Add(r);
            Advance(r);
        }

        internal static IEnumerator Later(MonoBehaviour b, string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(b, methodName);
        }

        static void Advance(Routine r)
        {
            if (!r.steps.MoveNext()) routines.Remove(r);
            else r.resumeAt = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
        }

        internal static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g) objects.Remove(g);
            else if (o is Component c) c.gameObject.components.Remove(c);
        }

        static bool IsLive(MonoBehaviour b)
        {
            return b.enabled && !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeSelf;
        }

        // The enabled components of a kind on active objects, in the order they were made.
        internal static List<T> Enabled<T>() where T : Behaviour
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).Where(c => c.enabled).ToList();
        }

        internal static bool Overlaps(Collider2D c, Vector2 centre, Vector2 size)
        {
            var p = c.transform.position;
            return Math.Abs(centre.x - p.x) * 2 <= c.size.x + size.x && Math.Abs(centre.y - p.y) * 2 <= c.size.y + size.y;
        }

        // OnTriggerEnter2D on both objects when two colliders begin to overlap.
        static void Triggers()
        {
            var cs = Enabled<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    var pair = (cs[i], cs[j]);
                    var p = cs[j].transform.position;
                    if (!Overlaps(cs[i], new Vector2(p.x, p.y), cs[j].size)) continue;
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    Enter(cs[i], cs[j]);
                    Enter(cs[j], cs[i]);
                }
            touching = now;
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (IsLive(b)) Send(b, "OnTriggerEnter2D", other);
        }
    }
}
