using UnityEngine;

/// <summary>
/// A flickering colour for things without a sprite of their own (texts, lightning): COLOR is the
/// colour of the moment, renewed every 0.05 seconds of game time, or of real time when unscaled.
/// </summary>
public class IndependentFlickerColor : MonoBehaviour
{
    public FlickeringColor.GameColors myColor;
    public float sat = 0.7f;
    public float exp = 1f;
    public bool unscaled;

    Color color = Color.white;
    float timer;

    public Color COLOR
    {
        get
        {
            return color;
        }
    }

    void Update()
    {
        timer -= unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        if (timer < 0f)
        {
            color = GenColor();
            timer = 0.05f;
        }
    }

    public Color GenColor()
    {
        // The team hue of myColor, as a sprite's flicker has it.
        return COLBOT.GENCOLOR(ColorSchemeManager.HUE(myColor) + Random.Range(-0.05f, 0.05f), sat, exp, 1f);
    }
}
