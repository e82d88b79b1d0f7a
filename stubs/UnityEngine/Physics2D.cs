// Plain stand-in for the Unity engine: a simple 2D physics step. Bodies move by their velocity; circles
// that begin to touch get OnCollisionEnter2D, and ones that stop touching a trigger get OnTriggerExit2D.
// No bounce or friction: the game's own code pushes bodies.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Nothing but the game changes velocity here; a dynamic body in Unity also gains speed
        /// from gravity unless its gravityScale is zero.
        /// </summary>
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject; // the other object
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    public static class Physics2D
    {
        internal static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        static List<CircleCollider2D> Colliders()
        {
            return GameObject.all.Where(o => o.live).SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
        }

        static bool Touch(CircleCollider2D a, Vector2 centre, float radius)
        {
            return Vector2.Distance(a.transform.position, centre) < a.radius + radius;
        }

        // The colliders of active objects that a circle at origin touches.
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
        {
            // direction is ignored and the circle is not swept; Unity's CircleCastAll moves the
            // circle along direction and reports every collider on the way.
            return Colliders().Where(c => Touch(c, origin, radius)).Select(c => new RaycastHit2D { transform = c.transform }).ToArray();
        }

        internal static void Step(float seconds)
        {
            foreach (Rigidbody2D body in GameObject.all.Where(o => o.live).SelectMany(o => o.components.OfType<Rigidbody2D>()))
            {
                body.transform.position += (Vector3)(body.velocity * seconds);
            }
            List<CircleCollider2D> colliders = Colliders();
            HashSet<(CircleCollider2D, CircleCollider2D)> now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject != colliders[j].gameObject && Touch(colliders[i], colliders[j].transform.position, colliders[j].radius))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in now.Except(touching).ToList())
            {
                if (!a.isTrigger && !b.isTrigger)
                {
                    Send(a, b, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Send(b, a, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            foreach ((CircleCollider2D a, CircleCollider2D b) in touching.Except(now).ToList())
            {
                if ((a.isTrigger || b.isTrigger) && a.gameObject.live && b.gameObject.live)
                {
                    Send(a, b, "OnTriggerExit2D", b);
                    Send(b, a, "OnTriggerExit2D", a);
                }
            }
            touching = now;
        }

        static void Send(Collider2D to, Collider2D other, string message, object value)
        {
            if (to.gameObject.live && other.gameObject.live)
            {
                to.gameObject.SendMessage(message, value);
            }
        }
    }
}
