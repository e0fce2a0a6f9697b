// Stand-in for the Unity engine (not Unity's code): circle and sphere colliders, bodies moved by
// their velocity, and the trigger and collision messages that the game's scripts receive.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>The 3D collider.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Fisica.Colisionadores().OfType<CircleCollider2D>()
                .Where(c => Vector2.Distance(point, c.transform.position) <= radius + c.radius).ToArray();
    }

    /// <summary>One physics step: bodies move, then overlaps that begin or end send their messages.</summary>
    internal static class Fisica
    {
        internal static HashSet<(Component, Component)> contactos = new HashSet<(Component, Component)>();

        internal static List<Component> Colisionadores() => Host.Activos()
            .Where(c => c is CircleCollider2D || c is SphereCollider)
            .Where(c => ((Behaviour)c).enabled).ToList();

        internal static void Paso()
        {
            foreach (var rb in Host.Activos().OfType<Rigidbody2D>().ToList())
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);

            var cols = Colisionadores();
            var ahora = new HashSet<(Component, Component)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].gameObject != cols[j].gameObject && Solapan(cols[i], cols[j]))
                        ahora.Add((cols[i], cols[j]));

            foreach (var (a, b) in ahora.Except(contactos).ToList())
            {
                if (a is Collider2D a2 && b is Collider2D b2)
                {
                    if (a2.isTrigger || b2.isTrigger)
                    {
                        a.gameObject.Mensaje("OnTriggerEnter2D", b);
                        b.gameObject.Mensaje("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.Mensaje("OnCollisionEnter2D", new Collision2D(b.gameObject));
                        b.gameObject.Mensaje("OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
                else if (((Collider)a).isTrigger || ((Collider)b).isTrigger)
                {
                    a.gameObject.Mensaje("OnTriggerEnter", b);
                    b.gameObject.Mensaje("OnTriggerEnter", a);
                }
            }
            foreach (var (a, b) in contactos.Except(ahora).ToList())
                if (a is Collider2D a2 && b is Collider2D b2 && (a2.isTrigger || b2.isTrigger))
                {
                    a.gameObject.Mensaje("OnTriggerExit2D", b);
                    b.gameObject.Mensaje("OnTriggerExit2D", a);
                }
            contactos = ahora;
        }

        private static bool Solapan(Component a, Component b)
        {
            if (a is CircleCollider2D c1 && b is CircleCollider2D c2)
                return Vector2.Distance(a.transform.position, b.transform.position) <= c1.radius + c2.radius;
            return a is SphereCollider s1 && b is SphereCollider s2
                && Vector3.Distance(a.transform.position, b.transform.position) <= s1.radius + s2.radius;
        }
    }
}
