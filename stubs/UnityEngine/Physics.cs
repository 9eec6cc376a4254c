// Stand-in for the Unity engine's 2D physics, kept plain: bodies integrated each step, colliders treated as
// boxes, contact and trigger messages, landing on static colliders, Linecast, OverlapCircleAll and layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
        public float gravityScale = 1;
        internal Vector2 force;
        internal float torque;

        public void AddForce(Vector2 force) { this.force += force; }
        public void AddTorque(float torque) { this.torque += torque; }
    }

    public class Rigidbody : Component { }

    public class Collider : Component { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal virtual Vector2 Extent { get { return new Vector2(0, 0); } }

        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }

        internal Vector2 Min { get { return Center - Half; } }
        internal Vector2 Max { get { return Center + Half; } }
        Vector2 Center { get { return transform.TransformPoint(offset); } }
        /// <summary>
        /// Boxes stay axis-aligned: rotation moves the center but never turns the box, and a circle
        /// or capsule fills its whole bounding square or rectangle, where Unity tests the true
        /// shapes.
        /// </summary>
        Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(Extent.x * s.x) / 2, Math.Abs(Extent.y * s.y) / 2);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extent { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extent { get { return new Vector2(radius * 2, radius * 2); } }
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(0.5f, 1);
        internal override Vector2 Extent { get { return size; } }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 } };
        public int value;

        public static int NameToLayer(string layerName)
        {
            // A name not yet known is given the next free number, 8 for the first such name and 9
            // for the next, where Unity returns -1 for a layer name that is not defined.
            if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = layers.Count + 7;
            return layer;
        }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            return Colliders(layerMask).Any(c => Crosses(start.x, end.x, c.Min.x, c.Max.x, start.y, end.y, c.Min.y, c.Max.y));
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders(layerMask).Where(c =>
            {
                float dx = point.x - Mathf.Clamp(point.x, c.Min.x, c.Max.x), dy = point.y - Mathf.Clamp(point.y, c.Min.y, c.Max.y);
                return dx * dx + dy * dy <= radius * radius;
            }).ToArray();
        }

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.Find<Collider2D>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0);
        }

        // Whether the segment from (ax, ay) to (bx, by) crosses the box, clipped one axis at a time.
        static bool Crosses(float ax, float bx, float minX, float maxX, float ay, float by, float minY, float maxY)
        {
            float t0 = 0, t1 = 1;
            return Clip(ax, bx - ax, minX, maxX, ref t0, ref t1) && Clip(ay, by - ay, minY, maxY, ref t0, ref t1);
        }

        static bool Clip(float a, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-6f) return a >= min && a <= max;
            float u = (min - a) / d, v = (max - a) / d;
            t0 = Math.Max(t0, Math.Min(u, v));
            t1 = Math.Min(t1, Math.Max(u, v));
            return t0 <= t1;
        }

        internal static void Reset() { touching.Clear(); }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider2D> colliders = Engine.Find<Collider2D>().Where(c => c.enabled).ToList();
            List<Collider2D> grounds = colliders.Where(c => !c.isTrigger && c.Body == null).ToList();
            foreach (Rigidbody2D body in Engine.Find<Rigidbody2D>().ToList())
            {
                body.velocity += (body.force / body.mass + new Vector2(0, -9.81f) * body.gravityScale) * dt;
                // Torque is divided by mass, not by the body's rotational inertia as in Unity.
                body.angularVelocity += body.torque / body.mass * dt;
                body.force = new Vector2(0, 0);
                body.torque = 0;
                Transform t = body.transform;
                Collider2D own = body.GetComponent<Collider2D>();
                float bottom = own == null ? 0 : own.Min.y;
                t.position += (Vector3)(body.velocity * dt);
                if (body.angularVelocity != 0) t.rotation = Quaternion.Euler(0, 0, body.angularVelocity * dt) * t.rotation;
                // Landing on a static top is the only response to contact here, so bodies pass
                // through each other and through walls, where Unity's solver pushes any two solid
                // colliders apart.
                if (own != null && !own.isTrigger && body.gravityScale > 0 && body.velocity.y <= 0) Land(body, own, bottom, grounds);
            }

            // Each collider's body and box, once per step after the bodies have moved.
            var boxes = colliders.Select(c => (body: c.Body, min: c.Min, max: c.Max)).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    var (bodyA, minA, maxA) = boxes[i];
                    var (bodyB, minB, maxB) = boxes[j];
                    if (bodyA == bodyB || !Touch(minA, maxA, minB, maxB)) continue;
                    bool was = touching.Contains((a, b));
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        // A trigger pair gets only the entry message, and collisions never get
                        // OnCollisionExit2D; Unity also sends OnTriggerStay2D, OnTriggerExit2D and
                        // OnCollisionExit2D.
                        if (was) continue;
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                        continue;
                    }
                    var point = new Vector2((Math.Max(minA.x, minB.x) + Math.Min(maxA.x, maxB.x)) / 2, (Math.Max(minA.y, minB.y) + Math.Min(maxA.y, maxB.y)) / 2);
                    var contacts = new[] { new ContactPoint2D { point = point } };
                    string message = was ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                    a.gameObject.SendMessage(message, new Collision2D { gameObject = b.gameObject, contacts = contacts });
                    b.gameObject.SendMessage(message, new Collision2D { gameObject = a.gameObject, contacts = contacts });
                }
            touching = now;
        }

        static bool Touch(Vector2 minA, Vector2 maxA, Vector2 minB, Vector2 maxB)
        {
            const float skin = 0.01f;
            return minA.x <= maxB.x + skin && minB.x <= maxA.x + skin && minA.y <= maxB.y + skin && minB.y <= maxA.y + skin;
        }

        // A falling body that was above a static collider's top last step comes to rest on it.
        static void Land(Rigidbody2D body, Collider2D own, float bottomBefore, List<Collider2D> grounds)
        {
            foreach (Collider2D ground in grounds)
            {
                float top = ground.Max.y;
                if (own.Max.x <= ground.Min.x || ground.Max.x <= own.Min.x || own.Min.y >= top || bottomBefore < top - 0.05f) continue;
                body.transform.position += new Vector3(0, top - own.Min.y);
                body.velocity = new Vector2(0, 0);
            }
        }
    }
}
