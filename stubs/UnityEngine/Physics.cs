// Stands in for the Unity engine: plain 2D physics of axis-aligned boxes, without rotation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float rotation;
        public float gravityScale = 1;
        internal Vector3 before;

        /// <summary>A force over one fixed step.</summary>
        public void AddForce(Vector2 force)
        {
            // Mass counts as 1 here and the velocity changes at once; Unity's default force mode
            // divides by the body's mass and applies the force in the next physics step.
            velocity = velocity + force * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal float Bottom(Vector2 at) { return at.y + offset.y - size.y / 2; }
        internal float Top(Vector2 at) { return at.y + offset.y + size.y / 2; }

        internal bool OverlapsAcross(Collider2D other)
        {
            return System.Math.Abs(transform.position.x + offset.x - other.transform.position.x - other.offset.x) < (size.x + other.size.x) / 2 - 1e-5f;
        }

        /// <summary>Overlapping or touching.</summary>
        internal bool Touches(Collider2D other)
        {
            return OverlapsAcross(other)
                && System.Math.Abs(transform.position.y + offset.y - other.transform.position.y - other.offset.y) <= (size.y + other.size.y) / 2 + 1e-3f;
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        const float Gravity = 9.81f;
        static HashSet<long> ignored = new HashSet<long>();
        static Dictionary<long, Collider2D[]> contacts = new Dictionary<long, Collider2D[]>();

        static long Key(Collider2D a, Collider2D b) { return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id; }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) ignored.Add(Key(a, b));
            else ignored.Remove(Key(a, b));
        }

        internal static void Reset()
        {
            ignored.Clear();
            contacts.Clear();
        }

        internal static void Step(float dt)
        {
            var bodies = new List<Rigidbody2D>();
            var colliders = new List<Collider2D>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody2D) bodies.Add((Rigidbody2D)c);
                    if (c is Collider2D && ((Collider2D)c).enabled) colliders.Add((Collider2D)c);
                }
            }
            // (1) gravity and motion
            foreach (Rigidbody2D body in bodies)
            {
                body.before = body.transform.position;
                // Gravity here is a fixed 9.81 straight down, where Unity takes it from the
                // settable Physics2D.gravity.
                body.velocity.y -= Gravity * body.gravityScale * dt;
                if (body.velocity != Vector2.zero) body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
            }
            // (2) a body that came down onto or through a solid collider within the step rests on the first top it met, lowest body first
            bodies.Sort((p, q) => p.transform.position.y.CompareTo(q.transform.position.y));
            // Only landing from above is resolved here; Unity's solver also pushes boxes apart
            // sideways and from below, and turns bodies unless their rotation is frozen.
            foreach (Rigidbody2D body in bodies)
            {
                Collider2D own = body.GetComponent<Collider2D>();
                if (own == null || !own.enabled || own.isTrigger) continue;
                Collider2D best = null;
                foreach (Collider2D other in colliders)
                {
                    if (other.gameObject == body.gameObject || other.isTrigger || ignored.Contains(Key(own, other)) || !own.OverlapsAcross(other)) continue;
                    Rigidbody2D otherBody = other.GetComponentInParent<Rigidbody2D>();
                    float moved = otherBody == null ? 0 : otherBody.transform.position.y - otherBody.before.y;
                    if (own.Bottom(body.before) >= other.Top(other.transform.position) - moved - 1e-3f
                        && own.Bottom(body.transform.position) < other.Top(other.transform.position)
                        && (best == null || other.Top(other.transform.position) > best.Top(best.transform.position)))
                        best = other;
                }
                if (best == null) continue;
                Vector3 position = body.transform.position;
                position.y += best.Top(best.transform.position) - own.Bottom(position);
                body.transform.position = position;
                Rigidbody2D bestBody = best.GetComponentInParent<Rigidbody2D>();
                body.velocity.y = bestBody == null ? 0 : bestBody.velocity.y;
            }
            // (3) contacts, where colliders overlap or touch, and their messages
            var now = new Dictionary<long, Collider2D[]>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.GetComponentInParent<Rigidbody2D>() == null && b.GetComponentInParent<Rigidbody2D>() == null)) continue;
                    long key = Key(a, b);
                    if (ignored.Contains(key) || !a.Touches(b)) continue;
                    now[key] = new[] { a, b };
                    Notify(a, b, contacts.ContainsKey(key) ? "Stay" : "Enter");
                }
            foreach (var pair in contacts)
                if (!now.ContainsKey(pair.Key) && pair.Value[0] && pair.Value[1]) Notify(pair.Value[0], pair.Value[1], "Exit");
            contacts = now;
        }

        static void Notify(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendTo(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.SendTo(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                // Only the other collider is filled in; Unity's Collision2D also carries contact
                // points and relative velocity.
                Engine.SendTo(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
                Engine.SendTo(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
            }
        }
    }
}
