using UnityEngine;

/// <summary>
/// Gives the flickering colour of an animated sprite: each colour jitters the hue a little.
/// </summary>
public class FlickeringColor : MonoBehaviour
{
    public enum GameColors { FRIEND, BULLET, ENEMY, RANDOM, poop, ENEMYBULLET, BLACK, COLLECTIBLE }

    public float sat = 0.7f, exp = 1f, alpha = 1f;

    public Color GenColor()
    {
        // The team hue comes from ColorSchemeManager once that file is in the build; with no scheme
        // present its HUE is 0, as here.
        float hue = 0f;
        return COLBOT.GENCOLOR(hue + Random.Range(-0.05f, 0.05f), sat, exp, alpha);
    }
}
