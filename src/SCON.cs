using UnityEngine;

/// <summary>
/// Drives a sprite's SpriteRenderer: its scale eases back toward 1 after SetScale, and its colour
/// is taken from flicker each frame when it has one.
/// </summary>
public class SCON : MonoBehaviour
{
    public FlickeringColor flicker;

    SpriteRenderer ren;
    Vector2 scale = Vector2.one;
    Vector2 scaleTarget = Vector2.one;

    void Awake()
    {
        ren = GetComponent<SpriteRenderer>();
        if (ren == null)
            ren = gameObject.AddComponent<SpriteRenderer>();
    }

    void Update()
    {
        scale = Vector2.Lerp(scale, scaleTarget, 12f * Time.deltaTime);
        transform.localScale = new Vector3(scale.x, scale.y, 1f);
        if (flicker != null)
            ren.color = flicker.GenColor();
    }

    public void SetScale(float x, float y)
    {
        scale = new Vector2(x, y);
    }
}
