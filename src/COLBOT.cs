using UnityEngine;

/// <summary>
/// Colour helpers.
/// </summary>
public static class COLBOT
{
    /// <summary>
    /// The colour of hue (wrapping around 0..1), saturation sat and brightness exp, with alpha.
    /// </summary>
    public static Color GENCOLOR(float hue, float sat, float exp, float alpha = 1f)
    {
        float h = (hue - Mathf.FloorToInt(hue)) * 6f;
        int i = (int)h % 6;
        float f = h - (int)h;
        float p = exp * (1f - sat);
        float q = exp * (1f - sat * f);
        float t = exp * (1f - sat * (1f - f));
        if (i == 0) return new Color(exp, t, p, alpha);
        if (i == 1) return new Color(q, exp, p, alpha);
        if (i == 2) return new Color(p, exp, t, alpha);
        if (i == 3) return new Color(p, q, exp, alpha);
        if (i == 4) return new Color(t, p, exp, alpha);
        return new Color(exp, p, q, alpha);
    }

    /// <summary>
    /// How bright a colour is, 0..1: the mean of its channels.
    /// </summary>
    public static float ColorIntensity(Color c)
    {
        return (c.r + c.g + c.b) / 3f;
    }

    /// <summary>
    /// a moved the fraction t of the way toward b.
    /// </summary>
    public static Color BlendColors(Color a, Color b, float t)
    {
        return Color.Lerp(a, b, t);
    }

    /// <summary>
    /// a moved the fraction t of the way toward b, with the given alpha.
    /// </summary>
    public static Color BlendColors(Color a, Color b, float t, float alpha)
    {
        Color c = Color.Lerp(a, b, t);
        c.a = alpha;
        return c;
    }

    /// <summary>
    /// a moved the fraction t of the way toward b, and kept as bright as a was.
    /// </summary>
    public static Color BlendColorsBalanced(Color a, Color b, float t)
    {
        Color c = Color.Lerp(a, b, t);
        float i = ColorIntensity(c);
        if (i > 0)
            c = new Color(c.r, c.g, c.b) * (ColorIntensity(a) / i);
        c.a = a.a;
        return c;
    }
}
