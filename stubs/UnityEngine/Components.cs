// Stand-in for the Unity engine's rendering, animation, effect, audio and immediate-mode GUI
// components. Nothing is drawn: each records what it was told, for the host to show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public List<Vector3> positions = new List<Vector3>();
        public bool useWorldSpace;
        public float startWidth, endWidth;

        public void SetVertexCount(int count)
        {
            while (positions.Count < count) positions.Add(Vector3.zero);
            positions.RemoveRange(count, positions.Count - count);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class Canvas : Component
    {
        public int sortingOrder;
    }

    /// <summary>Orthographic: screen pixels map to world units through position and size.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => Object.FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var p = transform.position;
            return new Vector3(p.x + (screen.x - Screen.width / 2f) * unit, p.y + (screen.y - Screen.height / 2f) * unit, 0);
        }
    }

    /// <summary>Records its state; the host may tie an animation event to a trigger.</summary>
    public class Animator : Component
    {
        public string state;
        public float normalizedTime;
        public List<string> triggers = new List<string>();
        public Dictionary<string, Action> events = new Dictionary<string, Action>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            if (events.TryGetValue(name, out var e)) e();
        }

        public void Play(string stateName) => Play(stateName, 0, 0);
        public void Play(string stateName, int layer, float time) { state = stateName; normalizedTime = time; }

        internal override Component Clone()
        {
            var a = (Animator)base.Clone();
            a.triggers = new List<string>();
            return a;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; Engine.Played.Add(gameObject.name); }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop, isPlaying;
        public void Play() { isPlaying = true; Engine.Played.Add(clip.name + (loop ? " (loop)" : "")); }
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => Engine.Played.Add(c.name);
    }

    /// <summary>Immediate-mode GUI: a button is true in the frame the host clicks its label.</summary>
    public static class GUILayout
    {
        internal static List<string> drawn = new List<string>();
        internal static string click;
        public static List<string> shown = new List<string>();

        public static bool Button(string text) { drawn.Add("[" + text + "]"); return text == click; }
        public static void Label(string text) => drawn.Add(text);

        /// <summary>Clicks a button shown in the last frame, in the next one; false if none is shown.</summary>
        public static bool Click(string text)
        {
            if (!shown.Contains("[" + text + "]")) return false;
            click = text;
            return true;
        }
    }
}
