/*
 * Supplies wobble values for a button. A SoundReaction and RanDir components, attached lazily,
 * give a noisy direction and shake that callers read as an angle, a normalized angle or an offset.
 * The strength multiplier mod jumps to 4 on Boost and eases back toward 1 in unscaled time, so the
 * effect keeps running while paused.
 */
using UnityEngine;

public class ButtonWobble : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Setup waits for the first Update, and until then every query returns a neutral result.
		if (!addedSR) {
			sr = GetComponent<SoundReaction> () ?? gameObject.AddComponent<SoundReaction> ();
			sr.ListenToEverything ();
			rd = GetComponent<RanDir> () ?? gameObject.AddComponent<RanDir> ();
			// an is a second RanDir of its own, so the angle and the offset keep their speeds.
			an = gameObject.AddComponent<RanDir> ();
			rd.unscaledByTime = true;
			an.unscaledByTime = true;
			addedSR = true;
		}

		mod = Mathf.Lerp (mod, 1, 12 * Time.unscaledDeltaTime);
	}

	float mod;

	public void Boost(){
		mod = 4;
	}

	RanDir rd,an;
	SoundReaction sr;

	bool addedSR;

	public float Angle(float f){
		Vector2 v = Vector2.zero;
		if (addedSR) {



			// Inputs below 0.01 pause the sound reaction and inputs above resume it; exactly 0.01
			// leaves its state as it was.
			if (f < 0.01f) {
				sr.Pause ();
			}
			if (f > 0.01f) {
				sr.Resume ();
			}
			v = an.DIR * 0.1f*mod * sr.Sine (mod) + Vector2.right;

			an.SetSpeed (8 * mod * f);
		}

		return Mathf.Atan2 (v.y, v.x) * Mathf.Rad2Deg;
	}

	public float Value(float f){
		Vector2 v = Vector2.zero;
		if (addedSR) {



			if (f < 0.01f) {
				sr.Pause ();
			}
			if (f > 0.01f) {
				sr.Resume ();
			}
			v = an.DIR * 0.1f*mod * sr.Sine (mod) + Vector2.right;

			an.SetSpeed (8 * mod * f);
		}

		// Dividing by PI gives the angle in -1..1 instead of degrees.
		return Mathf.Atan2 (v.y, v.x) / Mathf.PI;
	}

	public Vector2 Offset(float f){
		if (addedSR) {
			rd.SetSpeed (5.4123125f * mod * f);
			return sr.Shaking () * mod * 8;
		}

		return Vector2.zero;
	}
}
