// Stand-in for the Unity engine: plain physics. Every enabled collider is a unit cube at its
// object's position; the ground is the plane y = 0.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField]
        bool enabledValue = true;
        public bool isTrigger;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>Moves the transform; the ground at y = 0 stops it.</summary>
        public void Move(Vector3 motion)
        {
            // Unity's Move sweeps against every collider and returns CollisionFlags; this stub
            // only stops at the plane y = 0.
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class Collider2D : Behaviour { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }

        internal Collision(GameObject other) { gameObject = other; }
    }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public static class Physics
    {
        /// <summary>Hits the ground plane.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            // Unity's Raycast tests scene colliders and also fills point and distance; this stub
            // tests only the plane y = 0 and sets only the normal.
            if (origin.y < 0 || direction.y >= 0) return false;
            hitInfo.normal = Vector3.up;
            return true;
        }

        /// <summary>
        /// Moves rigidbodies by their velocity, then sends OnTriggerEnter or OnCollisionEnter for
        /// each pair of colliders that began to overlap.
        /// </summary>
        internal static void Step(float deltaTime, ref HashSet<long> contacts)
        {
            foreach (Rigidbody body in Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
            {
                // Unlike Unity, no gravity is applied whatever useGravity says, and below only
                // Enter messages are sent, never Stay or Exit.
                body.transform.position += body.velocity * deltaTime;
            }
            List<Collider> colliders = Live(Host.objects.SelectMany(g => g.GetComponents<Collider>())).ToList();
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.gameObject == b.gameObject || !Overlap(a.transform.position, b.transform.position)) continue;
                    long key = ((long)a.id << 32) | (uint)b.id;
                    now.Add(key);
                    if (contacts.Contains(key)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, b, "OnTriggerEnter", b);
                        Send(b, a, "OnTriggerEnter", a);
                    }
                    else if (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                    {
                        Send(a, b, "OnCollisionEnter", new Collision(b.gameObject));
                        Send(b, a, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            }
            contacts = now;
        }

        static IEnumerable<Collider> Live(IEnumerable<Collider> colliders)
        {
            return colliders.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy);
        }

        static void Send(Collider receiver, Collider other, string message, object value)
        {
            if (Live(new[] { receiver, other }).Count() < 2) return;
            foreach (MonoBehaviour mb in receiver.gameObject.GetComponents<MonoBehaviour>())
            {
                if (!mb.destroyed) Host.Call(mb, message, value);
            }
        }

        static bool Overlap(Vector3 a, Vector3 b)
        {
            return System.Math.Abs(a.x - b.x) < 1 && System.Math.Abs(a.y - b.y) < 1 && System.Math.Abs(a.z - b.z) < 1;
        }
    }
}
