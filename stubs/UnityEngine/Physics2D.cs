// Stand-in for the Unity engine: 2D bodies and colliders in screen space. Trigger events only:
// no gravity and no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 Center { get { return Engine.ScreenPoint(transform) + new Vector2(offset.x * transform.lossyScale.x, offset.y * transform.lossyScale.y); } }
        /// Half extents of the bounding box on screen.
        public abstract Vector2 Extents { get; }
        public abstract bool OverlapPoint(Vector2 p);
        internal abstract bool Overlaps(Collider2D other);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The radius is scaled by x only here, while Unity scales it by the larger of the absolute
        /// x and y scales.
        /// </summary>
        public float Radius { get { return radius * Math.Abs(transform.lossyScale.x); } }
        public override Vector2 Extents { get { return new Vector2(Radius, Radius); } }
        public override bool OverlapPoint(Vector2 p) { return Vector2.Distance(p, Center) <= Radius; }
        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c) return Vector2.Distance(Center, c.Center) < Radius + c.Radius;
            Vector2 e = other.Extents, oc = other.Center, cc = Center;
            float dx = Math.Max(Math.Abs(cc.x - oc.x) - e.x, 0), dy = Math.Max(Math.Abs(cc.y - oc.y) - e.y, 0);
            return dx * dx + dy * dy < Radius * Radius;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public override Vector2 Extents
        {
            // Rotation is ignored here, while Unity's box collider turns with its transform.
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
        public override bool OverlapPoint(Vector2 p)
        {
            Vector2 c = Center, e = Extents;
            return Math.Abs(p.x - c.x) <= e.x && Math.Abs(p.y - c.y) <= e.y;
        }
        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D) return other.Overlaps(this);
            Vector2 a = Center, b = other.Center, ea = Extents, eb = other.Extents;
            return Math.Abs(a.x - b.x) < ea.x + eb.x && Math.Abs(a.y - b.y) < ea.y + eb.y;
        }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Active()
        {
            var list = new List<Collider2D>();
            foreach (var (go, _) in Engine.Walk())
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled && !col.destroyed) list.Add(col);
            return list;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Active().FindAll(c => c.OverlapPoint(point)).ToArray();
        }

        /// Sends OnTriggerEnter2D / OnTriggerExit2D to both objects when a pair, one a trigger, starts or stops overlapping.
        internal static void Step()
        {
            List<Collider2D> all = Active();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Neither collider needs a Rigidbody2D here, unlike Unity, which sends trigger
                    // messages only when one of them has one.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var pair in now)
                if (!_touching.Contains(pair)) Send(pair, "OnTriggerEnter2D");
            foreach (var pair in _touching)
                if (!now.Contains(pair) && pair.Item1 != null && pair.Item2 != null) Send(pair, "OnTriggerExit2D");
            _touching.Clear();
            _touching.UnionWith(now);
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (Component c in pair.a.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Engine.Call(mb, message, pair.b);
            foreach (Component c in pair.b.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Engine.Call(mb, message, pair.a);
        }
    }
}
