/*
 * Eases a logo toward a point given as fractions of the screen, and grows it toward a target
 * scale, both with unscaled time. While selected, it starts its splash sound once and hooks each
 * letter's renderer to that sound's audio source. When deselected, it stops the sound; signaled
 * remembers which of the two states applies.
 */
using UnityEngine;

public class LogoContainer : MonoBehaviour
{
    public float y = .3f;
    public float x = 0.5f;
    public float dist;
    private SoundEffectsBank sfxBank;
    public string sfxName = "sfx_bottle events";
    public bool makeSounds = true;
    public bool selected;
    private bool signaled;
    
    void Awake()
    {
        sfxBank = gameObject.AddComponent<SoundEffectsBank>();
        
    }

    private float scaleTarget = 1;

    private Vector3 defaultScale;
    /// <summary>
    /// Starts at zero, so the logo grows in from nothing once Update runs.
    /// </summary>
    private float scale;
    private LogoLetter[] letters;
    private SFX sfx;
    private Canvas canvas;

    void Start()
    {
        defaultScale = transform.localScale;
        letters = GetComponentsInChildren<LogoLetter>();
        canvas = FindObjectOfType<Canvas>();
    }

    // Update is called once per frame
    void Update () {
	    SetPosition();
	    transform.localScale = defaultScale * scale;
	    scale = Mathf.Lerp(scale, scaleTarget, 12*Time.unscaledDeltaTime);
    }

    public void SetPosition(bool fixedX = false)
    {
        // x and y are screen fractions, so 0.5 and 0.3 mean halfway across and three tenths up
        // from the bottom edge.
        Vector2 targetpos = Camera.main.ScreenToWorldPoint(new Vector2(x * Screen.width, y * Screen.height));
        // The lerp factor is 12 times the frame time: at 60 fps it is 0.2, closing a fifth of the
        // remaining gap each frame.
        Vector2 p = Vector2.Lerp(transform.position, targetpos, 12 * Time.unscaledDeltaTime);
        if (fixedX) p.x = targetpos.x;
        transform.position = p;
        // dist is the distance still left to the target after this step.
        dist = (targetpos - p).magnitude;

        if (makeSounds)
        {
            
            if (selected && !signaled)
            {
                print("trying to play sfx");
                sfx = sfxBank.SplashLogo(sfxName);

                if (sfx != null)
                {
                    foreach (LogoLetter letter in letters)
                    {
                        if (letter != null && letter.sr != null)
                        {
                            letter.sr.ListenTo(sfx.SOURCE);
                        }
                    }
                }
                signaled = true;
            }
        }

        if (!selected && signaled)
        {
            if (sfx != null)
            {
                signaled = false;
                print("stopped sfx");
        
                sfx.STOP();
            }
        }
    }

    public void SetY(float y)
    {
        this.y = y;
    }

    public void SetScale(float s)
    {
        scaleTarget = s;
        // Setting a target also activates the object, so Update runs.
        gameObject.SetActive(true);
    }
	
}
