// Stand-in for the Unity engine's 2D physics: box colliders that report when they begin to
// overlap, and a point test. There are no forces, gravity or other physics response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>
        /// A point test at origin against the colliders whose layer is in layerMask; where several
        /// hold the point, the one made last is hit.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D { collider = Colliders().LastOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Overlap(c, origin, Vector2.zero)) };
        }

        static IEnumerable<BoxCollider2D> Colliders()
        {
            return Engine.Live().Where(o => !o.destroying).SelectMany(o => o.components.OfType<BoxCollider2D>());
        }

        // The box's size in the world, scaled by its transform.
        static Vector2 Extent(BoxCollider2D box)
        {
            Vector3 scale = box.transform.localScale;
            return new Vector2(box.size.x * Math.Abs(scale.x), box.size.y * Math.Abs(scale.y));
        }

        static bool Overlap(BoxCollider2D box, Vector2 center, Vector2 size)
        {
            Vector3 position = box.transform.position;
            Vector2 extent = Extent(box);
            return Math.Abs(position.x - center.x) * 2 < extent.x + size.x
                && Math.Abs(position.y - center.y) * 2 < extent.y + size.y;
        }

        /// <summary>
        /// Each pair of colliders that begins to overlap, where one has a Rigidbody2D, sends
        /// OnTriggerEnter2D to both objects when either is a trigger, else OnCollisionEnter2D.
        /// </summary>
        internal static void Step()
        {
            List<BoxCollider2D> colliders = Colliders().ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider2D a = colliders[i], b = colliders[j];
                    if ((a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                        && Overlap(a, b.transform.position, Extent(b)))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Except(touching).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            touching = now;
        }
    }
}
