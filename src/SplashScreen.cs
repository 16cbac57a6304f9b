/*
 * Steps through a row of logos with captions, then fades out and loads the "menu" scene. After a
 * 1.5 second opening pause, each logo stays up for 7 seconds or until a fresh key press. A press
 * past the last logo clears the text and starts a 2.5 second fade, after which the scene loads.
 * Logos slide to fixed heights relative to the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rewired;

public class SplashScreen : MonoBehaviour
{
    static SplashScreen inst;
    public LogoContainer[] logos;
    public Text topText, bottomText;

    float timer, delay, firstDelay, startgametimer;
    bool done;
    bool gotomenu;
    int curLogo;
    SoundEffectsBank sfx;
    SpriteRenderer ren;
    bool releasedButton;
    Rewired.Player rewired;

    void Start()
    {
        inst = this;
        LevelSettings.RandomTileSet();
        ren = GetComponentInChildren<SpriteRenderer>();
        delay = 7f;
        Cursor.visible = false;

        timer = delay;
        sfx = gameObject.AddComponent<SoundEffectsBank>();

        firstDelay = 1.5f;
        startgametimer = 2.5f;
        StemHandler.Activate(0);
    }
    void Update()
    {
        if (firstDelay > 0f)
        {
            // This opening pause uses scaled time, while the logo timer uses unscaled time.
            firstDelay -= Time.deltaTime;
            return;
        }
        if (timer > 0f)
            timer -= Time.unscaledDeltaTime;
        else
        {
            // Automatic advance stops at the last logo; only a key press moves past it.
            if (curLogo < logos.Length - 1)
            {
                curLogo++;
                timer = delay;
            }
        }
        if (PlayerControls.AnyKey())
        {
            // A key must be released between presses, so holding it down skips just one logo.
            if (releasedButton)
            {
                releasedButton = false;
                if (curLogo < logos.Length)
                    sfx.MenuClick();
                if (curLogo == logos.Length - 1)
                {
                    sfx.LeaveSplashScreen();
                }
                curLogo++;
                timer = delay;
                if (logos.Length <= curLogo)
                {
                    SetText(string.Empty, string.Empty);
                    gotomenu = true;
                }
            }
        }
        else
            releasedButton = true;
        if (gotomenu)
        {
            startgametimer -= Time.deltaTime;
            Color c = Camera.main.backgroundColor;
            // Alpha rises from 0 to 1 as the timer falls from 2.5 to 0; with 1.25 seconds left, it
            // is 0.5.
            c.a = 1f - (startgametimer / 2.5f);
            ren.color = c;

            if (startgametimer < 0f)
            {
                StartGame();
            }
        }
        if (curLogo == 0)
        {
            SetText(string.Empty, Language.Get("proudly presents"));
        }
        if (curLogo == 1)
        {
            SetText(Language.Get("together with"), string.Empty);
        }
        if (curLogo == 2)
        {
            SetText(string.Empty, string.Empty);
        }
        if (curLogo == 3)
        {
            SetText(Language.Get("use gamepad"), Language.Get("press any key"));
        }

        if (logos.Length > curLogo)
        {
            for (int i = 0; i < logos.Length; i++)
            {
                // The current logo sits at 0.5, later ones at 1.5 and earlier ones at -0.5.
                logos[i].selected = i == curLogo;
                if (logos[i].selected)
                {
                    logos[i].SetY(0.5f);
                }
                else if (i > curLogo)
                    logos[i].SetY(1.5f);
                else
                    logos[i].SetY(-0.5f);
            }
        }
    }
    static Rewired.Player R
    {
        get { return inst.rewired; }
        set { inst.rewired = value; }
    }

    void AutomaticAssignJoystickID() // may as well be static i suppose
    {
        // Takes the first joystick with a button down this frame, removes every joystick from R,
        // and assigns that one to it.
        Joystick[] j = ReInput.controllers.GetJoysticks();
        for (int i = 0; i < ReInput.controllers.Joysticks.Count; i++)
        {
            if (ReInput.controllers.Joysticks[i].GetAnyButtonDown())
            {
                if (R.controllers.joystickCount > 0)
                {
                    for (int k = 0; k < R.controllers.Joysticks.Count; k++)
                        R.controllers.RemoveController(R.controllers.Joysticks[k]);
                }
                R.controllers.AddController(ReInput.controllers.Joysticks[i], true);
                break;
            }
        }
    }

    void StartGame()
    {
        SceneManager.LoadScene("menu");
    }

    void SetText(string top, string bottom)
    {
        topText.text = top;
        bottomText.text = bottom;
    }
}
