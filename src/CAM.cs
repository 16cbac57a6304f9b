using UnityEngine;

/// <summary>
/// The game camera's helpers. inst is the CAM on the camera: while activated it places the camera
/// at the point that SET puts and LERP eases, plus a PUSH that eases back and a SHAKE that dies
/// away; SETZOOM sets the view's half height. WIDTH and HEIGHT are the view's half sizes in world
/// units.
/// </summary>
public class CAM : MonoBehaviour
{
    public static CAM inst;
    public bool activated = true;

    Camera cam;
    Vector2 position;
    Vector2 push;
    float shake;
    float zoom;
    float zoomtarget;
    bool lerpzoom;

    public static float HEIGHT
    {
        get { return Camera.main.orthographicSize; }
    }
    public static float WIDTH
    {
        get { return HEIGHT * Screen.width / Screen.height; }
    }

    void Awake()
    {
        inst = this;
        cam = GetComponent<Camera>();
        zoom = zoomtarget = cam.orthographicSize;
        position = transform.position;
    }

    void LateUpdate()
    {
        // The push eases back at a rate of 10 per second; a shake of 1 dies in a second.
        push = Vector2.Lerp(push, Vector2.zero, 10 * Time.unscaledDeltaTime);
        shake = Mathf.Max(0, shake - Time.unscaledDeltaTime);
        if (lerpzoom)
            zoom = Mathf.Lerp(zoom, zoomtarget, 3 * Time.unscaledDeltaTime);
        Apply();
    }

    void Apply()
    {
        if (!activated)
            return;
        cam.orthographicSize = zoom;
        Vector2 p = position + push + Random.insideUnitCircle * shake;
        transform.position = new Vector3(p.x, p.y, transform.position.z);
    }

    public static void SET(Vector2 pos)
    {
        if (inst == null)
            return;
        inst.position = pos;
        inst.Apply();
    }

    /// <summary>
    /// Moves the view the fraction t of the way to pos.
    /// </summary>
    public static void LERP(Vector2 pos, float t)
    {
        if (inst == null)
            return;
        SET(Vector2.Lerp(inst.position, pos, t));
    }

    public static void PUSH(Vector2 dir)
    {
        if (inst == null)
            return;
        inst.push += dir;
    }

    /// <summary>
    /// Shakes the view by amount world units, when the settings allow screen shake.
    /// </summary>
    public static void SHAKE(float amount)
    {
        if (inst == null || !GameSettings.SETTINGS.screenshake)
            return;
        inst.shake = Mathf.Max(inst.shake, amount);
    }

    /// <summary>
    /// Sets the view's half height at once, or eases to it when lerp is set.
    /// </summary>
    public static void SETZOOM(float z, bool lerp)
    {
        if (inst == null)
            return;
        inst.zoomtarget = z;
        inst.lerpzoom = lerp;
        if (!lerp)
            inst.zoom = z;
        inst.Apply();
    }

    public static bool ONSCREEN(Vector2 pos)
    {
        return ONSCREEN(pos, 0, 0);
    }

    public static bool ONSCREEN(Vector2 pos, Vector2 margin)
    {
        return ONSCREEN(pos, margin.x, margin.y);
    }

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
