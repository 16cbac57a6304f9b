// Plain stand-in of the Unity engine's Camera: an unrotated orthographic view of the fixed screen.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public float orthographicSize { get; set; } = 5f;

        // The first enabled camera on an active object.
        public static Camera main
        {
            // No MainCamera tag is checked here, unlike Unity, whose main is the first enabled
            // camera tagged MainCamera.
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled) return c;
                return null;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3(c.x + (position.x - Screen.width * 0.5f) * u, c.y + (position.y - Screen.height * 0.5f) * u, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float u = UnitsPerPixel;
            return new Vector3((position.x - c.x) / u + Screen.width * 0.5f, (position.y - c.y) / u + Screen.height * 0.5f, position.z - c.z);
        }
    }
}
