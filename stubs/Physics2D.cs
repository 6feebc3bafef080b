// Stand-in for the Unity engine's 2D physics: colliders as boxes in world space, a Rigidbody2D
// that only keeps a velocity (no integration), Linecast against the colliders of the given
// layers, and the trigger messages that Host sends when colliders start, keep on or stop
// overlapping.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        internal abstract Vector2 halfSize { get; }

        public Vector2 offset;

        // The world box: min and max corners.
        internal (Vector3 min, Vector3 max) Box()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(s, new Vector3(offset.x, offset.y, 0f));
            Vector3 h = new Vector3(System.Math.Abs(halfSize.x * s.x), System.Math.Abs(halfSize.y * s.y), 0f);
            return (c - h, c + h);
        }

        internal bool Live => enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 halfSize => new Vector2(size.x / 2f, size.y / 2f);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// The circle counts as its bounding square for overlaps and Linecast, whereas Unity tests
        /// the round shape.
        /// </summary>
        internal override Vector2 halfSize => new Vector2(radius, radius);
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;

        /// <summary>
        /// The force is added straight to velocity, with no mass or step time, and no step moves
        /// the body; in Unity a force changes velocity by force over mass per step, and the body
        /// moves.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity = velocity + force;
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Crosses(start, end, c.Box()))
                {
                    return true;
                }
            }
            return false;
        }

        // Liang-Barsky clipping of the segment against the box.
        static bool Crosses(Vector3 a, Vector3 b, (Vector3 min, Vector3 max) box)
        {
            float t0 = 0f, t1 = 1f;
            float dx = b.x - a.x, dy = b.y - a.y;
            return Clip(-dx, a.x - box.min.x, ref t0, ref t1) && Clip(dx, box.max.x - a.x, ref t0, ref t1)
                && Clip(-dy, a.y - box.min.y, ref t0, ref t1) && Clip(dy, box.max.y - a.y, ref t0, ref t1);
        }

        static bool Clip(float p, float q, ref float t0, ref float t1)
        {
            if (p == 0f)
            {
                return q >= 0f;
            }
            float r = q / p;
            if (p < 0f)
            {
                if (r > t1)
                {
                    return false;
                }
                t0 = System.Math.Max(t0, r);
            }
            else
            {
                if (r < t0)
                {
                    return false;
                }
                t1 = System.Math.Min(t1, r);
            }
            return true;
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Host.objects.ToArray())
            {
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.Live)
                    {
                        list.Add(col);
                    }
                }
            }
            return list;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            var x = a.Box();
            var y = b.Box();
            return x.min.x <= y.max.x && y.min.x <= x.max.x && x.min.y <= y.max.y && y.min.y <= x.max.y;
        }

        // One physics step: Enter for pairs that begin to overlap, Stay for those that go on,
        // Exit for those that stop.
        internal static void Step()
        {
            List<Collider2D> all = Colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    // Any two live colliders on different objects raise trigger messages here,
                    // with no isTrigger flag or Rigidbody2D as Unity requires, and no OnCollision
                    // message is ever sent.
                    if (all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
                    {
                        now.Add((all[i], all[j]));
                    }
                }
            }
            foreach (var pair in new List<(Collider2D, Collider2D)>(touching))
            {
                if (!now.Contains(pair))
                {
                    touching.Remove(pair);
                    Tell(pair, "OnTriggerExit2D");
                }
            }
            foreach (var pair in now)
            {
                Tell(pair, touching.Add(pair) ? "OnTriggerEnter2D" : "OnTriggerStay2D");
            }
        }

        static void Tell((Collider2D a, Collider2D b) pair, string message)
        {
            Tell(pair.a.gameObject, pair.b, message);
            Tell(pair.b.gameObject, pair.a, message);
        }

        static void Tell(GameObject go, Collider2D other, string message)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    Host.Send(mb, message, other);
                }
            }
        }
    }
}
