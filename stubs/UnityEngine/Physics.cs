// Stand-in for the game engine (UnityEngine): 2D boxes, ray casts and a body that only records forces.
// Nothing falls or flies; trigger overlaps are found by the engine loop each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 Min { get { return (Vector2)transform.position + offset - size * 0.5f; } }
        internal Vector2 Max { get { return (Vector2)transform.position + offset + size * 0.5f; } }

        internal bool Overlaps(Collider2D other)
        {
            return Min.x <= other.Max.x && other.Min.x <= Max.x && Min.y <= other.Max.y && other.Min.y <= Max.y;
        }

        /// <summary>The distance along the ray where it enters the box (0 when it starts inside), or -1.</summary>
        internal float Enter(Vector2 origin, Vector2 direction, float length)
        {
            float near = 0f, far = length;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y };
            float[] min = { Min.x, Min.y }, max = { Max.x, Max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1f;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>Every active collider the segment touches, nearest first, the one it starts in included.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Engine.Find<Collider2D>())
            {
                float at = c.enabled ? c.Enter(origin, direction, distance) : -1f;
                if (at >= 0f)
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = at });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 force;

        public void AddForce(Vector2 f)
        {
            force = force + f;
        }
    }
}
