// Stand-in for the Unity player loop: the frame (physics triggers, Start, Update, Invoke,
// coroutines, OnGUI, deferred Destroy, scene activation) and the host's controls over it
// (prefabs, scene building, input, prefs file). Not part of Unity's API: the host (start/) uses it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static int frame;
        internal static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static TextWriter Out = Console.Out;
        /// <summary>Sounds and effects that played, in order; the host empties it when it shows them.</summary>
        public static List<string> Played = new List<string>();
        public static bool QuitRequested;
        public static string ActiveScene { get; private set; }
        public static IEnumerable<GameObject> Live => objects.Where(g => g.activeInHierarchy);

        /// <summary>Forgets every object, pref and service state, as a new start of the player.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) DestroyNow(g);
            objects.Clear(); toDestroy.Clear(); loads.Clear(); Played.Clear();
            PlayerPrefs.data.Clear();
            frame = 0; Time.time = 0; QuitRequested = false; ActiveScene = null;
            Input.Clear();
            Physics2D.touching.Clear();
            GUILayout.click = null; GUILayout.shown.Clear();
            Random.InitState(Environment.TickCount);
            Advertisements.Advertisement.Reset();
            Purchasing.UnityPurchasing.Reset();
            Social.Reset();
            lock (Firebase.Analytics.FirebaseAnalytics.Recorded) Firebase.Analytics.FirebaseAnalytics.Recorded.Clear();
        }

        /// <summary>Marks an object tree as a prefab: kept out of the scene until instantiated.</summary>
        public static GameObject Prefab(GameObject go) { go.isPrefab = true; return go; }

        /// <summary>Unloads the scene (but what DontDestroyOnLoad kept) and builds the named one.</summary>
        public static void LoadNow(string scene)
        {
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.keep).ToList()) DestroyNow(g);
            toDestroy.Clear();
            ActiveScene = scene;
            building = true;
            try { SceneManager.scenes[scene](); }
            finally { building = false; }
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Wake(g);
        }

        public static void Frame()
        {
            frame++;
            Time.time = (float)(frame / 60.0);
            Physics2D.Triggers();
            var running = Behaviours().ToList();
            foreach (var b in running.Where(b => !b.started && b.on)) { b.started = true; Call(b, "Start"); }
            foreach (var b in running.Where(b => b.on)) Call(b, "Update");
            foreach (var b in objects.ToList().SelectMany(g => g.comps.OfType<MonoBehaviour>()))
                foreach (var i in b.invokes.Where(i => i.at <= Time.time + 1e-4).ToList())
                    if (!b.destroyed) { b.invokes.Remove(i); Call(b, i.method); }
            foreach (var b in Behaviours().ToList())
                foreach (var c in b.routines.ToList())
                    if (b.on && b.routines.Contains(c) && frame > c.frame && Time.time >= c.wakeAt - 1e-4) Step(b, c);
            GUILayout.drawn.Clear();
            foreach (var b in Behaviours().ToList()) Call(b, "OnGUI");
            GUILayout.shown = GUILayout.drawn.ToList();
            GUILayout.click = null;
            foreach (var g in toDestroy.ToList()) DestroyNow(g);
            toDestroy.Clear();
            var op = loads.FirstOrDefault(o => o.progress >= 0.9f && o.allowSceneActivation);
            // In this stub a load reaches 0.9 one frame after it starts, while Unity's progress
            // follows the real loading and then holds at 0.9.
            foreach (var o in loads) o.progress = Math.Max(o.progress, 0.9f);
            if (op != null)
            {
                loads.Clear();
                op.isDone = true;
                op.progress = 1;
                LoadNow(op.scene);
            }
            Input.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.SelectMany(g => g.comps.OfType<MonoBehaviour>()).Where(b => b.on && !b.destroyed);

        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var b in go.comps.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken && go.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
                if (!b.on && go.activeInHierarchy) { b.on = true; Call(b, "OnEnable"); }
            }
            foreach (var t in go.transform.children.ToList()) Wake(t.gameObject);
        }

        internal static void Sleep(GameObject go)
        {
            foreach (var b in go.comps.OfType<MonoBehaviour>()) { b.on = false; b.routines.Clear(); }
            foreach (var t in go.transform.children) if (t.gameObject.activeSelf) Sleep(t.gameObject);
        }

        static void DestroyNow(GameObject go)
        {
            foreach (var t in go.transform.children.ToList()) DestroyNow(t.gameObject);
            go.transform.Attach(null);
            go.destroyed = true;
            foreach (var c in go.comps)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) { b.on = false; b.routines.Clear(); b.invokes.Clear(); }
            }
            objects.Remove(go);
        }

        /// <summary>Advances a coroutine to its next yield; false once it has ended.</summary>
        internal static bool Step(MonoBehaviour b, Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            c.frame = frame;
            c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (!more) b.routines.Remove(c);
            return more;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Trigger(GameObject go, Collider2D other)
        {
            foreach (var b in go.comps.OfType<MonoBehaviour>().Where(b => b.on).ToList()) Call(b, "OnTriggerEnter2D", other);
        }

        /// <summary>Holds the left mouse button at a screen point (or releases it) for the next frame.</summary>
        public static void Mouse(bool held, Vector3 position)
        {
            Input.down = held && !Input.held;
            Input.held = held;
            Input.mousePosition = position;
        }

        public static void Key(KeyCode key) => Input.keys.Add(key);

        public static void LoadPrefs(string path)
        {
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                PlayerPrefs.data[line[0]] = line[1] == "i" ? int.Parse(line[2])
                    : line[1] == "f" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
        }

        public static void SavePrefs(string path) =>
            File.WriteAllLines(path, PlayerPrefs.data.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s")
                + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
    }

    public static class Time
    {
        /// <summary>
        /// This stub fixes it at one sixtieth of a second, whereas Unity measures each frame's real
        /// duration.
        /// </summary>
        public static float deltaTime => 1f / 60;
        /// <summary>
        /// Here time advances only with the frame count, at 60 frames per second, rather than by
        /// measured elapsed time as in Unity.
        /// </summary>
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static bool down, held;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only the left button (0) is modelled, so the right and middle buttons always read false
        /// here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        internal static void Clear() { down = false; keys.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields set to a fixed portrait size, whereas Unity's are read-only
        /// properties taken from the actual display.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static string identifier { get; set; } = "";
        /// <summary>
        /// This stub only logs the address, whereas Unity opens it with the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
        /// <summary>
        /// This stub only raises a flag for the host, whereas Unity closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogError(object message) => Engine.Out.WriteLine("Error: " + message);
        /// <summary>
        /// The body is empty in this stub, whereas Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Saved values, kept in memory; the host loads and saves them to a file.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> data = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => data[key] = value;
        public static void SetFloat(string key, float value) => data[key] = value;
        public static void SetString(string key, string value) => data[key] = value;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static int RandomRange(int min, int max) => Range(min, max);
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.txt beside the binaries as a TextAsset.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Any requested type other than TextAsset comes back null here, and only .txt files
            // are found, unlike Unity, which loads any asset type from its Resources folders.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } as T : null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    /// <summary>Art and sounds are blank placeholders that carry only their names.</summary>
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class Material : Object { public Material(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
}
