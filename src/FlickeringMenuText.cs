/*
 * Recolours the attached UI Text every 0.1 to 0.3 seconds with a slightly jittered hue of the
 * chosen game colour, blended with the main camera's background at weight 0.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlickeringMenuText : MonoBehaviour
{

    private Text text;
    public FlickeringColor.GameColors myColor = FlickeringColor.GameColors.FRIEND;
    private float timer;
    public float sat = 0.7f, exp = 1f;

    void Start()
    {
        text = GetComponent<Text>();
    }

    void Update()
    {
        if (timer < 0f)
        {
            text.color = GenColor();
            timer = Random.Range(0.1f, 0.3f);
        }
        else
        {
            // Unscaled time keeps the flicker running even when Time.timeScale is zero.
            timer -= Time.unscaledDeltaTime;
        }
    }

    private Color GenColor()
    {
        float rmod = Random.Range(-0.05f, 0.05f);
        float hue = ColorSchemeManager.HUE(myColor);
        Color col = COLBOT.GENCOLOR(hue + rmod, sat, exp, 1f);
        return COLBOT.BlendColorsBalanced(col, Camera.main.backgroundColor, 0.3f);
    }
}
