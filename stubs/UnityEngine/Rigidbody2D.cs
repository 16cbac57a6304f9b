// Plain stand-in of the Unity engine's Rigidbody2D: a body that Physics2D.Simulate moves by its velocity and gravity.
namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3,
        FreezeAll = 7
    }

    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public RigidbodyConstraints2D constraints { get; set; }

        // A kinematic body keeps its velocity (no gravity) and collides only with dynamic bodies.
        public bool isKinematic { get; set; }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }
    }
}
