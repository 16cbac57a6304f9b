/*
 * Keeps one hue per game colour category in a static singleton array, which is read through the
 * named properties and HUE. DefaultTheme writes fixed hues. RandomTheme randomises all of them and
 * tints the camera, after which AllowBGChange returns false until the default theme is restored.
 */
using UnityEngine;
using System;

public class ColorSchemeManager : MonoBehaviour {
	public static ColorSchemeManager inst;

	[Range(0, 1)]
	public float[] colors;

	public static float FRIEND{
		get{
			if(inst.colors.Length == 0)
				return 0;
			return inst.colors[0];
		}
	}

	public static float ENEMY{
		get{
			if(inst.colors.Length == 0)
				return 0;
			return inst.colors[1];
		}
	}

	public static float COLLECTIBLE{
		get{
			if(inst.colors.Length == 0)
				return 0;
			return inst.colors[2];
		}
	}

	public static float BULLET{
		get{
			if(inst.colors.Length == 0)
				return 0;
			return inst.colors[3];
		}
	}

	public static float ENEMYBULLET{
		get{
			if(inst.colors.Length == 0)
				return 0;
			return inst.colors[4];
		}
	}

	public static float HUE(FlickeringColor.GameColors c){
		if(inst == null)
			return 0;
		// The checks run in turn, and any category not listed keeps index 0, the FRIEND hue.
		int i = 0;
		if(c == FlickeringColor.GameColors.FRIEND){
			i = 0;
		}if(c == FlickeringColor.GameColors.ENEMY){
			i = 1;
		}if(c == FlickeringColor.GameColors.COLLECTIBLE){
			i = 2;
		}if(c == FlickeringColor.GameColors.BULLET){
			i = 3;
		}if(c == FlickeringColor.GameColors.ENEMYBULLET){
			i = 4;
		}if(c == FlickeringColor.GameColors.poop){
			i = 5;
		}if(c == FlickeringColor.GameColors.BLACK){
			i = 6;
		}
		return HUE(i);
	}

	public static float HUE(int i){
		if(inst == null)
			return 0;
		return inst.colors[i];
	}

	void Awake(){
		if(inst == null){
			inst = this;
			// This replaces any inspector array with ten zeros, and only indexes 0 to 6 get
			// default hues.
			colors = new float[10];
			DefaultTheme();
		}
	}

	void Update(){
		if(GameControls.DEBUGGING){
			if(Input.GetKeyDown("u")){
				DefaultTheme();
			}
			if(Input.GetKeyDown("i")){
				RandomTheme();
			}
		}
	}

	public static void RandomTheme(){
		// Skipped entirely while the player wears the shit head type, so the current theme stays.
		if(GameControls.player != null && GameControls.player.HASHEAD && GameControls.player.head.mType == PlayerHead.HeadType.shit){
			return;
		}
		for(int i = 0; i < inst.colors.Length; i++){
			inst.colors[i] = UnityEngine.Random.Range(0.0f, 1);
		}

		//random camera color(not too dark or too bright)
		float b = UnityEngine.Random.Range(0.05f, 0.1f);
		float s = UnityEngine.Random.Range(0.3f, 0.7f);

		// Indexes 7 to 9 matter only here, as possible hue sources for the camera colour.
		Color c = COLBOT.GENCOLOR(inst.colors[UnityEngine.Random.Range(0, inst.colors.Length)], s, b, 1);
		GameControls.god.SetCamColor(c);

		inst.changedBG = true;
	}

	public static void DefaultColorScheme(){
		inst.DefaultTheme();
	}

	void DefaultTheme(){
		inst.changedBG = false;
		colors[0] = 0.5f;
		colors[1] = 0;
		colors[2] = 0.65f;
		colors[3] = 0.15f;
		colors[4] = 0.9528291f;
		colors[5] = 0.075f;//poop
		colors[6] = 0.575f;
	}

	bool changedBG = false;
	public static bool AllowBGChange(){
		return !inst.changedBG;
	}
}
