/*
 * Drives one animated row of a highscore list. Setup gives the row a home position and its text.
 * Each frame, Update eases the row's position, scale and rotation toward targets, plus a wobble.
 * Removal shrinks the row until it destroys itself. SetupAnimation can attach a separate sprite
 * object, which Update keeps on the text's screen position and in step with its flicker settings;
 * OnDestroy removes that object too. All easing uses unscaled time, so rows keep moving while the
 * game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighscoreText : MonoBehaviour
{

    /// <summary>
    /// Radius of the random start scatter around the home position in Setup.
    /// </summary>
    private const float height = 64;
    public AnimationBrain anim;
    private RectTransform rect;
    private Text text;
    private Color c;
    private Vector2 pos;

    private ButtonWobble wob;
    private Canvas canvas;
    private float wobspeed;
    public IndependentFlickerColor flicker;
    private float animscale;
    private float animflip = 1;
    private float zmod;
    public bool removing;
    private bool toprow;
    private bool hasbeenshown;
    private Vector2 offset;
    private FlickeringColor flick;
    
    private void Awake()
    {
        text = GetComponent<Text>();
        rect = GetComponent<RectTransform>();
        wob = GetComponent<ButtonWobble>();
        flicker = gameObject.AddComponent<IndependentFlickerColor>();
        flicker.myColor = FlickeringColor.GameColors.ENEMY;
        flicker.unscaled = true;
        // Starts at zero scale so every row grows in from nothing.
        rect.localScale = Vector2.zero;

        // Per-row randomness: offset is where the row drifts while hidden, up to a tenth of the
        // screen width away, and zmod varies how fast this row eases.
        offset = Random.insideUnitCircle*Screen.width*0.1f;
        zmod = Random.Range(-2f, 4f);
    }

    private void Update()
    {
        c = flicker.COLOR;
        text.color = c;
        
        if (anim != null)
        {
            Vector2 p = Camera.main.ScreenToWorldPoint(rect.position);
            anim.transform.position = p;
            anim.transform.rotation = rect.rotation;
            // flick is set only by SetupAnimation, the same call that creates anim; the sprite's
            // flicker copies myColor, sat and exp from the text each frame.
            flick.myColor = flicker.myColor;
            flick.sat = flicker.sat;
            flick.exp = flicker.exp;
        }

        Vector2 targetpos = pos;
        Vector3 targetscale = Vector3.one;
        // Per-frame lerp factor: zmod spans -2 to 4, so the rate is 4 to 10 per second; at zmod 0
        // and 60 fps it is 6/60 = 0.1, closing a tenth of the gap each frame.
        float speed = (6 + zmod) * Time.unscaledDeltaTime;
        // Leaving, or a global scene hide, shrinks the row to zero and pushes it out by its random
        // offset; the normal targets come back once both are clear.
        if (removing || SceneTransition.GAMEHIDING)
        {
            targetscale *= 0;
            targetpos += offset;
        }
        
        rect.position = Vector2.Lerp(rect.position, targetpos + wob.Offset(wobspeed), speed);
        rect.localScale = Vector3.Lerp(rect.localScale, targetscale, speed);
        rect.rotation = Quaternion.Lerp(rect.rotation, Quaternion.Euler(0, 0, wob.Angle(wobspeed)), speed);
        
        if (anim != null)
        {
            // animflip keeps the sprite mirrored while it grows toward animscale.
            anim.scon.SetScaleTarget(targetscale.x * animscale * animflip, targetscale.y * animscale, speed);
        }

        if (removing)
        {
            // The scale (s,s,s) has magnitude about 1.73 s, so this fires once s drops below about
            // 0.0144.
            if (rect.localScale.magnitude < 0.025f)
            {
                Destroy(gameObject);
            }
        }
    }

    public void SetToprow()
    {
        toprow = true;
        // Snaps to the home position instead of easing in.
        rect.position = pos;
    }

    public void Setup(Vector2 pos, string t)
    {
        this.pos = pos;
        text.text = t;

        // Starts scattered up to height away with up to 20 degrees of tilt; Update then eases the
        // row home.
        rect.position = pos + Random.insideUnitCircle*height;
        rect.rotation = Quaternion.Euler(0, 0, Random.Range(-20f, 20f));
        wobspeed = 0.2f;
        canvas = GetComponentInParent<Canvas>();
    }

    public void SetupAnimation(string sheet, int startframe, int frames, float scale = 1, bool flip = true)
    {
        // The sprite lives on its own GameObject, not under the text, so OnDestroy must remove it.
        GameObject obj = new GameObject("highscore anim");
        anim = obj.AddComponent<AnimationBrain>();
        anim.scon.SetupScon(sheet, 0, 1, 16, 1);
        anim.scon.AddAnimation("idle", startframe, frames, true);
        anim.scon.SetScaleFully(scale * (flip ? -1 : 1), scale);
        if (sheet == "weapons") anim.scon.SetRotationFully(Vector2.left);
        anim.scon.SetDeltaTimeUnscaled(true);
        anim.scon.SetColors(COLBOT.BlendColors(Color.white, Camera.main.backgroundColor, 0.3f, 1));
        anim.scon.UpdateWhenPaused(true);
        flick = anim.CreateFlicker();
        flick.unscaledbytime = true;
        flick.unscaledbypause = true;
        // Zeroed at the end so the sprite grows in with the text through SetScaleTarget in Update.
        anim.scon.SetScaleFully(0, 0);

        animscale = scale;
        animflip = flip ? -1 : 1;
    }

    public void Center()
    {
        rect.pivot = new Vector2(0.5f, 0.5f);
    }

    private void OnDestroy()
    {
        if (anim != null) Destroy(anim.gameObject);
    }

    public void MakeMyScore()
    {
        flicker.myColor = FlickeringColor.GameColors.FRIEND;
        flicker.sat = 0.7f;
    }
}
