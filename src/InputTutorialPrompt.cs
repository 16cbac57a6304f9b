/*
 * A tutorial panel that highlights the letter group for one action. Jump, Shoot and Reload also
 * raise the player's input prompt. Display brightens the chosen group and dims every other letter,
 * then keeps the panel up for one second. Update counts that second down, hides the panel and
 * plays the hide sound once, unless alwaysDisplay holds it open.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputTutorialPrompt : MonoBehaviour {

	LogoContainer lc;
	SoundEffectsBank sfx;
	float displaytimer,curve;

	[SerializeField] List<LogoLetter> jump = new List<LogoLetter>();
	[SerializeField] List<LogoLetter> shoot = new List<LogoLetter>();
	[SerializeField] List<LogoLetter> reload = new List<LogoLetter>();
	[SerializeField] List<LogoLetter> movement = new List<LogoLetter>();
	[SerializeField] List<LogoLetter> misc = new List<LogoLetter>();
	List<LogoLetter> all = new List<LogoLetter>();

	public bool alwaysDisplay;

	// Use this for initialization
	void Start ()
	{
		lc = GetComponent<LogoContainer>();
		sfx = GetComponent<SoundEffectsBank>();

		// all collects every group so Display can dim them; a letter listed in two groups is added
		// twice.
		for(int i=0; i<jump.Count; i++) all.Add(jump[i]);
		for(int i=0; i<shoot.Count; i++) all.Add(shoot[i]);
		for(int i=0; i<reload.Count; i++) all.Add(reload[i]);
		for(int i=0; i<movement.Count; i++) all.Add(movement[i]);
		for(int i=0; i<misc.Count; i++) all.Add(misc[i]);

		displaytimer = -1;
	}

	// Update is called once per frame
	void Update ()
	{
		if(alwaysDisplay)
		{
			lc.SetScale(1);
		}
		else
		{
			if(displaytimer >= 0)
			{
				displaytimer -= Time.deltaTime;
				lc.SetScale(1);
				if(displaytimer < 0) sfx.TutorialHide();
			}
			else
			{
				lc.SetScale(0);
			}
		}

		curve += Time.deltaTime;
		
	}

	public void Jump ()
	{
		Display(jump);
		GameControls.ShowInputPromptJump(Vector2.zero,false);
	}

	public void Shoot ()
	{
		Display(shoot);
		GameControls.ShowInputPromptShoot(Vector2.zero,false);
	}

	public void Reload ()
	{
		Display(reload);
		GameControls.ShowInputPromptReload(Vector2.zero,false);
	}

	public void Move ()
	{
		Display(movement);
	}

	void Display (List<LogoLetter> l)
	{
		// The popup sound plays only when the panel was hidden; repeat calls within the second
		// just restart the timer.
		if(displaytimer < 0) sfx.TutorialPopup();
		displaytimer = 1;

		foreach(LogoLetter li in all)
		{
			li.flicker.alpha = 0.2f;
			li.animbrain.scon.SetScale(1,1);
		}

		foreach(LogoLetter li in l)
		{
			li.flicker.alpha = 1;
			float scl = 0.3f;
			// The pulse phase comes from curve, which Update advances. The scale is 1.3 plus sin
			// times 0.3, so it ranges from 1.0 to 1.6, but only as of this call.
			float flex = Mathf.Sin(curve*12)*scl;
			li.animbrain.scon.SetScale(1+scl+flex,1+scl+flex);
		}
	}
	
}
