/*
 * Runs an audio options screen. Three buttons step the master, music and effects volumes kept on
 * the shared GameSettings, and a fourth toggles wall sounds. Each change writes the new value,
 * saves the settings and relabels every button. The Menu's OnUpdateLabels event also triggers a
 * relabel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class AudioOptionsMenu : MonoBehaviour {

	public Button master_btn,music_btn,sfx_btn,tilesoundsbtn;


	GameSettings set;
	Menu menu;

	void Start () {
		menu = GetComponent<Menu>();
		set = GameSettings.SETTINGS;

		if (master_btn != null) {
			master_btn.onValueChanged += ChangeMasterVolume;
		}
		if (music_btn != null) {
			music_btn.onValueChanged += ChangeMusicVolume;
		}
		if (sfx_btn != null) {
			sfx_btn.onValueChanged += ChangeSFXVolume;
		}
		if (tilesoundsbtn != null) {
			tilesoundsbtn.onPressed.AddListener (TileSounds);
		}
		menu.OnUpdateLabels += SetText;
		SetText ();
	}

	void SetText(){
		menu.LocalizeButtons ();
		string s = string.Empty;
		// Levels are stored in 0..1 and shown as rounded percentages, so 0.35 reads as 35%.
		s = Language.Get ("master volume")+" : " + Mathf.RoundToInt (set.master*100)+"%";
		master_btn.SetText (s);

		s = Language.Get ("music")+" : " + Mathf.RoundToInt (set.music*100)+"%";
		music_btn.SetText (s);
		s = Language.Get ("sfx")+" : " + Mathf.RoundToInt (set.sfx*100)+"%";
		sfx_btn.SetText (s);
		tilesoundsbtn.SetText (OnOff ("wall sounds", set.tileAudio));
	}

	string OnOff(string word,bool b){
		return Language.Get (word)+ " : "+Language.Get( ( (b) ? "on" : "off" ));
	}

	void TileSounds(){
		set.tileAudio = !set.tileAudio;
		SetText ();
		set.SaveSettings ();
	}

	void ChangeMasterVolume(){
		float f = set.master;

		// A positive VALUE lowers the level by a tenth per unit, and Clamp01 keeps it within 0..1.
		// So 0.5 with VALUE 1 becomes 0.4, and 0.95 with VALUE -1 stops at 1.
		f = Mathf.Clamp01(f -  master_btn.VALUE * 0.1f);
		set.master = f;
		set.SaveSettings ();
		SetText ();
	}
	void ChangeMusicVolume(){
		float f = set.music;

		f = Mathf.Clamp01(f -  music_btn.VALUE * 0.1f);
		set.music = f;
		set.SaveSettings ();
		SetText ();
	}
	void ChangeSFXVolume(){
		float f = set.sfx;

		f = Mathf.Clamp01(f -  sfx_btn.VALUE * 0.1f);
		set.sfx = f;
		set.SaveSettings ();
		SetText ();
	}

}
