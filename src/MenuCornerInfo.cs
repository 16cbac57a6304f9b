/*
 * Corner text with two modes. In the editor it shows a random line from a fixed list, replaced
 * whenever the clock minute changes, followed by the current date and time. In builds it shows the
 * DailyBrain seed above the Text's original content. Either way the text shrinks to nothing while
 * SceneTransition.GAMEHIDING is set.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MenuCornerInfo : MonoBehaviour
{
	string info;
	Text text;

	int minute;
	RectTransform rect;
	string saved;

	// Use this for initialization
	void Start ()
	{
		text = GetComponent<Text>();
		rect = GetComponent<RectTransform>();
		// The authored text is captured once so that builds can append it after the seed each
		// frame.
		saved = text.text;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Application.isEditor)
		{
			System.DateTime now = System.DateTime.Now;
			// minute starts at 0, so during minute 0 info stays null until the minute changes;
			// string concatenation treats null as empty.
			if(minute != now.Minute){ NewWisdom(); }

			string s = info;
			minute = now.Minute;
			s += "\n GoNNER, updated "+now.ToShortDateString() + ", " + now.ToShortTimeString();
			text.text = s;
		}
		else
		{
			text.text = DailyBrain.Seed(0,true)+" \n"+saved;
		}

		Vector3 targscl = Vector3.one;
		if(SceneTransition.GAMEHIDING) targscl = Vector2.zero;
		// Uses unscaled time so the scaling still runs when the game's time scale is changed.
		rect.localScale = Vector3.Lerp(rect.localScale,targscl,24*Time.unscaledDeltaTime);
	}

	void NewWisdom ()
	{
		// Range returns 0 to 8 for ints, and the nine entries below each take one value as t
		// counts up.
		int ran = Random.Range(0,9);
		int t = 0;
		if(ran == t++) info = "The beginning is near";
		if(ran == t++) info = "Remember to forget what's important";
		if(ran == t++) info = "It's all made up";
		if(ran == t++) info = "Press jump to die";
		if(ran == t++) info = "Press jump to give up";
		if(ran == t++) info = "Press jump to try again";
		if(ran == t++) info = "Press jump to tell someone you love them";
		if(ran == t++) info = "Press jump to tell someone you love them";
		if(ran == t++) info = "It's only life";
	}
}
