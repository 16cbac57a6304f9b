// Plain stand-in of the Unity engine's 2D colliders (Collider2D, BoxCollider2D, CircleCollider2D, PolygonCollider2D): shapes placed by their transform.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Rigidbody2D Body { get { return gameObject.GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 ToWorld(Vector2 p) { return transform.TransformPoint(p); }

        internal float WorldScale()
        {
            Vector3 s = transform.lossyScale;
            return Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }

        // The world outline, or null for a circle.
        internal virtual Vector2[] WorldPolygon() { return null; }

        internal virtual void WorldCircle(out Vector2 center, out float r) { center = Vector2.zero; r = 0f; }
    }

    public sealed class BoxCollider2D : Collider2D
    {
        /// <summary>
        /// Starts at 1 by 1 even on an object with a sprite, where Unity fits a newly added box to
        /// the sprite's bounds.
        /// </summary>
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2[] WorldPolygon()
        {
            Vector2 h = size * 0.5f;
            Vector2 o = offset;
            return new Vector2[] {
                ToWorld(o + new Vector2(-h.x, -h.y)), ToWorld(o + new Vector2(h.x, -h.y)),
                ToWorld(o + new Vector2(h.x, h.y)), ToWorld(o + new Vector2(-h.x, h.y))
            };
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override void WorldCircle(out Vector2 center, out float r)
        {
            center = ToWorld(offset);
            r = radius * WorldScale();
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        internal override Vector2[] WorldPolygon()
        {
            Vector2[] w = new Vector2[points.Length];
            for (int i = 0; i < w.Length; i++) w[i] = ToWorld(points[i] + offset);
            return w;
        }
    }
}
