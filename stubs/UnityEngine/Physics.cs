// A plain stand-in for the Unity engine, not Unity: 2D physics with gravity and axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        internal Vector2 force;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else this.force += force;
        }
    }

    /// <summary>An axis-aligned box of the given size, centred on its transform.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        internal Vector2 min => (Vector2)transform.position - size / 2;
        internal Vector2 max => (Vector2)transform.position + size / 2;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignored.Add(pair); else ignored.Remove(pair);
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) =>
            ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 &&
                (new Vector2(Math.Clamp(point.x, c.min.x, c.max.x), Math.Clamp(point.y, c.min.y, c.max.y)) - point).magnitude <= radius);

        static List<Collider2D> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Collide(Collider2D a, Collider2D b) =>
            a.gameObject != b.gameObject && !GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer);

        static float Overlap(float minA, float maxA, float minB, float maxB) => Math.Min(maxA, maxB) - Math.Max(minA, minB);

        // One fixed step: gravity and forces, moves, push-outs of solid boxes, then the contacts that begin.
        internal static void Simulate(float step)
        {
            var colliders = Colliders();
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                // Gravity is fixed at -9.81 on y here, while Unity takes it from
                // Physics2D.gravity, which can be changed.
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * step) + body.force / body.mass * step;
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * step);
                foreach (var a in body.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger).ToList())
                    foreach (var b in colliders.Where(b => !b.isTrigger && Collide(a, b)))
                    {
                        float x = Overlap(a.min.x, a.max.x, b.min.x, b.max.x), y = Overlap(a.min.y, a.max.y, b.min.y, b.max.y);
                        if (x <= 0 || y <= 0) continue;
                        if (x < y)
                        {
                            body.transform.position += new Vector3(a.transform.position.x < b.transform.position.x ? -x : x, 0, 0);
                            body.velocity.x = 0;
                        }
                        else
                        {
                            body.transform.position += new Vector3(0, a.transform.position.y < b.transform.position.y ? -y : y, 0);
                            body.velocity.y = 0;
                        }
                    }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!Collide(a, b) || Overlap(a.min.x, a.max.x, b.min.x, b.max.x) < -1e-4f || Overlap(a.min.y, a.max.y, b.min.y, b.max.y) < -1e-4f) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    // Messages go out for any overlapping pair, even when neither object has a
                    // Rigidbody2D, which Unity requires. They are sent only on the step a contact
                    // begins: there are no Stay or Exit calls.
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            touching = now;
        }
    }
}
