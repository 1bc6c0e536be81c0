// Plain stand-in for the Unity engine's physics (Rigidbody2D, RigidbodyType2D, Rigidbody, Collider2D,
// BoxCollider2D, Collider, BoxCollider, Collision2D, RaycastHit2D, RaycastHit, Joint2D, DistanceJoint2D, Physics2D,
// Physics): colliders are axis-aligned boxes; overlaps that begin send OnTriggerEnter2D / OnCollisionEnter2D /
// OnTriggerEnter to both objects; bodies fall under gravity; joints hold their body within reach of the anchor;
// raycasts and point queries test the same boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }

    /// <summary>
    /// No step moves this body, unlike Unity, where a non-kinematic Rigidbody falls under gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(Size.x * s.x), Mathf.Abs(Size.y * s.y), 0));
            }
        }
        public bool OverlapPoint(Vector2 p) => bounds.Contains2D(p);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 center, size = Vector3.one;
        public Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z))); } }
    }

    public class BoxCollider : Collider { }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public abstract class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor, connectedAnchor;
        public bool autoConfigureConnectedAnchor;
        /// <summary>How far the body may be from the anchor.</summary>
        internal abstract float Reach { get; }
        internal Vector2 AnchorPoint => connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
    }

    public class DistanceJoint2D : Joint2D
    {
        public float distance = 1;
        public bool maxDistanceOnly = true;
        internal override float Reach => distance;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> touching2D = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider, Collider)> touching3D = new HashSet<(Collider, Collider)>();

        internal static void Clear() { touching2D.Clear(); touching3D.Clear(); gravity = new Vector2(0, -9.81f); }

        static IEnumerable<Collider2D> Colliders() => Engine.Active<Collider2D>().Where(c => c.enabled);

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D b in Engine.Active<Rigidbody2D>())
            {
                if (b.bodyType != RigidbodyType2D.Dynamic) continue;
                b.velocity += gravity * b.gravityScale * dt;
                Collider2D own = b.GetComponent<Collider2D>();
                float bottom = own != null ? own.bounds.min.y : 0;
                b.transform.position += (Vector3)(b.velocity * dt);
                if (own != null) Land(b, own, bottom);
            }
            // A joint holds whichever of its two bodies is dynamic within reach of the other's anchor.
            foreach (Joint2D j in Engine.Active<Joint2D>().Where(j => j.enabled))
            {
                Rigidbody2D own = j.GetComponent<Rigidbody2D>();
                bool ownMoves = own != null && own.bodyType == RigidbodyType2D.Dynamic;
                Rigidbody2D b = ownMoves ? own : j.connectedBody;
                if (b == null || b.bodyType != RigidbodyType2D.Dynamic) continue;
                Vector2 anchor = ownMoves ? j.AnchorPoint : (Vector2)j.transform.TransformPoint(j.anchor), d = b.position - anchor;
                if (d.magnitude <= j.Reach) continue;
                Vector2 n = d.normalized;
                b.position = anchor + n * j.Reach;
                float outward = Vector2.Dot(b.velocity, n);
                if (outward > 0) b.velocity -= n * outward;
            }
            Contacts();
        }

        /// <summary>A body that falls onto a solid box (no trigger, no dynamic body of its own) comes to rest on its top.</summary>
        static void Land(Rigidbody2D b, Collider2D own, float bottomBefore)
        {
            if (own.isTrigger || !own.enabled || b.velocity.y >= 0) return;
            foreach (Collider2D c in Colliders())
            {
                Rigidbody2D body = c.attachedRigidbody;
                Bounds box = own.bounds, top = c.bounds;
                if (c.isTrigger || c.gameObject == b.gameObject || (body != null && body.bodyType == RigidbodyType2D.Dynamic)) continue;
                if (bottomBefore < top.max.y - 0.01f || box.min.y >= top.max.y || !box.Intersects2D(top)) continue;
                b.transform.position += Vector3.up * (top.max.y - 0.001f - box.min.y);
                b.velocity = Vector2.zero;
            }
        }

        static void Contacts()
        {
            var list = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < list.Count; i++)
                for (int k = i + 1; k < list.Count; k++)
                    if (list[i].gameObject != list[k].gameObject && list[i].bounds.Intersects2D(list[k].bounds)) now.Add((list[i], list[k]));
            // Only Enter messages are sent, and no Rigidbody2D is needed, unlike Unity, which also
            // sends Stay and Exit messages and needs a Rigidbody2D on at least one of the two
            // objects.
            foreach (var (a, b) in now.Where(p => !touching2D.Contains(p)).ToList())
            {
                if (a.destroyed || b.destroyed || !a.enabled || !b.enabled) continue;
                if (a.isTrigger || b.isTrigger) { a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver); b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver); }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b }, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a }, SendMessageOptions.DontRequireReceiver);
                }
            }
            touching2D.Clear();
            touching2D.UnionWith(now);

            var list3 = Engine.Active<Collider>().Where(c => c.enabled).ToList();
            var now3 = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < list3.Count; i++)
                for (int k = i + 1; k < list3.Count; k++)
                    if (list3[i].gameObject != list3[k].gameObject && list3[i].bounds.Intersects(list3[k].bounds)) now3.Add((list3[i], list3[k]));
            foreach (var (a, b) in now3.Where(p => !touching3D.Contains(p)).ToList())
            {
                if (a.destroyed || b.destroyed) continue;
                // Every new 3D overlap sends OnTriggerEnter, even when neither collider is a
                // trigger, unlike Unity, which sends OnCollisionEnter when both colliders are
                // solid.
                a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
            touching3D.Clear();
            touching3D.UnionWith(now3);
        }

        /// <summary>Distance along the ray to the box, or -1; a ray that starts inside hits at 0.</summary>
        internal static float Cast(Bounds box, Vector3 origin, Vector3 dir, float max, bool useZ)
        {
            float near = 0, far = max;
            for (int axis = 0; axis < (useZ ? 3 : 2); axis++)
            {
                float o = origin[axis], d = dir[axis], lo = box.min[axis], hi = box.max[axis];
                if (Mathf.Abs(d) < 1e-8f) { if (o < lo || o > hi) return -1; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D best = default;
            float bestD = float.PositiveInfinity;
            direction = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                float d = Cast(c.bounds, origin, direction, distance, false);
                if (d >= 0 && d < bestD) { bestD = d; best = new RaycastHit2D { collider = c, distance = d }; }
            }
            return best;
        }

        /// <summary>The collider under the point; of several, the one nearest the camera (least z), then the last made.</summary>
        public static Collider2D OverlapPoint(Vector2 point) => Colliders().Where(c => c.OverlapPoint(point)).Reverse().OrderBy(c => c.transform.position.z).FirstOrDefault();
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = default;
            float bestD = float.PositiveInfinity;
            foreach (Collider c in Engine.Active<Collider>().Where(c => c.enabled))
            {
                Bounds b = c.bounds;
                if (b.size.z == 0) b.size = new Vector3(b.size.x, b.size.y, 1e-3f);
                // A ray that starts inside a box hits it at distance 0 here, unlike Unity, where
                // Physics.Raycast does not detect colliders that contain its origin.
                float d = Physics2D.Cast(b, ray.origin, ray.direction, distance, true);
                if (d >= 0 && d < bestD) { bestD = d; hit = new RaycastHit { collider = c, distance = d }; }
            }
            return hit.collider != null;
        }
    }
}
