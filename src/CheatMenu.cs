/*
 * Runs a showcase options screen. One button unlocks all player gear, one flips the showcasing
 * flag in GameSettings, and one cycles how many level areas the showcase pool holds. The flip and
 * cycle handlers save the settings and rebuild the labels, whose text depends on the showcasing
 * flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class CheatMenu : MonoBehaviour {

	public Button unlockbutton,gamescombutton,levelpoolbutton;

	GameSettings set;
	Menu menu;

	void Start () {
		menu = GetComponent<Menu>();
		set = GameSettings.SETTINGS;

		if (unlockbutton != null) {
			unlockbutton.onPressed.AddListener (UnlockItems);
		}
		if (gamescombutton != null) {
			gamescombutton.onPressed.AddListener (Gamescom);
		}
		if (levelpoolbutton != null) {
			levelpoolbutton.onPressed.AddListener (GamescomLevels);
		}
		SetText ();
	}

	void UnlockItems(){
		PlayerItemSpawner.inst.UnlockEverything ();
	}
	void LockItems(){
		PlayerItemSpawner.inst.UnlockBasics ();
	}
	void Screenshake(){
		set.screenshake = !set.screenshake;
		set.SaveSettings ();
		SetText ();
		CAM.SHAKE (1);
	}

	void SetText(){

		string s = Language.Get ("screenshake")+" : ";
		if (GameSettings.SHOWCASING) {
			s = "Start on random level";
		} else {
			s = "Start from beginning";
		}
		if (gamescombutton != null) {
			gamescombutton.SetText (s);
		}
		if (unlockbutton != null) {
			unlockbutton.SetText ("Unlock all gear (only works in normal game mode)");
		}

		string levels = "Cave";
		// Areas accumulate, so a showcaselevels of 3 lists Cave, Robotlands and Downworld.
		if (GameSettings.SETTINGS.showcaselevels >= 2) {
			levels += ", Robotlands";
		}
		if (GameSettings.SETTINGS.showcaselevels >= 3) {
			levels += ", Downworld";
		}
		if (GameSettings.SETTINGS.showcaselevels >= 4) {
			levels += ", Deathworld";
		}

		if (levelpoolbutton != null) {
			// The pool label appears only in showcase mode; otherwise the button reads as normal
			// game mode.
			if (GameSettings.SHOWCASING) {
				levelpoolbutton.SetText ("Levels pool: "+ levels);
			} else {
				levelpoolbutton.SetText ("Normal gamemode");
			}
		}
	}

	public void Gamescom(){
		GameSettings.SETTINGS.showcasing = !GameSettings.SHOWCASING;
		set.SaveSettings ();
		SetText ();
	}

	public void GamescomLevels(){
		// Cycles through 1 to 4 and wraps, so 4 becomes 5 and is then reset to 1.
		GameSettings.SETTINGS.showcaselevels++;
		if (GameSettings.SETTINGS.showcaselevels > 4) {
			GameSettings.SETTINGS.showcaselevels = 1;
		}
		set.SaveSettings ();
		SetText ();
	}

}
