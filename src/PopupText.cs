/*
 * Shows a debug message for two seconds. The static Set works only while DebugControls.CHEATING
 * and finds the instance lazily. Update uses unscaled time, so the text shrinks away while the
 * game is hiding and clears after the timer even when time scale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupText : MonoBehaviour
{
    static PopupText inst;
    string info;
    Text text;
    int minute;
    RectTransform rect;
    float dietimer;
    void Start()
    {
        inst = this;
        text = GetComponent<Text>();
        rect = GetComponent<RectTransform>();
    }
    void Update()
    {
        Vector3 targetscale = Vector3.one;
        if(SceneTransition.GAMEHIDING)
        {
            targetscale = Vector2.zero;
        }
        // The lerp factor is 24 per unscaled second, which gives a quick, frame-rate-adjusted ease
        // toward the target scale.
        rect.localScale = Vector3.Lerp(rect.localScale,targetscale, 24 * Time.unscaledDeltaTime);
        if(dietimer > 0)
        {
            dietimer -= Time.unscaledDeltaTime;
        }
        else
        {
            text.text = string.Empty;
        }
    }

    void SetText(string s)
    {
        // Every new message restarts the two-second timer.
        dietimer = 2;
        if(text == null)
        {
            text = GetComponent<Text>();
        }
        text.text = s;
    }

	public static void Set(string t)
	{
        if(DebugControls.CHEATING)
        {
            if(inst == null)
            {
                inst = FindObjectOfType<PopupText>();
            }
            if(inst != null)
            {
                inst.SetText(t);
            }
        }
	}
}
