/*
 * Keeps one instance that persists across scene loads and owns the run's statistics, players and
 * combo counter; static accessors let other code count kills, shots, runes, levels and retries.
 * Kill points are scaled by runes and combo tier into the score. MyScore and ScoreDetails pack
 * that score and the equipment history into a LeaderboardEntry or a 64-slot array. Local
 * highscores are kept through ES2, and a higher own Steam leaderboard entry can replace them. A
 * coroutine started in Start sets a low-pass filter and combo-scaled distortion once per frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using Steamworks;
using System;

public class StateSaver : MonoBehaviour
{
	/// <summary>
	/// The getter returns 3 whatever is assigned, and the setter drops its value; the instance
	/// field loaded in Start is separate.
	/// </summary>
	public static int GAMEDIFFICULTY{
		get {
			return 3;
		}
		set{

		}
	}
	public static bool GAMERUNNING{
		get {
			// True only while unpaused, with a player present and not wrecked, outside the
			// DeadLand scene; Update counts playtime only then.
			return !GameControls.PAUSED && (GameControls.player != null) && !GameControls.player.WRECKED && (SceneManager.GetActiveScene ().name != "DeadLand");
		}
	}

	int gamedifficulty = 3;

	public static StateSaver inst;
	public GameObject pre_player;
	public List<Player> players;

	ComboCounter combo;

	/// <summary>
	/// Extra stuff
	/// </summary>
	/// 
	public int killcount; 
	public int deathcount; 
	public int enemycount;
	public int wreckedcount;
	public int shotcount;
	public int reloadcount;
	public int runecount;
	public int runemax;
	public int metercount;
	public int levelcount;
	public int retries;

	public int levelindex;

	public float playtime;

	List<int> levelindexes = new List<int>();

	public float score;

	public int headbopcounter;

	public int leaderboardToLoad; 

	public List<GameObject> eatenLoot = new List<GameObject>();

	/// <summary>
	/// Latest equipment, the ids used this run and the changed flags all feed ScoreDetails;
	/// SetLatestHead shows how they are kept.
	/// </summary>
	PlayerHead.HeadType latestHead = PlayerHead.HeadType.nothing;
	Backpack.Type latestBackpack = Backpack.Type.nothing;
	Gun.Type latestGun = Gun.Type.nothing;

	List<int> usedHeads = new List<int>();
	List<int> usedGuns = new List<int>();
	List<int> usedBackpacks = new List<int>();

	bool updatedLocalHighscore;
	LeaderboardBrain lbb;

	/// <summary>
	/// Set once own Steam entries have been compared; after that UpdateLocalHighscore does nothing.
	/// </summary>
	bool comparedScoreToServers;

	bool changedHead,changedGun,changedBackpack;

	public static ComboCounter COMBO{
		get{
			if (inst == null) {
				return null;
			} else {
				return inst.combo;
			}
		}
	}

	/// <summary>
	/// With no instance this returns a fresh empty list, so callers can iterate without a null
	/// check, but adding to it changes nothing.
	/// </summary>
	public static List<Player> PLAYERS{
		get{
			if (inst != null) {
				return inst.players;
			} else {
				return new List<Player>();
			}
		}	
	}

	/// <summary>
	/// Needs an instance. Reset sets -1, SpawnPlayers sets 0, and AddLevel adds one per level.
	/// </summary>
	public static int LEVELCOUNT{
		get{
			return inst.levelcount;
		}
		set{
			inst.levelcount = value;
		}
	}

	public static int RETRYCOST{
		get{
			int extra = 1;
			if (SceneManager.GetActiveScene ().name.ToLower ().Contains ("robot")) {
				extra = 2;
			} else if (SceneManager.GetActiveScene ().name.ToLower ().Contains ("down")) {
				extra = 3;
			} else if (SceneManager.GetActiveScene ().name.ToLower ().Contains ("fart")) {
				extra = 4;
			}else if (SceneManager.GetActiveScene ().name.ToLower ().Contains ("death")) {
				extra = 4;
			}

			// Example: in a scene whose name contains robot, with one retry, the cost is 3 + 2*3 +
			// 1*3 = 12. A scene matching none of the names costs 6 before retries.
			return 3 + extra * 3 + RETRIES*3;
		}
	}
	public static int RETRIES{
		get{
			if (inst == null) {
				return 0;
			} else {
				return inst.retries;
			}
		}
	}
	public static Transform carryOverParent{
		get{
			return inst.gameObject.transform;
		}
	}

	public static int RUNECOUNT{
		get{
			if (inst == null) {
				return 0;
			} else {
				return inst.runecount;
			}
		}
		// Negative values are stored as 0; unlike AddRune, there is no upper clamp here.
		set{
			inst.runecount = value;
			if (inst.runecount < 0) {
				inst.runecount = 0;
			}
		}
	}

	public static int RUNEMAX{
		get{
			if (inst == null) {
				return 0;
			} else {
				return inst.runemax;
			}
		}
		set{
			inst.runemax = value;
		}
	}

	public static void LoadDailyNextTimeInHighscore(){
		inst.leaderboardToLoad = 1;
	}

	public static void ResetStats(){
		if (inst != null) {
			inst.Reset ();
		}
	}

	public string PLAYTIME{
		get{
			string s = string.Empty;
			// Example: 3725.4 seconds floors to 3725, giving ss 5, m 2 and hh 1, so 01:02:05.
			// Under an hour the hours part is left out, as in 02:05 for 125.
			int i = Mathf.FloorToInt (playtime);
			int ss = i % 60;
			int m = ((i - ss) / 60) % 60;
			if (i >= 60 * 60) {
				int hh = i / (60 * 60);
				if (hh < 10) {
					s += "0";
				}
				s += hh + ":";
			}

			if (m < 10) {
				s += "0";
			}
			s += m + ":";
			if (ss < 10) {
				s += "0";
			}

			s += ss + string.Empty;

			return s;

		}
	}

	void Awake(){
		SceneTransition st = FindObjectOfType<SceneTransition> ();
		if (st == null) {
			GameObject go = new GameObject ("scene transitions");
			go.AddComponent<SceneTransition> ();
		}	
		// The first instance becomes inst and persists. Any later one destroys its own object at
		// once, before its Start can run.
		if (inst == null) {


			// inst must be assigned and combo fetched before Reset, because Reset reads inst and
			// calls combo.TotalReset.
			inst = this;
			combo = GetComponent<ComboCounter> ();
			DontDestroyOnLoad (gameObject);
			Reset ();

			// SpawnPlayers runs after Reset and zeroes levelcount again, so a new session starts
			// at 0 rather than -1.
			if (spawnPlayer) {
				SpawnPlayers (1);
			}

			if (FindObjectOfType<IntroLoaderBrain> () == null) {
				GameObject idiotBrainGO = new GameObject ("Intro Loader");
				idiotBrainGO.AddComponent<IntroLoaderBrain> ();
			}

		} else {
			DestroyImmediate (gameObject);
		}
	}

	void Start(){
		// gamedifficulty is loaded only when the ES2 key exists; otherwise it keeps 3.
		if (ES2.Exists ("gamedifficulty")) {
			gamedifficulty = ES2.Load <int> ("gamedifficulty");
		}
		StartCoroutine ("SoundFilters");

		// Creates the Steam helper object when no SteamHandler exists; LBBRAIN later finds its
		// LeaderboardBrain.
		if (FindObjectOfType<SteamHandler> () == null) {
			GameObject idiotBrainGO = new GameObject ("STEAMSTUFF");
			idiotBrainGO.AddComponent<SteamManager> ();
			idiotBrainGO.AddComponent<SteamHandler> ();
			idiotBrainGO.AddComponent<LeaderboardBrain> ();
		}
	}

	void Update(){
		if (GAMERUNNING) {
			playtime += Time.deltaTime;

			// Touching ground clears the headbop counter, so the count of 20 in AddHeadbop must
			// build up between landings.
			if (GameControls.player.plat.GROUNDED) {
				headbopcounter = 0;
			}

			// Outside daily levels, the global leaderboard is looked up on each running frame.
			if (!CurrentLevelCounter.LevelContains ("daily")) {
				LBBRAIN.FindGlobalLeaderboardIfNotCurrent ();
			}
		} 

		// The flag latches true while the player is dead and clears as soon as the player is alive
		// or missing.
		if (GameControls.player != null && GameControls.player.life.DEAD) {
			if (!updatedLocalHighscore) {
				updatedLocalHighscore = true;
			}
		} else {
			updatedLocalHighscore = false;
		}
	}

	public static LeaderboardBrain LBBRAIN{
		get{
			// Caches the first LeaderboardBrain found. While none exists, each access searches
			// again and shows a popup.
			if (inst.lbb != null) {
				return inst.lbb;
			} else {
				inst.lbb = FindObjectOfType<LeaderboardBrain> ();
				if (inst.lbb == null) {
					PopupText.Set ("there's no lbb");
				}
				return inst.lbb;
			}
		}
	}

	public static void UpdateLocalHighscore(){


		// Keeps running until one comparison with loaded entries has happened. With no entries it
		// only requests a download around the user, so a later call can compare.
		if (inst.comparedScoreToServers) {
			return;
		}

		LeaderboardEntry localScore = MyScore ();

		if (LBBRAIN != null && LBBRAIN.HASENTRIES) {
			foreach (LeaderboardEntry steamScore in LBBRAIN.ENTRIES) {
				// Only the first own entry that beats the local score is saved; a lower or equal
				// one leaves the local file as it is.
				if (steamScore.myScore && steamScore.score > localScore.score) {
					print ("steam score is higher than local. Overriding.");
					SaveHighscore (steamScore);
					break;
				}
			}

			print ("UPDATED SCORE WITH STEAM SERVER AND SHTI");

			inst.comparedScoreToServers = true;
		}

		if (LBBRAIN != null && !LBBRAIN.HASENTRIES) {
			LBBRAIN.DownloadEntries (ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser);
		}
	}

	public const string HIGHSCOREFILE = "MyLittleHighscore";
	public const int SCOREDEETCOUNT = 64;

	/// <summary>
	/// Returns -1 when no highscore file exists.
	/// </summary>
	public static int LocalHighscore(){
		int sc = -1;
		if (ES2.Exists (HIGHSCOREFILE)) {
			LeaderboardEntry scoreEntry = ES2.Load <LeaderboardEntry> (HIGHSCOREFILE);
			sc = scoreEntry.score;
		}
		return sc;
	}
	/// <summary>
	/// True when nothing is stored or the stored score does not exceed the current one, so a tie
	/// counts as new.
	/// </summary>
	public static bool HasNewHighscore(){
		bool noScore = true;
		if (ES2.Exists (HIGHSCOREFILE)) {
			LeaderboardEntry scoreEntry = ES2.Load <LeaderboardEntry> (HIGHSCOREFILE);
			if (scoreEntry.score > SCORE_INT) {
				noScore = false;
			} 
		}

		return noScore;
	}
	/// <summary>
	/// Ties also count as new here and overwrite the stored entry.
	/// </summary>
	public static bool CompareAndSaveLocalHighscore(LeaderboardEntry lb){
		bool newHighscore = true;
		if (ES2.Exists (HIGHSCOREFILE)) {
			LeaderboardEntry scoreEntry = ES2.Load <LeaderboardEntry> (HIGHSCOREFILE);
			if (scoreEntry.score > lb.score) {
				newHighscore = false;
			} 
		}
		if (newHighscore) {
			SaveHighscore (lb);
		}
		return newHighscore;
	}
	public static void SaveHighscore(LeaderboardEntry lb){
		ES2.Save <LeaderboardEntry> (lb, HIGHSCOREFILE);
		print ("saved local new highscore "+lb.score + ", restarts : "+ lb.retries  + ", time : "+GameControls.FormatTime(lb.time));
	}
	/// <summary>
	/// Combines the equipment, time, level, kills, enemies and retries from ScoreDetails with the
	/// floored score into one entry.
	/// </summary>
	public static LeaderboardEntry MyScore(){
		int[] sd = ScoreDetails ();

		LeaderboardEntry leaderboardEntry = new LeaderboardEntry () {
			head = (PlayerHead.HeadType)sd [(int)ScoreDeet.HEAD],
			gun = (Gun.Type)sd [(int)ScoreDeet.GUN],
			backpack = (Backpack.Type)sd [(int)ScoreDeet.BACK],
			score = SCORE_INT,
			time = sd [(int)ScoreDeet.TIME],
			levelindex = sd [(int)ScoreDeet.LEVELINDEX],
			kills = sd [(int)ScoreDeet.KILL],
			enemycount = sd [(int)ScoreDeet.ENEMIES],
			retries = sd [(int)ScoreDeet.RETRY]
		};
		return leaderboardEntry;
	}

	public static int LEVELINDEX{
		get{
			if (inst == null) {
				return 0;
			} else {
				return inst.levelindex;
			}
		}
	}
	public static void ClearLevelIndex(){
		inst.levelindexes = new List<int> ();
	}
	public static void SetLevelIndex(int index){
		inst.levelindex = index;
	}

	/// <summary>
	/// Runs for the object's lifetime. Pausing outside Menu gives a 1100 cutoff, otherwise 22000. A
	/// combo of 10 gives distortion 0.2, 35 or more caps it at 0.7, and 1 or less sends -1.
	/// </summary>
	IEnumerator SoundFilters(){
		while(true){

			if (GameControls.PAUSED && SceneManager.GetActiveScene ().name != "Menu") {
				StemHandler.LowPass (1100);
			} else {
				StemHandler.LowPass (22000);
			}

			if (COMBO != null && COMBO.CURRENT > 1) {
				float i = combo.CURRENT * 0.02f;
				if (i > 0.7f) {
					i = 0.7f;
				}
				StemHandler.Distortion (i);
			} else {
				StemHandler.Distortion (-1);
			}

			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Zeroes the run counters, sets runemax to 24 and levelcount to -1, and clears the equipment
	/// history. It then resets the combo and saves a retry count of 0.
	/// </summary>
	private void Reset(){

		playtime = killcount = enemycount = wreckedcount = shotcount = reloadcount = runecount = metercount = 0;
		runemax = 24;
		score = retries = levelindex = 0;
		levelcount = -1;

		inst.latestHead = PlayerHead.HeadType.nothing;
		inst.latestGun = Gun.Type.nothing;
		inst.latestBackpack = Backpack.Type.nothing;
		inst.usedHeads.Clear ();
		inst.usedGuns.Clear ();
		inst.usedBackpacks.Clear ();
		// With the level index now 0, these clear each used list and record the nothing type, so
		// each list starts with that one id.
		SetLatestHead ();
		SetLatestBackpack ();
		SetLatestGun ();
		combo.TotalReset ();
		ES2.Save <int> (0, "retry");
		ColorSchemeManager.DefaultColorScheme ();

		GameControls.godmode = false;
		print ("Reset stats");
	}


	/// <summary>
	/// Passes each player its list position as the index for DefaultSetup.
	/// </summary>
	void SetupStuff(){
		if (players != null) {
			for (int i = 0; i < players.Count; i++) {
				players [i].DefaultSetup (i);
			}
		}
	}

	/// <summary>
	/// Above level index 99, replacing a real head marks the head as changed, which hides it in
	/// ScoreDetails. At index 0 the used list restarts, and each id is stored once.
	/// </summary>
	public static void SetLatestHead(PlayerHead.HeadType t = PlayerHead.HeadType.nothing){
		if (inst.latestHead != PlayerHead.HeadType.nothing && LEVELINDEX > 99) {
			inst.changedHead = true;
		}
		inst.latestHead = t;
		if (LEVELINDEX == 0) {
			inst.usedHeads.Clear ();
		}
		int id =(int) t;
		if (!inst.usedHeads.Contains (id)) {
			inst.usedHeads.Add (id);
		}
	}

	public static void SetLatestGun(Gun.Type t = Gun.Type.nothing){
		if (inst.latestGun != Gun.Type.nothing && LEVELINDEX > 99) {
			inst.changedGun = true;
		}
		inst.latestGun = t;
		if (LEVELINDEX == 0) {
			inst.usedGuns.Clear ();
		}
		int id =(int) t;
		if (!inst.usedGuns.Contains (id)) {
			inst.usedGuns.Add (id);
		}
	}

	public static void SetLatestBackpack(Backpack.Type t = Backpack.Type.nothing){

		if (inst.latestBackpack != Backpack.Type.nothing && LEVELINDEX > 99) {
			inst.changedBackpack = true;
		}

		inst.latestBackpack = t;
		if (LEVELINDEX == 0) {
			inst.usedBackpacks.Clear ();
		}
		int id =(int) t;
		// A backpack already listed returns early, so each id is stored once, as for heads and
		// guns.
		for (int i = 0; i < inst.usedBackpacks.Count; i++) {
			if (inst.usedBackpacks [i] == id) {
				return;
			}
		}
		inst.usedBackpacks.Add (id);
		if (!inst.usedBackpacks.Contains (id)) {
			inst.usedBackpacks.Add (id);
		}
	}

	/// <summary>
	/// Without an instance, all 64 slots are 0. Otherwise every slot starts at 666 and keeps it
	/// unless written below.
	/// </summary>
	public static int[] ScoreDetails(){
		int[] list = new int[SCOREDEETCOUNT];
		if (inst == null) {
			
			return list;
		}

		for (int i = 0; i < SCOREDEETCOUNT; i++) {
			list [i] = 666;
		}


		// A changed item writes 666 instead of its type.
		if (inst.changedHead) {
			list [(int)ScoreDeet.HEAD] = 666;
		} else {
			list [(int)ScoreDeet.HEAD] = (int)inst.latestHead;
		}

		if (inst.changedGun) {
			list [(int)ScoreDeet.GUN] =  666;
		} else {
			list [(int)ScoreDeet.GUN] =  (int)inst.latestGun;
		}

		if (inst.changedBackpack) {
			list [(int)ScoreDeet.BACK] = 666;
		} else {
			list [(int)ScoreDeet.BACK] = (int)inst.latestBackpack;
		}
		list [(int)ScoreDeet.TIME] = Mathf.CeilToInt (inst.playtime);
		list [(int)ScoreDeet.LEVELINDEX] = LEVELINDEX;
		list [(int)ScoreDeet.KILL] = inst.killcount;
		list [(int)ScoreDeet.ENEMIES] = inst.enemycount;
		list [(int)ScoreDeet.RETRY] = RETRIES;
		list [(int)ScoreDeet.WRECKED] = inst.wreckedcount;
		list [(int)ScoreDeet.SHOTS] = inst.shotcount;
		list [(int)ScoreDeet.HEADBOP] = inst.headbopcounter;

		// Used heads are limited to the slots between USEDHEADS and USEDGUNS. Guns and backpacks
		// are written from their start slots, one per listed entry.
		for (int i = 0; i < inst.usedHeads.Count && i < (int)ScoreDeet.USEDGUNS - (int)ScoreDeet.USEDHEADS; i++) {
			list [(int)ScoreDeet.USEDHEADS + i] = (inst.usedHeads.Count > i) ? inst.usedHeads [i] : 666;
		}
		for (int i = 0; i < inst.usedGuns.Count; i++) {
			list [(int)ScoreDeet.USEDGUNS + i] = (inst.usedGuns.Count > i) ? inst.usedGuns [i] : 666;
		}



		for (int i = 0; i < inst.usedBackpacks.Count; i++) {
			list [(int)ScoreDeet.USEDBACK + i] = (inst.usedBackpacks.Count > i) ? inst.usedBackpacks [i] : 666;
		}

		list [(int)ScoreDeet.SEED] = DailyBrain.Seed (0, true);

		string testseed = "getting ug: ";
		// Logs the slots from 16 up, adding a comma every 16 slots and skipping those still at
		// 666.
		for (int i = 16;i < list.Length;i++) {
			if (i % 16 == 0) {
				testseed += ", ";
			}
			if (list [i] != 666) {
				testseed += list [i] + " ";
			}
		}
		print (testseed);
		return list;
	}

	/// <summary>
	/// Counters are zeroed first. The loop then runs amount times, each AddPlayer call using its
	/// default index of -1.
	/// </summary>
	void SpawnPlayers(int amount){
		metercount = runecount = reloadcount = killcount = enemycount = wreckedcount = shotcount = levelcount = 0;
		playtime = 0;

		if (players == null) {
			players = new List<Player> ();
		}
		for (int i = -1; i < amount - 1; i++) {
			AddPlayer ();
		}

	}

	/// <summary>
	/// Destroys the players and carry fairies and clears the intro loader. It then nulls inst so a
	/// later StateSaver's Awake can take over.
	/// </summary>
	void Wipe(){
		if (players != null && players.Count > 0) {
			for (int i = 0; i < players.Count; i++) {
				if (players [i] != null) {
					Destroy (players [i].gameObject);
				}
			}
			players = new List<Player> ();
		}
		CarryFairy[] fairies = FindObjectsOfType<CarryFairy> ();
		for (int i = 0; i < fairies.Length; i++) {
			Destroy (fairies [i].gameObject);
		}
		IntroLoaderBrain.Clear ();

		inst = null;
		Destroy (gameObject);
	}

	/// <summary>
	/// The new player object persists across scenes and is appended to players, which must already
	/// exist, as SpawnPlayers ensures.
	/// </summary>
	public void AddPlayer(int i = -1){
		GameObject pogo = Instantiate (pre_player);
		Player player = pogo.GetComponent<Player> ();
		Vector2 v = Vector2.down * 3;
		DontDestroyOnLoad (pogo);
		pogo.GetComponent<PlayerControls> ().SetIndex (i);
		players.Add (player);

	}

	[HeaderAttribute("Player options:")]
	public bool spawnPlayer = true;

	/// <summary>
	/// Getters
	/// </summary>

	public static string STATSSTRING{
		// Returns a placeholder message without an instance; otherwise one labeled line per stat,
		// plus the input and scene-transition flags.
		get{
			if (inst == null) {
				return "No savestate found!";
			}

			string words = "STATS: \n";

			words += "DEAATHS : " + DEATHS + "\n";
			words += "SCORE : " + inst.SCORE + "\n";
			words += "TIME : " + inst.PLAYTIME + "\n";
			words += "MAP : " + SceneManager.GetActiveScene ().name + " \n";
			words += "KILLS : " + inst.killcount + " / " + inst.enemycount +"\n";

			words += "HEADBOPS : " + inst.headbopcounter +"\n";



			words += "SHOTS : " + inst.shotcount + "\n"; 
			words += "RELOADS : " + inst.reloadcount + "\n"; 
			words += "REKTS : " + inst.wreckedcount + "\n";
			words += "RETRIES : " + RETRIES + "\n";
			words += "RUNES : " + inst.runecount + "\n";

			words += "ALLOWINPUT : " + PlayerControls.allowInput + "\n";
			words += "GAME VISIBLE : " + SceneTransition.GAMEVISIBLE + "\n";
			words += "GAME HIDING : " + SceneTransition.GAMEHIDING + "\n";
			return words;
		}
	}

	/// <summary>
	/// Counts from the stored retry value rather than the field, so retries persist in ES2 until
	/// Reset saves 0.
	/// </summary>
	public static void Retry(){
		int i = 0;
		if (ES2.Exists ("retry")) {
			i = ES2.Load <int> ("retry");
		}
		inst.retries = i+1;
		ES2.Save <int> (inst.retries, "retry");

	}

	public static void WipeGame(){
		if (inst != null){
			inst.Wipe ();
		}
	}

	public static void NewLevel(){
		if (inst != null) {

			// Clears the registered wall surfaces before the new level, reruns player setup, then
			// counts the level.
			WallCrawlingBehaviour.surfaces = new List<SurfaceBrain> ();
			inst.SetupStuff ();
			AddLevel ();
		}
	}

	public static void AddHeadbop(){
		int i = inst.headbopcounter + 1;

		// The achievement fires when the count reaches exactly 20.
		if (i == 20) {
			SteamHandler.SetAchievement ("head_bop");
		} 
		inst.headbopcounter = i;
	}

	/// <summary>
	/// Every call counts a kill. The combo gets it only when giveCombo is set, and only positive
	/// points reach the score.
	/// </summary>
	public static void AddKill(GameObject caller, int points,bool giveCombo = true){
		inst.killcount ++; 

		if (giveCombo) {
			inst.combo.AddKill (caller,points);
		}

		if (points > 0) {
			AddScore (points);

		}
	}

	public static void AddExtraScore(int amount){
		inst.score += amount;
	}

	public static void AddEnemy(){
		inst.enemycount ++;
	}
	public static void AddWrecked(){
		inst.wreckedcount++;
		inst.combo.ResetTimer ();
	}


	public static void AddShot(){
		inst.shotcount++;
	}
	public static void AddReload(){
		inst.reloadcount++;
	}

	public static void AddRune(){
		inst.runecount++;
		// Runes stop at runemax, which is 24 after Reset. The achievement call repeats on every
		// rune gained at the cap.
		if (inst.runecount > inst.runemax) {
			inst.runecount = inst.runemax;
		}

		if (inst.runecount >= inst.runemax) {
			SteamHandler.SetAchievement ("rune_max");
		}
	}
	public static void AddLevel(){
		inst.levelcount++;
		inst.combo.ResetTimer ();
	}
	public static void AddMeter(int n = 1){
		inst.metercount += n;
	}

	/// <summary>
	/// No runes means no score. Example: 3 runes, combo tier 2 and 10 points add (3 + 3) * 10 = 60.
	/// </summary>
	static void AddScore(int points){
		if (RUNECOUNT > 0) {
			inst.score += ( RUNECOUNT + (COMBO.TIER-1)*3 )* points;
		}
	}


	#region POP_SHIT

	/// <summary>
	/// Counts from the ES2 deathcounter when present, else from the field, and saves the result, so
	/// deaths persist across sessions.
	/// </summary>
	public static void AddDeath(){
		if (inst == null) {
			return;
		}
		int i = inst.deathcount;
		if (ES2.Exists ("deathcounter")) {
			i = ES2.Load <int> ("deathcounter");
		}
		i++;
		ES2.Save <int> (i,"deathcounter");
		inst.deathcount = i;
	}

	#endregion
	public static string SCORESTRING{
		get{
			if (inst == null) {
				return "0";
			}

			return ((int)inst.SCORE).ToString ();
		}
	}
	/// <summary>
	/// Returns the floored score as a float; SCORE_INT gives the same value as an int, and 0
	/// without an instance.
	/// </summary>
	public float SCORE{
		get{
			return Mathf.FloorToInt (score);
		}
	}
	public static int SCORE_INT{
		get{
			if (inst == null) {
				return 0;
			}
			return Mathf.FloorToInt (inst.score);
		}
	}
	/// <summary>
	/// Reads deathcount directly and needs an instance.
	/// </summary>
	public static float DEATHS{
		get{
			return inst.deathcount;
		}
	}
}
