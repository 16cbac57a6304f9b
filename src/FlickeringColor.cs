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

    public Color GenColor()
    {
        // The team hue of myColor from the colour scheme; with no scheme present it is 0.
        float hue = ColorSchemeManager.HUE(myColor);
        return COLBOT.GENCOLOR(hue + Random.Range(-0.05f, 0.05f), sat, exp, alpha);
    }
}
