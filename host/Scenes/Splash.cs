// Scene "splash": the splash screen with its four logos of sprite letters, the two texts on a
// canvas, the fading sprite and the camera.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Splash()
    {
        Obj("GameSettings", null, typeof(GameSettings));
        DuskCamera().orthographicSize = 5f;

        GameObject canvas = Obj("Canvas", null, typeof(Canvas));
        Text top = Obj("TopText", canvas.transform, typeof(Text)).GetComponent<Text>();
        Text bottom = Obj("BottomText", canvas.transform, typeof(Text)).GetComponent<Text>();

        // The fading sprite is the splash object's first child, so its GetComponentInChildren finds it.
        GameObject splash = Obj("SplashScreen");
        GameObject fade = Obj("Fade", splash.transform, typeof(SpriteRenderer));
        fade.transform.localScale = new Vector3(40f, 40f, 1f);
        fade.GetComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);

        // Logo 0 comes with "proudly presents", 1 with "together with", 2 is the game's own and 3
        // asks for a key.
        string[] sounds = { "sfx_bottle events", "sfx_computer", "sfx_cool", "sfx_buttons" };
        LogoContainer[] logos = new LogoContainer[sounds.Length];
        for (int i = 0; i < logos.Length; i++)
        {
            GameObject logo = Obj("Logo" + i, null, typeof(LogoContainer));
            logo.transform.position = new Vector3(0f, -10f, 0f);
            logos[i] = logo.GetComponent<LogoContainer>();
            logos[i].sfxName = sounds[i];
            logos[i].x = 0.5f;
            logos[i].y = 1.5f;
            for (int k = 0; k < 5; k++)
            {
                GameObject l = Obj("Letter" + k, logo.transform, typeof(SpriteRenderer), typeof(LogoLetter));
                l.transform.localPosition = new Vector3(k - 2f, 0f, 0f);
                l.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("logo" + i + "_" + k);
            }
        }

        SplashScreen s = splash.AddComponent<SplashScreen>();
        s.logos = logos;
        s.topText = top;
        s.bottomText = bottom;
    }
}
