/*
 * Turns button presses and stick flicks into a string of direction and button symbols, and once
 * four or more have built up, checks it against the registered codes. A match passes the code's
 * name to CheatCodes.ActivateCode, which applies the effect and announces it. The buffer clears
 * one second after the last input or on a match. A static instance exposes the buffer and the
 * PAJJAMAMODE flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CheatBrain : MonoBehaviour {
	static CheatBrain instance;
	CheatCodes cheats;
	float timer = 0;
	string curinput;
	string up = "^", down = "v", left = "<", right = ">", shoot = "B", jump = "A";
	Dictionary<string, string> codes = new Dictionary<string, string>();

	bool stickactive = false;
	bool givinginput = false;
	public static string CODE {
		get { return instance.curinput; }
	}

	bool pajjamamode = false;
	public static bool PAJJAMAMODE {
		get { return instance.pajjamamode; }
	}


	void Awake(){
		if (instance == null) {
			instance = this;
			// Only the first instance gets a CheatCodes component, but every instance clears its
			// buffer.
			cheats = gameObject.AddComponent<CheatCodes>();
		}
		Wipe();
	}

	void Update () {
		if(Input.GetButtonDown("Shoot")){
			AddInput(shoot);
		}
		if(Input.GetButtonDown("Jump")){
			AddInput(jump);
		}

		Vector2 stick = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		// Input is edge-triggered: a flick past squared length 0.5 adds its symbols once, and the
		// stick must drop below 0.3 before another flick counts. A diagonal such as (0.7, 0.7)
		// adds > then ^.
		if (stickactive == false && stick.sqrMagnitude > 0.5f){
			float low = 0.3f;
			if(stick.x > low)
				AddInput(right);
			if(stick.x < -low)
				AddInput(left);
			if(stick.y > low)
				AddInput(up);
			if(stick.y < -low)
				AddInput(down);

			stickactive = true;
		}else if(stick.sqrMagnitude < 0.3f){
			stickactive = false;
		}


		if(givinginput){
			timer -= Time.deltaTime;
			if(timer < 0){
				Wipe();
			}
		}
	}

	void AddInput(string sign){
		curinput += sign;
		if(curinput.Length >= 4){
			CheckCode();
		}
		givinginput = true;
		timer = 1;
	}


	void Wipe(){
		curinput = string.Empty;
		givinginput = false;
		timer = -1;
	}

	void CheckCode(){
		foreach(string k in codes.Keys){
			// Contains lets a code match anywhere in the buffer, so stray earlier presses do not
			// block it.
			if(curinput.Contains(codes[k])){
				cheats.ActivateCode(k);
				Wipe();
			}
		}
	}

	/// <summary>
	/// creates the code from the separated direction and button instructions
	/// </summary>
	public static void CreateCode(string name, params string[] s){
		string key = string.Empty;
		for(int i = 0; i < s.Length; i++){
			key += s[i];
		}
		// Dictionary.Add throws on a repeated name, and the static instance must already exist.
		instance.codes.Add(name, key);
	}

	public static void PajjamaMode(){
		instance.pajjamamode = true;
	}
}

public class CheatCodes : MonoBehaviour{
	string up = "^", down = "v", left = "<", right = ">", shoot = "B", jump = "A";
	LevelChunks lc;

	void Start(){
		ConstructCodes();
	}

	void ConstructCodes(){

	}

	/// <summary>
	/// Effects that cannot apply here (no LevelChunks, no head, no gun) return early, so nothing is
	/// announced.
	/// </summary>
	public void ActivateCode(string code){
		Player player = GameControls.player;

		if(code == "UNKILLABLE"){
			player.life.invincible = true;
			player.scon.FLICKER.myColor = FlickeringColor.GameColors.RANDOM;
		}

		if(code == "FLOATY"){
			player.plat.weight = 1.50f;
		}

		if(code == "SKIP LEVEL"){
			if(lc == null){
				lc = FindObjectOfType<LevelChunks>();
			}
			if(lc != null){
				player.POSITION = lc.LastCellPosition;
			}else{
				return;
			}
		}

		if(code == "PAJJAMA MODE"){
			if(player.HASHEAD){
				GameSettings.SETTINGS.screenshake = false;
				CheatBrain.PajjamaMode();
			}else{
				return;
			}
		}

		if(code == "MINIMINIMINIMINI"){
			// Shrinks the player unless they are currently enlarged; in that case it resets the
			// scale, and the announcement reads BACK TO NORMAL!
			if(player.scon.scalebase.y > 1){
				player.scon.scalebase = new Vector2(1,1);
				code = "BACK TO NORMAL!";
			}else{
				player.scon.scalebase = new Vector2(0.7f, 0.55f);
			}
		}

		if(code == "BIGBIGBIGBIG"){
			if(player.scon.scalebase.y < 1){
				player.scon.scalebase = new Vector2(1,1);
				code = "BACK TO NORMAL!";
			}else{
				player.scon.scalebase = new Vector2(1.3f, 1.45f);
			}
		}

		if (code == "@INFINITE_AMMO") {
			if(player.HASGUN){
				player.gun.InfiniteAmmo();
			}else{
				return;
			}
		}


		SpeakingBrain.Say("CHEAT CODE ACTIVATED:\n" + code, GameControls.player.scon);
	}
}
