// Stand-in for Unity's 2D and 3D physics: bodies moved by velocity and gravity, 2D trigger contacts, raycasts against 3D boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Simplified physics: bodies of mass 1 take force and gravity each fixed step with no
    /// collision response, colliders are axis-aligned boxes or circles centred on their transform,
    /// and the only contact event is OnTriggerEnter2D between a body's collider and a bodiless one.
    /// </summary>
    public enum ForceMode { Force }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) => origin + direction * d;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest enabled collider of an active object whose box (x,y extent) the ray (along +z) goes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.PositiveInfinity;
            Collider.all.RemoveAll(c => c.destroyed);
            foreach (Collider c in Collider.all)
            {
                if (c.destroyed || !c.enabled || c.go.isAsset || !c.go.activeInHierarchy) continue;
                c.Box(out Vector3 centre, out Vector3 half);
                // d is the z gap from the origin to the box's near face, and it is used as the
                // distance along the ray, so hits are exact only for a ray along +z; Unity casts
                // in any direction against rotated colliders.
                float d = centre.z - half.z - ray.origin.z;
                Vector3 p = ray.GetPoint(Math.Max(d, 0));
                if (Math.Abs(p.x - centre.x) > half.x || Math.Abs(p.y - centre.y) > half.y) continue;
                if (d + 2 * half.z < 0 || d >= best) continue;
                best = d;
                hit = new RaycastHit { collider = c };
            }
            return hit.collider != null;
        }

        /// <summary>Moves the 3D bodies for one step.</summary>
        internal static void Step(float dt)
        {
            Rigidbody.all.RemoveAll(b => b.destroyed);
            foreach (Rigidbody b in Rigidbody.all.ToArray())
            {
                if (b.go.isAsset || !b.go.activeInHierarchy) { b.force = Vector3.zero; continue; }
                b.velocity += (b.force + (b.useGravity ? gravity : Vector3.zero)) * dt;
                b.force = Vector3.zero;
                b.transform.position += b.velocity * dt;
            }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Moves the 2D bodies for one step, then sends OnTriggerEnter2D (to both) when a body's collider comes to overlap a collider without a body, one of them a trigger.</summary>
        internal static void Step(float dt)
        {
            Rigidbody2D.all.RemoveAll(b => b.destroyed);
            Collider2D.all.RemoveAll(c => c.destroyed);
            var moving = new List<Rigidbody2D>();
            foreach (Rigidbody2D b in Rigidbody2D.all.ToArray())
            {
                if (b.go.isAsset || !b.go.activeInHierarchy) continue;
                moving.Add(b);
                b.velocity += (b.force + gravity) * dt;
                b.force = Vector2.zero;
                Vector3 p = b.transform.position;
                b.transform.position = new Vector3(p.x + b.velocity.x * dt, p.y + b.velocity.y * dt, p.z);
            }
            var statics = new List<Collider2D>();
            foreach (Collider2D o in Collider2D.all)
                if (o.enabled && !o.go.isAsset && o.go.activeInHierarchy && o.attachedRigidbody == null) statics.Add(o);
            var now = new HashSet<(Collider2D, Collider2D)>();
            var enter = new List<(Collider2D, Collider2D)>();
            // Unlike Unity, overlaps between two bodies, stay and exit events, and 3D triggers are
            // never reported.
            foreach (Rigidbody2D b in moving)
                foreach (Collider2D a in b.GetComponentsInChildren<Collider2D>())
                    if (a.enabled)
                        foreach (Collider2D o in statics)
                            if ((a.isTrigger || o.isTrigger) && a.Overlaps(o) && now.Add((a, o)) && !touching.Contains((a, o))) enter.Add((a, o));
            touching.Clear();
            touching.UnionWith(now);
            foreach ((Collider2D a, Collider2D o) in enter)
            {
                Send(a.go, o);
                Send(o.go, a);
            }
        }
        static void Send(GameObject go, Collider2D other)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour b && b.awoken) StandIn.Lifecycle.Call(b, b.hooks.Trigger2D, other);
        }
    }

    /// <summary>Mass 1: a force is the acceleration for the next step.</summary>
    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> all = new List<Rigidbody>();
        public Vector3 velocity;
        public bool useGravity = true;
        internal Vector3 force;
        internal override void Attached() { all.Add(this); }
        public void AddForce(Vector3 f, ForceMode mode) { force += f; }
    }

    /// <summary>Mass 1, gravity scale 1.</summary>
    public class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();
        public Vector2 velocity;
        internal Vector2 force;
        internal override void Attached() { all.Add(this); }
        public void AddForce(Vector2 f) { force += f; }
    }

    /// <summary>A box (unit size unless a BoxCollider) around the transform's position, scaled by its lossy scale.</summary>
    public class Collider : Behaviour
    {
        internal static readonly List<Collider> all = new List<Collider>();
        internal override void Attached() { all.Add(this); }
        internal virtual Vector3 Size => Vector3.one;
        internal void Box(out Vector3 centre, out Vector3 half)
        {
            Vector3 s = transform.lossyScale;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            centre = transform.position;
            half = Vector3.Scale(Size, s) / 2;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
    }

    /// <summary>In x,y: a box (unit size unless a BoxCollider2D) or a circle, at the transform's position, scaled by its lossy scale.</summary>
    public class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();
        public bool isTrigger;
        internal override void Attached() { all.Add(this); }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 Size => new Vector2(1, 1);
        internal Vector2 Scl { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal Vector2 Centre => transform.position;
        internal virtual float Radius => -1f;
        internal bool Overlaps(Collider2D o)
        {
            Vector2 a = Centre, b = o.Centre;
            float ra = Radius, rb = o.Radius;
            if (ra >= 0 && rb >= 0) return (a - b).magnitude <= ra + rb;
            if (ra >= 0 || rb >= 0)
            {
                Collider2D box = ra >= 0 ? o : this;
                Vector2 c = ra >= 0 ? a : b, bc = box.Centre, h = Vector2.Scale(box.Size, box.Scl) / 2;
                float dx = Math.Max(Math.Abs(c.x - bc.x) - h.x, 0), dy = Math.Max(Math.Abs(c.y - bc.y) - h.y, 0);
                return dx * dx + dy * dy <= Math.Max(ra, rb) * Math.Max(ra, rb);
            }
            Vector2 ha = Vector2.Scale(Size, Scl) / 2, hb = Vector2.Scale(o.Size, o.Scl) / 2;
            return Math.Abs(a.x - b.x) <= ha.x + hb.x && Math.Abs(a.y - b.y) <= ha.y + hb.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius * Math.Max(Scl.x, Scl.y);
    }
}
