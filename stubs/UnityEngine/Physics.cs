// Stand-in for the Unity engine's 2D physics, not the engine itself. There is no gravity, no
// movement by velocity and no contact detection: the host reports contacts by sending
// OnTriggerEnter2D, OnCollisionEnter2D and the rest as messages. Points are looked up in the
// boxes of enabled BoxCollider2Ds of active objects.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal bool Holds(Vector2 point)
        {
            Vector3 scale = transform.LossyScale;
            Vector2 center = transform.position;
            return Mathf.Abs(point.x - center.x) <= Mathf.Abs(size.x * scale.x) / 2f
                && Mathf.Abs(point.y - center.y) <= Mathf.Abs(size.y * scale.y) / 2f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; private set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;

        /// <summary>
        /// A force over one physics step of 0.02 s on a mass of 1, added to the velocity at once.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * 0.02f;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The first enabled collider of an active object whose box holds the point.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (GameObject go in Engine.Objects)
            {
                foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
                {
                    if (box.enabled && go.activeInHierarchy && box.Holds(point))
                    {
                        return box;
                    }
                }
            }
            return null;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = OverlapPoint(origin) };
        }
    }
}
