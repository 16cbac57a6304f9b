/*
 * A single speech text that grows in, follows a subject in screen space through Rigidbody2D
 * velocity, and once its timer (3 s by default) runs out shrinks and destroys itself. Awake adds
 * the physics components and placeholder text. Each SetText restarts the timer and shrinks the
 * scale so the text grows back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeakingInstanceBrain : MonoBehaviour
{
	Cooldown timer;
	Text text;
	RectTransform rect;
	SCON subject;
	string msg;
	float displaydistance,displaydistancetarget;
	Rigidbody2D body;
	BoxCollider2D box;

	Text TEXT {
		get{
			// The lookups are lazy because Awake calls SetText before any other setup, and
			// Update's direct use of text relies on this getter having run.
			if(text == null) text = GetComponent<Text>();
			return text;
		}
	}

	RectTransform RECT {
		get{
			if(rect == null) rect = GetComponent<RectTransform>();
			return rect;
		}
	}

	void Awake ()
	{
		box = gameObject.AddComponent<BoxCollider2D>();
		body = gameObject.AddComponent<Rigidbody2D>();
		body.constraints = RigidbodyConstraints2D.FreezeRotation;
		SetShadowColor();
		SetText ("[empty_msg]");
	}

	void SetShadowColor ()
	{
		Shadow[] shadows = GetComponents<Shadow>();
		foreach(var l in shadows) l.effectColor = Camera.main.backgroundColor;
	}

	// Update is called once per frame
	void Update ()
	{
		if(subject != null)
		{
			SetTrackingPosition();
			text.color = subject.GetColor(0);
		}

		Vector3 cscl = transform.localScale;
		Vector3 tscl = Vector3.one;

		if(timer.DONE)
		{
			tscl = Vector3.zero;
			// Once the timer is done, the object is destroyed as soon as its scale magnitude falls
			// below 0.05.
			if(cscl.magnitude < 0.05f) Destroy (gameObject);
		}
		cscl = Vector3.Lerp(cscl,tscl,16*Time.deltaTime);
		transform.localScale = cscl;

		timer.Count();
	}

	void SetTrackingPosition ()
	{
		Vector2 vec = Camera.main.WorldToScreenPoint(subject.transform.position);
		// Coordinates are cut to whole pixels, then clamped so the text stays an 8-pixel margin
		// plus its own size inside the screen.
		vec.x = (int)vec.x;
		vec.y = (int)(vec.y + displaydistance);

		int llimit = 8;
		int xlimit = (int)Mathf.Ceil(RECT.sizeDelta.x);
		int ylimit = (int)Mathf.Ceil(RECT.sizeDelta.y);
		
		if(vec.y > Screen.height-llimit-ylimit)  vec.y = Screen.height-llimit-ylimit;
		if(vec.y < llimit+ylimit) vec.y = llimit+ylimit;

		if(vec.x > Screen.width -llimit - xlimit) vec.x = Screen.width -llimit - xlimit;
		if(vec.x < llimit + xlimit) vec.x = llimit + xlimit;

		Vector2 vel = vec - new Vector2(transform.position.x,transform.position.y);
		// Velocity is five times the remaining gap, so a 100-pixel gap gives 500 per second.
		body.velocity = vel * 5f;

		//distance offset
		displaydistance = Mathf.Lerp(displaydistance,displaydistancetarget,6*Time.deltaTime);
	}

	public void Track (SCON subject)
	{
		this.subject = subject;

		// The text rises toward 128 pixels above the subject.
		displaydistancetarget = 128;
		Vector2 vec = Camera.main.WorldToScreenPoint(subject.transform.position);
		transform.position = vec;

	}

	public void SetText (string text)
	{
		msg = text;
		TEXT.text = text;
		SetTimer();

		box.size = new Vector2(Screen.width*2,10);

		// The scale is multiplied by 0.05 on each call rather than set, and Update lerps it back
		// toward 1.
		transform.localScale *= 0.05f;
	}

	public void SetTimer (float time=3)
	{
		timer = new Cooldown(time);
	}
}
