// Stand-in for Unity's 2D physics: plain axis-aligned boxes (circles taken as their box), gravity, push-out, friction,
// layers set apart and the OnCollisionEnter2D/Stay2D/Exit2D messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        /// <summary>Moved by its scripts alone: no gravity, force or push moves it.</summary>
        public bool isKinematic;
        internal bool sleeping;

        public void AddForce(Vector2 force)
        {
            if (isKinematic) return;
            sleeping = false;
            velocity += force * (Engine.FrameTime / mass);
        }
        public void Sleep() { velocity = Vector2.zero; sleeping = true; }
        public void WakeUp() => sleeping = false;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 halfSize { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 halfSize => new Vector2(Math.Abs(size.x * transform.lossyScale.x) / 2, Math.Abs(size.y * transform.lossyScale.y) / 2);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// Each axis uses its own scale, so an unevenly scaled circle becomes a rectangle here;
        /// Unity keeps a circle sized by the larger scale.
        /// </summary>
        internal override Vector2 halfSize => new Vector2(Math.Abs(radius * transform.lossyScale.x), Math.Abs(radius * transform.lossyScale.y));
    }

    public struct ContactPoint2D
    {
        /// <summary>Points from the other collider towards the one that receives the message.</summary>
        public Vector2 normal;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public static class Physics2D
    {
        public const float gravity = -9.81f;
        const float friction = 0.4f;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        /// <summary>The project's layer collision setting: colliders on two such layers never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
            else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
        }

        internal static void step()
        {
            float dt = Engine.FrameTime;
            foreach (GameObject g in Engine.objects.ToArray())
            {
                Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                if (body == null || body.sleeping || body.isKinematic || !g.activeInHierarchy) continue;
                body.velocity += new Vector2(0, gravity * body.gravityScale * dt);
                g.transform.position += (Vector3)body.velocity * dt;
            }

            List<Collider2D> colliders = Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled && !c.isTrigger).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var messages = new List<(Collider2D, Collider2D, Vector2, string)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
                    // A kinematic body here still touches static and kinematic colliders and gets
                    // messages from them, which Unity by default does not do.
                    if (ra == null && rb == null) continue;
                    Vector3 ca = a.transform.position, cb = b.transform.position;
                    Vector2 ha = a.halfSize, hb = b.halfSize;
                    float ox = ha.x + hb.x - Math.Abs(ca.x - cb.x), oy = ha.y + hb.y - Math.Abs(ca.y - cb.y);
                    if (ox <= 0 || oy <= 0) continue;
                    // The normal for a points from b towards a, along the axis of least overlap.
                    Vector2 n = ox < oy ? new Vector2(ca.x >= cb.x ? 1 : -1, 0) : new Vector2(0, ca.y >= cb.y ? 1 : -1);
                    float depth = Math.Min(ox, oy);
                    // A sleeping body is neither pushed nor woken by a contact, whereas Unity
                    // wakes it.
                    bool ma = ra != null && !ra.sleeping && !ra.isKinematic, mb = rb != null && !rb.sleeping && !rb.isKinematic;
                    float shareA = ma && mb ? 0.5f : ma ? 1 : 0;
                    float shareB = ma && mb ? 0.5f : mb ? 1 : 0;
                    if (ma) { a.transform.position += (Vector3)(n * (depth * shareA)); stop(ra, n); }
                    if (mb) { b.transform.position -= (Vector3)(n * (depth * shareB)); stop(rb, n * -1); }
                    var key = (a, b);
                    now.Add(key);
                    string msg = touching.Contains(key) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    messages.Add((a, b, n, msg));
                }
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && a.alive && b.alive) messages.Add((a, b, Vector2.zero, "OnCollisionExit2D"));
            touching = now;
            foreach (var (a, b, n, msg) in messages)
            {
                tell(a, b, n, msg);
                tell(b, a, n * -1, msg);
            }
        }

        /// <summary>
        /// A body loses the velocity that carries it into the other; one resting on the other from above also loses
        /// sideways speed by friction, up to 0.4 of the fall it loses.
        /// </summary>
        static void stop(Rigidbody2D body, Vector2 n)
        {
            if (n.x != 0 && body.velocity.x * n.x < 0) body.velocity.x = 0;
            if (n.y != 0 && body.velocity.y * n.y < 0)
            {
                float slow = n.y > 0 ? Math.Min(Math.Abs(body.velocity.x), -body.velocity.y * friction) : 0;
                body.velocity.x -= Math.Sign(body.velocity.x) * slow;
                body.velocity.y = 0;
            }
        }

        static void tell(Collider2D receiver, Collider2D other, Vector2 normal, string msg)
        {
            if (!receiver.alive || !other.alive) return;
            Collision2D c = new Collision2D { gameObject = other.gameObject, contacts = new[] { new ContactPoint2D { normal = normal } } };
            foreach (MonoBehaviour b in receiver.GetComponents<MonoBehaviour>())
                if (Engine.isRunning(b)) Engine.send(b, msg, c);
        }
    }
}
