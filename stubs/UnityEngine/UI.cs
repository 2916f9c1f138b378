// Stand-in for the Unity engine's UI (UnityEngine.UI), events (UnityEngine.Events) and scene
// loading (UnityEngine.SceneManagement). The host registers each scene by name as a builder.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToList()) c(); }

        /// <summary>A copy whose calls on objects of a cloned tree go to the clone's objects.</summary>
        internal UnityEvent Remap(Dictionary<Object, Object> map) => new UnityEvent
        {
            calls = calls.Select(c => c.Target is Object o && map.TryGetValue(o, out var n)
                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), n, c.Method) : c).ToList()
        };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        public bool filled;
        public float fillAmount { get => fill; set { fill = value; filled = true; } }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class GridLayoutGroup : Component
    {
        public Vector2 cellSize;
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>The host's part: what building the named scene file would create.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string name) => Engine.loads.Add(new AsyncOperation { scene = name, progress = 0.9f });

        /// <summary>Loads in a frame; with allowSceneActivation false, progress stays at 0.9.</summary>
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            var op = new AsyncOperation { scene = name };
            Engine.loads.Add(op);
            return op;
        }
    }
}
