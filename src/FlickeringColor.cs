using UnityEngine;

/// <summary>
/// Gives the flickering colour of an animated sprite: each colour jitters the hue a little.
/// </summary>
public class FlickeringColor : MonoBehaviour
{
    public enum GameColors { FRIEND, BULLET, ENEMY, RANDOM, poop, ENEMYBULLET, BLACK, COLLECTIBLE }

    public float sat = 0.7f, exp = 1f, alpha = 1f;
    public GameColors myColor;
    public bool coloredalways;
    // Flicker on unscaled time, and on while paused; the jitter here is fresh at each call, so it
    // flickers the same either way.
    public bool unscaledbytime, unscaledbypause;
    public float backgroundblend;
    public float hueoffset;

    public void SetAlpha(float a)
    {
        alpha = a;
    }

    /// <summary>
    /// Puts a fresh colour on the sprite now instead of at its next update.
    /// </summary>
    public void UpdateColors()
    {
        GetComponent<SpriteRenderer>().color = GenColor();
    }

    /// <summary>
    /// A colour of this flicker, as GenColor gives.
    /// </summary>
    public Color COLOR
    {
        get { return GenColor(); }
    }

    public Color GenColor()
    {
        // The team hue of myColor from the colour scheme; with no scheme present it is 0.
        float hue = ColorSchemeManager.HUE(myColor) + hueoffset;
        Color c = COLBOT.GENCOLOR(hue + Random.Range(-0.05f, 0.05f), sat, exp, alpha);
        if (backgroundblend > 0)
            c = COLBOT.BlendColors(c, Camera.main.backgroundColor, backgroundblend, alpha);
        return c;
    }

    public Color GenColor(int layer)
    {
        return GenColor();
    }

    /// <summary>
    /// Takes on the other flicker's modifiers: its alpha and its blend toward the background.
    /// </summary>
    public void GetModifierColorFrom(FlickeringColor other)
    {
        alpha = other.alpha;
        backgroundblend = other.backgroundblend;
    }

    /// <summary>
    /// Moves the colours the fraction blend of the way toward the camera's background; layer -1
    /// means every layer.
    /// </summary>
    public void SetBackgroundBlend(float blend, int layer = -1)
    {
        backgroundblend = blend;
    }
}
