// Plain stand-in of the Unity engine's Collision2D and RaycastHit2D: what a contact or a ray hit reports.
namespace UnityEngine
{
    public class Collision2D
    {
        internal Collision2D(Collider2D collider) { this.collider = collider; }

        // The other object's collider.
        public Collider2D collider { get; private set; }
        // The other body's object, or the other collider's when it has no body.
        public GameObject gameObject
        {
            get { Rigidbody2D b = collider.Body; return b != null ? b.gameObject : collider.gameObject; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }
}
