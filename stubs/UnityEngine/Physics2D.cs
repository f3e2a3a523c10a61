// Stand-in for the Unity engine's 2D physics: Rigidbody2D, Collider2D, BoxCollider2D, Collision2D,
// ContactFilter2D, RaycastHit2D and Physics2D. Boxes are axis-aligned; bodies move by velocity and
// MovePosition, and contacts are reported, but no collision pushes a body back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2? target;

        public Vector2 velocity;
        public float gravityScale = 1;
        public float drag;
        public float mass = 1;

        public Vector2 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;

        // Moves the body in the next physics step.
        public void MovePosition(Vector2 position) => target = position;

        // Fills results with the solid colliders of other objects that the body's boxes would touch
        // moving that far; one that the body is already inside does not hold it.
        public int Cast(Vector2 direction, ContactFilter2D contactFilter, List<RaycastHit2D> results, float distance)
        {
            // contactFilter is ignored in this stub, and each hit carries only its collider, with
            // none of the point, normal or distance that Unity fills in.
            results.Clear();
            var step = direction.normalized * distance;
            foreach (var own in gameObject.GetComponents<Collider2D>().Where(c => c.enabled))
            {
                var (min, max) = own.Box();
                var sweepMin = new Vector2(System.Math.Min(min.x, min.x + step.x), System.Math.Min(min.y, min.y + step.y));
                var sweepMax = new Vector2(System.Math.Max(max.x, max.x + step.x), System.Math.Max(max.y, max.y + step.y));
                foreach (var other in Physics2D.Colliders().Where(c => c.gameObject != gameObject && !c.isTrigger))
                {
                    if (other.Overlaps(sweepMin, sweepMax) && !other.Overlaps(min, max) && !results.Any(hit => hit.collider == other))
                    {
                        results.Add(new RaycastHit2D { collider = other });
                    }
                }
            }
            return results.Count;
        }

        internal void Step(float dt)
        {
            if (target.HasValue)
            {
                position = target.Value;
                target = null;
                return;
            }
            velocity += new Vector2(0, Physics2D.gravity * gravityScale * dt);
            velocity *= 1 / (1 + drag * dt);
            position += velocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual (Vector2 min, Vector2 max) Box() => (transform.position, transform.position);

        internal bool Overlaps(Vector2 min, Vector2 max)
        {
            var (otherMin, otherMax) = Box();
            return otherMin.x < max.x && min.x < otherMax.x && otherMin.y < max.y && min.y < otherMax.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override (Vector2 min, Vector2 max) Box()
        {
            Vector2 center = (Vector2)transform.position + offset;
            return (center - size / 2, center + size / 2);
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct ContactFilter2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// A fixed float in this stub, while Unity's Physics2D.gravity is a settable Vector2 that
        /// defaults to (0, -9.81).
        /// </summary>
        public const float gravity = -9.81f;
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider2D> Colliders() => Engine.ActiveObjects()
            .SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>
        /// angle is ignored in this stub, so the box stays axis-aligned, while Unity rotates it by
        /// that many degrees.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
            => Colliders().Where(c => c.Overlaps(point - size / 2, point + size / 2)).ToArray();

        // Bodies move, then each pair of colliders on different objects, one of them with a body, is
        // told when it begins to touch, and a trigger pair when it stops.
        internal static void Simulate()
        {
            foreach (var body in Engine.ActiveObjects().SelectMany(go => go.GetComponents<Rigidbody2D>()))
            {
                body.Step(Time.fixedDeltaTime);
            }
            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null)) continue;
                    var (min, max) = b.Box();
                    if (!a.Overlaps(min, max)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            }
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
            {
                if (a) Engine.Send(a.gameObject, "OnTriggerExit2D", b);
                if (b) Engine.Send(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }
    }
}
