using UnityEngine;

/// <summary>
/// A piece of the level's surface. Setup makes it a solid strip from start to end, on the right
/// of the line when walking from start to end; surfacenormal points out of it.
/// </summary>
public class SurfaceBrain : MonoBehaviour
{
    public Vector2 surfacenormal = Vector2.up;

    public void Setup(Vector2 start, Vector2 end)
    {
        float thickness = 0.5f;
        Vector2 mid = (start + end) * 0.5f;
        Vector2 along = end - start;
        Vector2 back = new Vector2(along.y, -along.x).normalized * thickness;
        transform.position = mid;
        PolygonCollider2D poly = gameObject.GetComponent<PolygonCollider2D>();
        if (poly == null)
            poly = gameObject.AddComponent<PolygonCollider2D>();
        poly.points = new Vector2[] { start - mid, end - mid, end - mid + back, start - mid + back };
        SetNormal(-back);
        // The surface goes on the first layer that the settings' surface mask holds.
        int mask = GameSettings.SETTINGS.surfacemask;
        for (int i = 0; i < 32; i++)
        {
            if ((mask & (1 << i)) != 0)
            {
                gameObject.layer = i;
                break;
            }
        }
    }

    public void SetNormal(Vector2 normal)
    {
        surfacenormal = normal.normalized;
    }
}
