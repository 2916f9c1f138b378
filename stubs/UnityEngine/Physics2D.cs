// Stand-in for the Unity engine's 2D physics: axis-aligned box colliders, raycasts against the
// layers of a mask, and OnTriggerEnter2D when two colliders (one a trigger) begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>Its world size is size times the object's local scale.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Ignores rotation, so the box never turns, unlike Unity, where a BoxCollider2D rotates
        /// with its transform.
        /// </summary>
        internal (Vector2 min, Vector2 max) Bounds()
        {
            var p = transform.position;
            var s = transform.localScale;
            var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            return (new Vector2(p.x - half.x, p.y - half.y), new Vector2(p.x + half.x, p.y + half.y));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider is not null;
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Colliders() => Engine.Live.SelectMany(g => g.comps.OfType<BoxCollider2D>()).ToList();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D { distance = float.MaxValue };
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var (min, max) = c.Bounds();
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far)
                    && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far) && near < best.distance)
                    best = new RaycastHit2D { collider = c, distance = near };
            }
            return best;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }

        internal static void Triggers()
        {
            var all = Colliders();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    var (a, b) = (all[i], all[j]);
                    // Any overlap with a trigger fires here with no Rigidbody2D involved, unlike
                    // Unity, which sends trigger messages only when one of the two colliders has a
                    // Rigidbody2D.
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
                    var (amin, amax) = a.Bounds();
                    var (bmin, bmax) = b.Bounds();
                    if (amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && now.Add((a, b)) && !touching.Contains((a, b)))
                        entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Engine.Trigger(a.gameObject, b);
                Engine.Trigger(b.gameObject, a);
            }
        }
    }
}
