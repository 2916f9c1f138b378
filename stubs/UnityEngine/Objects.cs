// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform and
// MonoBehaviour with coroutines and Invoke, behaving as Unity does in the ways the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject is queued for removal; a component passed here stays in place, unlike
        /// Unity, where Destroy removes that component.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go) Engine.toDestroy.Add(go);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var t = (o as Component)?.transform ?? ((GameObject)o).transform;
            while (t.parent is not null) t = t.parent;
            t.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).FirstOrDefault();

        /// <summary>Clones the object tree; references that pointed inside it point at the clone's parts.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            GameObject Clone(GameObject src, Transform p)
            {
                var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfF = src.activeSelfF };
                map[src] = go;
                map[src.transform] = go.transform;
                go.transform.Attach(p);
                go.transform.localPosition = src.transform.localPosition;
                go.transform.localScale = src.transform.localScale;
                go.transform.localEulerAngles = src.transform.localEulerAngles;
                foreach (var c in src.comps.Where(c => c is not Transform))
                {
                    var n = c.Clone();
                    n.gameObject = go;
                    go.comps.Add(n);
                    map[c] = n;
                    made.Add(n);
                }
                foreach (var child in src.transform.children.ToList()) Clone(child.gameObject, go.transform);
                return go;
            }
            var root = Clone((original as Component)?.gameObject ?? original as GameObject, parent);
            foreach (var c in made)
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                        else if (v is UnityEvent e) f.SetValue(c, e.Remap(map));
                    }
            Engine.Wake(root);
            return original is GameObject ? root as T : map[original] as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool activeSelfF = true, keep, isPrefab;
        internal List<Component> comps = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            comps.Add(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfF;
        public bool active { get => activeSelf; set => SetActive(value); }

        public bool activeInHierarchy =>
            !destroyed && activeSelfF && (transform.parent is null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfF) return;
            bool was = activeInHierarchy;
            activeSelfF = value;
            if (value) Engine.Wake(this);
            else if (was) Engine.Sleep(this);
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            comps.Add(c);
            Engine.Wake(this);
            return c;
        }

        public bool CompareTag(string t) => tag == t;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        /// <summary>
        /// Shallow-copies every field, private and unserialized ones too, so lists and arrays are
        /// shared with the original; Unity's Instantiate copies only serialized fields and gives
        /// the clone its own lists.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    /// <summary>Position only translates through the parent chain; rotation and scale stay local.</summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            var world = position;
            Attach(p);
            position = world;
        }

        internal void Attach(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal double wakeAt;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, on;
        internal List<Coroutine> routines = new List<Coroutine>();
        internal List<(double at, string method)> invokes = new List<(double, string)>();

        /// <summary>Runs to the first yield now; stops when the object is deactivated or destroyed.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{gameObject.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine };
            routines.Add(c);
            Engine.Step(this, c);
            return c;
        }

        public void StopAllCoroutines() => routines.Clear();

        /// <summary>Runs the named method after the delay, even while the object is inactive.</summary>
        public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, methodName));

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awoken = c.started = c.on = false;
            c.routines = new List<Coroutine>();
            c.invokes = new List<(double, string)>();
            return c;
        }
    }
}
