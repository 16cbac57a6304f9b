using UnityEngine;

/// <summary>
/// Fades the brightness of the object's flickering colour to a level over some seconds, e.g.
/// FadeTo(0.5f, 1) halves it within a second.
/// </summary>
public class FlickerFader : MonoBehaviour
{
    FlickeringColor flicker;
    float from;
    float to;
    float length;
    float timer = -1f;

    void Start()
    {
        flicker = GetComponentInChildren<FlickeringColor>();
    }

    public void FadeTo(float level, int seconds)
    {
        from = flicker.exp;
        to = level;
        length = seconds;
        timer = 0f;
    }

    void Update()
    {
        if (timer >= 0f)
        {
            timer += Time.deltaTime;
            flicker.exp = Mathf.Lerp(from, to, timer / length);
            if (timer >= length)
            {
                timer = -1f;
            }
        }
    }
}
