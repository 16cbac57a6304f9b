using UnityEngine;

/// <summary>
/// The game camera's helpers.
/// </summary>
public class CAM : MonoBehaviour
{
    /// <summary>
    /// True when pos lies in the main camera's view grown by mx and my world units on each side
    /// (a negative margin shrinks it).
    /// </summary>
    public static bool ONSCREEN(Vector3 pos, float mx, float my)
    {
        Camera cam = Camera.main;
        float h = cam.orthographicSize;
        float w = h * Screen.width / Screen.height;
        Vector3 d = pos - cam.transform.position;
        return Mathf.Abs(d.x) <= w + mx && Mathf.Abs(d.y) <= h + my;
    }
}
