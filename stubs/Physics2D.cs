// Stand-in for the Unity engine: box colliders, bodies that fall and stop on solid ground, overlap queries and trigger messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        // How far its box and the given box overlap on x and on y; they meet when both are above 0.
        internal (float x, float y) Overlap(Vector2 center, Vector2 boxSize)
        {
            Vector2 c = transform.position;
            return ((size.x + boxSize.x) / 2 - System.Math.Abs(c.x - center.x), (size.y + boxSize.y) / 2 - System.Math.Abs(c.y - center.y));
        }

        internal bool Meets(Vector2 center, Vector2 boxSize) => Overlap(center, boxSize) is var (x, y) && x > 0 && y > 0;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public static class Physics2D
    {
        static List<(Collider2D body, Collider2D trigger)> touching = new List<(Collider2D, Collider2D)>();

        // Every active collider whose box meets the box, triggers too.
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) =>
            Engine.Live<Collider2D>().Where(c => c.Meets(point, size)).ToArray();

        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask) =>
            Engine.Live<Collider2D>().FirstOrDefault(c => (layerMask.value & 1 << c.gameObject.layer) != 0 && InCircle(c, point, radius));

        static bool InCircle(Collider2D c, Vector2 point, float radius)
        {
            Vector2 p = c.transform.position;
            float dx = System.Math.Max(System.Math.Abs(point.x - p.x) - c.size.x / 2, 0), dy = System.Math.Max(System.Math.Abs(point.y - p.y) - c.size.y / 2, 0);
            return dx * dx + dy * dy < radius * radius;
        }

        // Gravity and velocity move each body; a solid collider that it moves into stops it, velocity zero.
        internal static void Step()
        {
            var colliders = Engine.Live<Collider2D>();
            foreach (var body in Engine.Live<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                var box = body.GetComponent<Collider2D>();
                if (!(Move(body, box, colliders, new Vector2(body.velocity.x * Time.deltaTime, 0)) & Move(body, box, colliders, new Vector2(0, body.velocity.y * Time.deltaTime))))
                    body.velocity = new Vector2(0, 0);
            }

            var now = new List<(Collider2D, Collider2D)>();
            foreach (var body in colliders.Where(c => c.GetComponent<Rigidbody2D>()))
                now.AddRange(colliders.Where(t => t.isTrigger && t != body && t.Meets(body.transform.position, body.size)).Select(t => (body, t)));
            foreach (var (body, trigger) in now) Send(body, "OnTriggerStay2D", trigger);
            foreach (var (body, trigger) in touching.Except(now)) Send(body, "OnTriggerExit2D", trigger);
            touching = now;
        }

        // A move is undone when it takes the box deeper into a solid along its axis, where that axis
        // is the one the two overlapped least on (so a body resting a little inside the ground still walks).
        static bool Move(Rigidbody2D body, Collider2D box, Collider2D[] colliders, Vector2 step)
        {
            bool alongX = step.x != 0;
            var solids = box is null ? new (Collider2D solid, float along)[0]
                : colliders.Where(c => !c.isTrigger && c != box).Select(c => (solid: c, Depth(box, c, alongX).along)).ToArray();
            body.transform.position += (Vector3)step;
            foreach (var (solid, before) in solids)
            {
                var (along, across) = Depth(box, solid, alongX);
                if (along > 0 && across > 0 && along > before && before <= across)
                {
                    body.transform.position -= (Vector3)step;
                    return false;
                }
            }
            return true;
        }

        static (float along, float across) Depth(Collider2D a, Collider2D b, bool alongX)
        {
            var (x, y) = a.Overlap(b.transform.position, b.size);
            return alongX ? (x, y) : (y, x);
        }

        static void Send(Collider2D body, string message, Collider2D other)
        {
            if (body && body.gameObject.activeInHierarchy)
                foreach (var script in body.gameObject.components.OfType<MonoBehaviour>()) script.Send(message, other);
        }

        internal static void Reset() => touching.Clear();
    }
}
