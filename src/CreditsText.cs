/*
 * Places one line of scrolling credits. Setup stores its slot index, base position, text and title
 * styling. Each frame the owner passes a shared clock through SetTime, and Update raises the line
 * by height * canvas scale for every unit that clock is past index, adding wobble on top.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsText : MonoBehaviour {
    const float height = 64;

    RectTransform rect;
    public Text text;
    Color c;
    Vector2 pos;
    ButtonWobble wob;
    Canvas canvas;
    float index;
    bool title;
    float wobspeed;
    float time;
    void Update() {
        rect.rotation = Quaternion.Euler(0, 0, wob.Angle(wobspeed));
        // For example, with index 3 and time 5 the line sits 2 * 64 = 128 canvas-scaled units
        // above pos, and it sits below pos while time < index.
        rect.position = pos + wob.Offset(wobspeed) + (Vector2.up * height * canvas.scaleFactor) * (time - index);
    }
    public void SetTime(float t) {
        time = t;
    }
    public void Setup(float index, Vector2 pos,string t,bool title) {
        this.index = index;
        text = GetComponent<Text>();
        rect = GetComponent<RectTransform>();
        wob = GetComponent<ButtonWobble>();
        this.pos = pos;

        text.text = t;
        c = Color.white;
        this.title = title;
        
        // Titles blend further toward the camera background (0.55 against 0.2), wobble at 0.5
        // instead of 10, and are scaled up 1.3 times.
        if (title) {
            c = COLBOT.BlendColors(c, Camera.main.backgroundColor, 0.55f, 1);
            wobspeed = 0.5f;
            rect.localScale = Vector3.one * 1.3f;
        } else {
            c = COLBOT.BlendColors(c, Camera.main.backgroundColor, 0.2f, 1);
            wobspeed = 10;
        }
        text.color = c;
        // Update reads canvas, rect and wob, so Setup must run before the first Update.
        canvas = GetComponentInParent<Canvas>();
    }
    public float Height { get { return rect.rect.height; } }
    public float Ypos { get { return rect.position.y; } }
}
