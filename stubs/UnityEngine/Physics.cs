// A stand-in for the Unity engine: simple 2D physics (gravity, solid colliders, triggers, line and
// circle queries on real shapes), the 3D line test and bodies, and the straight-line nav agent.
using System;
using System.Collections.Generic;
using UnityEngine.AI;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        internal Vector2 force;
        public void AddForce(Vector2 f) => force += f;
    }

    public sealed class PhysicsMaterial2D : Object { }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Never read in this stub, so friction and bounciness have no effect, unlike Unity, where
        /// the material changes contact response.
        /// </summary>
        public PhysicsMaterial2D sharedMaterial;
        internal Vector2 at;
        internal int mark;
        internal bool solid;
        /// <summary>
        /// Shapes sit at the object's position and ignore its rotation and scale, unlike Unity's
        /// colliders, which follow the whole transform and have an offset.
        /// </summary>
        internal Vector2 Center(Vector2 shift) => (Vector2)transform.position + shift;
        internal abstract Vector2 Half { get; }
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Half => new Vector2(radius, radius);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Half => size * 0.5f;
    }

    /// <summary>
    /// Carries only the collider, unlike Unity's, which also gives the hit point, normal, distance
    /// and fraction.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// A fixed downward acceleration here, unlike Unity's Physics2D.gravity, which is a
        /// settable vector.
        /// </summary>
        public const float Gravity = -9.81f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> cache;
        static (long, int) cacheKey = (-1, -1);

        // The enabled colliders of active live objects, gathered with their positions once a frame
        // and again after the world changes; callers must not change the list.
        static List<Collider2D> Colliders()
        {
            if (cache != null && cacheKey == (Engine.frame, Engine.version)) return cache;
            cacheKey = (Engine.frame, Engine.version);
            List<Collider2D> list = cache = new List<Collider2D>();
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabled) list.Add(col);
            Sync(list);
            return list;
        }

        // Positions are taken, and the colliders filed into columns of the x axis, so a query looks
        // only at the columns it spans.
        const float Cell = 4;
        static readonly Dictionary<int, List<Collider2D>> columns = new Dictionary<int, List<Collider2D>>();
        static int stamp;

        static void Sync(List<Collider2D> list)
        {
            foreach (List<Collider2D> column in columns.Values) column.Clear();
            foreach (Collider2D c in list)
            {
                c.at = c.Center(Vector2.zero);
                for (int i = Column(c.at.x - c.Half.x); i <= Column(c.at.x + c.Half.x); i++)
                {
                    if (!columns.TryGetValue(i, out List<Collider2D> column)) columns[i] = column = new List<Collider2D>();
                    column.Add(c);
                }
            }
        }

        static int Column(float x) => (int)Math.Floor(x / Cell);

        static List<Collider2D> Near(float minX, float maxX)
        {
            Colliders();
            List<Collider2D> found = new List<Collider2D>();
            stamp++;
            for (int i = Column(minX); i <= Column(maxX); i++)
                if (columns.TryGetValue(i, out List<Collider2D> column))
                    foreach (Collider2D c in column)
                        if (c.mark != stamp) { c.mark = stamp; found.Add(c); }
            return found;
        }

        static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        internal static bool Overlap(Collider2D a, Vector2 ca, Collider2D b, Vector2 cb)
        {
            if (a is CircleCollider2D x && b is CircleCollider2D y)
                return (ca - cb).magnitude < x.radius + y.radius;
            if (a is CircleCollider2D) return CircleBox(ca, ((CircleCollider2D)a).radius, cb, b.Half);
            if (b is CircleCollider2D) return CircleBox(cb, ((CircleCollider2D)b).radius, ca, a.Half);
            Vector2 ha = a.Half, hb = b.Half;
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }

        static bool CircleBox(Vector2 c, float r, Vector2 b, Vector2 h)
        {
            float dx = c.x - Math.Clamp(c.x, b.x - h.x, b.x + h.x), dy = c.y - Math.Clamp(c.y, b.y - h.y, b.y + h.y);
            return dx * dx + dy * dy < r * r;
        }

        // The fraction along start→end where the segment first meets the shape, or -1.
        static float Hit(Collider2D c, Vector2 s, Vector2 e)
        {
            Vector2 o = c.at, d = e - s;
            if (c is CircleCollider2D circle)
            {
                Vector2 f = s - o;
                float a = d.x * d.x + d.y * d.y, b = 2 * (f.x * d.x + f.y * d.y), k = f.x * f.x + f.y * f.y - circle.radius * circle.radius;
                if (k <= 0) return 0;
                if (a < 1e-12f) return -1;
                float disc = b * b - 4 * a * k;
                if (disc < 0) return -1;
                float t = (-b - MathF.Sqrt(disc)) / (2 * a);
                return t >= 0 && t <= 1 ? t : -1;
            }
            Vector2 h = c.Half;
            float t0 = 0, t1 = 1;
            if (!Slab(s.x, d.x, o.x - h.x, o.x + h.x, ref t0, ref t1) || !Slab(s.y, d.y, o.y - h.y, o.y + h.y, ref t0, ref t1)) return -1;
            return t0;
        }

        internal static bool Slab(float s, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return s >= min && s <= max;
            float a = (min - s) / d, b = (max - s) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D best = default;
            float bestT = 2;
            foreach (Collider2D c in Near(Math.Min(start.x, end.x), Math.Max(start.x, end.x)))
            {
                if (!InMask(c, layerMask)) continue;
                float t = Hit(c, start, end);
                if (t >= 0 && t < bestT) { bestT = t; best = new RaycastHit2D { collider = c }; }
            }
            return best;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Near(point.x - radius, point.x + radius))
                if (InMask(c, layerMask) && CircleBoxOrCircle(c, point, radius)) return c;
            return null;
        }

        static bool CircleBoxOrCircle(Collider2D c, Vector2 p, float r) =>
            c is CircleCollider2D k ? (c.at - p).magnitude < k.radius + r : CircleBox(p, r, c.at, c.Half);

        internal static void Simulate()
        {
            float dt = Engine.FixedStep;
            Dictionary<Rigidbody2D, List<Collider2D>> own = new Dictionary<Rigidbody2D, List<Collider2D>>();
            Sync(Colliders());
            foreach (Collider2D c in Colliders())
            {
                c.solid = false;
                if (c.isTrigger) continue;
                Rigidbody2D body = c.Body;
                if (body == null || body.bodyType != RigidbodyType2D.Dynamic) c.solid = true;
                else if (own.TryGetValue(body, out List<Collider2D> list)) list.Add(c);
                else own[body] = new List<Collider2D> { c };
            }
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component comp in go.components.ToArray())
                {
                    if (comp is Rigidbody2D rb) Move(rb, own.TryGetValue(rb, out List<Collider2D> mine) ? mine : new List<Collider2D>(), dt);
                    else if (comp is Rigidbody body) go.transform.position += body.velocity * dt;
                    else if (comp is NavMeshAgent agent && agent.enabled) agent.Advance(dt);
                }
            }
            List<Collider2D> all = new List<Collider2D>(Colliders());
            Sync(all);
            Triggers(all);
        }

        static void Move(Rigidbody2D rb, List<Collider2D> own, float dt)
        {
            if (rb.bodyType == RigidbodyType2D.Static) return;
            if (rb.bodyType == RigidbodyType2D.Dynamic)
            {
                rb.velocity += new Vector2(0, Gravity * rb.gravityScale * dt) + rb.force * dt; // mass 1
                rb.force = Vector2.zero;
            }
            Vector2 delta = rb.velocity * dt;
            List<Collider2D> solid = new List<Collider2D>();
            if (rb.bodyType != RigidbodyType2D.Dynamic) own = new List<Collider2D>();
            foreach (Collider2D c in own)
            {
                float x = c.Center(Vector2.zero).x, reach = c.Half.x + Math.Abs(delta.x) + 0.01f;
                foreach (Collider2D s in Near(x - reach, x + reach))
                    if (s.solid && !solid.Contains(s) && Near(c, s, delta)) solid.Add(s);
            }
            Vector2 moved = Vector2.zero;
            for (int axis = 0; axis < 2; axis++)
            {
                Vector2 step = axis == 0 ? new Vector2(delta.x, 0) : new Vector2(0, delta.y);
                if (step.x == 0 && step.y == 0) continue;
                if (!Blocked(own, solid, moved, moved + step)) { moved += step; continue; }
                float lo = 0, hi = 1;
                for (int i = 0; i < 10; i++)
                {
                    float mid = (lo + hi) / 2;
                    if (Blocked(own, solid, moved, moved + step * mid)) hi = mid; else lo = mid;
                }
                moved += step * lo;
                rb.velocity = axis == 0 ? new Vector2(0, rb.velocity.y) : new Vector2(rb.velocity.x, 0);
            }
            rb.transform.position += (Vector3)moved;
        }

        static bool Near(Collider2D a, Collider2D b, Vector2 delta)
        {
            Vector2 ca = a.Center(Vector2.zero), cb = b.at, h = a.Half + b.Half;
            return Math.Abs(ca.x - cb.x) <= h.x + Math.Abs(delta.x) + 0.01f && Math.Abs(ca.y - cb.y) <= h.y + Math.Abs(delta.y) + 0.01f;
        }

        // Whether a shift of the body's own colliders enters a solid collider, or goes deeper into
        // one it is already in.
        static bool Blocked(List<Collider2D> own, List<Collider2D> solid, Vector2 from, Vector2 to)
        {
            foreach (Collider2D c in own)
                foreach (Collider2D s in solid)
                {
                    if (s.gameObject == c.gameObject) continue;
                    Vector2 cs = s.at, a = c.Center(from), b = c.Center(to);
                    if (Overlap(c, b, s, cs) && (!Overlap(c, a, s, cs) || (b - cs).magnitude < (a - cs).magnitude)) return true;
                }
            return false;
        }

        /// <summary>
        /// Only OnTriggerEnter2D is sent; unlike Unity, there are no OnTriggerStay2D or
        /// OnTriggerExit2D calls and no collision messages when solid colliders meet.
        /// </summary>
        static void Triggers(List<Collider2D> all)
        {
            all.Sort((a, b) => (a.at.x - a.Half.x).CompareTo(b.at.x - b.Half.x));
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                Collider2D a = all[i];
                Vector2 ca = a.at;
                float maxX = ca.x + a.Half.x;
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D b = all[j];
                    Vector2 cb = b.at;
                    if (cb.x - b.Half.x > maxX) break;
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Rigidbody2D ra = a.Body, rbb = b.Body;
                    if ((ra == null && rbb == null) || (ra != null && ra == rbb) || !Overlap(a, ca, b, cb)) continue;
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    now.Add(key);
                    if (!touching.Contains(key)) entered.Add(key);
                }
            }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Notify(a.gameObject, b);
                Notify(b.gameObject, a);
            }
        }

        static void Notify(GameObject go, Collider2D other)
        {
            if (go.destroyedFlag || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Engine.Send(mb, "OnTriggerEnter2D", other);
        }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>
    /// Velocity here only moves the object each fixed step, with no gravity and no collisions,
    /// unlike Unity's Rigidbody, which by default falls and collides.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the full motion and ignores every collider, unlike Unity's CharacterController,
        /// which stops and slides on what it hits.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public static class Physics
    {
        /// <summary>
        /// Only BoxCollider shapes are tested, as boxes aligned to the world axes that ignore the
        /// object's rotation and scale, unlike Unity, which tests every collider type in its true
        /// orientation.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            Vector3 d = end - start;
            foreach (GameObject go in Engine.Live())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    Vector3 c = go.transform.position + box.center, h = box.size * 0.5f;
                    float t0 = 0, t1 = 1;
                    if (Physics2D.Slab(start.x, d.x, c.x - h.x, c.x + h.x, ref t0, ref t1) && Physics2D.Slab(start.y, d.y, c.y - h.y, c.y + h.y, ref t0, ref t1)
                        && Physics2D.Slab(start.z, d.z, c.z - h.z, c.z + h.z, ref t0, ref t1)) return true;
                }
            }
            return false;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool updateRotation = true;
        public Vector3 destination;
        bool moving;

        /// <summary>
        /// Always returns true and sets no path, unlike Unity, which returns false when a path
        /// cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            return true;
        }

        public bool isOnOffMeshLink => false;

        public Vector3 velocity
        {
            get => moving ? Flat().normalized * speed : Vector3.zero;
            // Only a near-zero value has an effect, stopping the agent; any other value is
            // ignored, unlike Unity, which moves the agent at the given velocity.
            set { if (value.sqrMagnitude < 1e-6f) moving = false; }
        }

        // The way to the destination in x and z: the agent keeps to its own height, as on its floor.
        Vector3 Flat() => new Vector3(destination.x - transform.position.x, 0, destination.z - transform.position.z);

        // Walks straight toward the destination at speed on its own floor, turned to face the move while
        // updateRotation is on; there is no path finding.
        internal void Advance(float dt)
        {
            if (!moving) return;
            Vector3 to = Flat();
            if (updateRotation && (to.x != 0 || to.z != 0))
                transform.rotation = Quaternion.Euler(0, (float)Math.Atan2(to.x, to.z) * 180 / (float)Math.PI, 0);
            float step = speed * dt;
            if (to.magnitude <= step) { transform.position += to; moving = false; }
            else transform.position += to.normalized * step;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        /// <summary>
        /// Never read in this stub, so the obstacle changes no agent's movement, unlike Unity,
        /// where carving obstacles alter paths.
        /// </summary>
        public bool carving;
    }
}
