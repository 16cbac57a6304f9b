/*
 * Central sound-effect table for gameplay, HUD, menu and cutscene events: most public methods turn
 * one event into one or more clip names, with volume, pitch and often a random variant, and play
 * them through the single SFX component that Awake adds to this GameObject. A few methods, such as
 * the ambience and scythe methods, return the SFX they started so the caller can adjust or stop
 * it. Many death and shot methods are gated on the player being alive (PLAYERALIVE) or on this
 * object being on screen (ONSCREEN), and several pick a world-specific helper by searching the
 * active scene name. A static tileSoundIndex, recomputed on Awake and after each level load,
 * selects the clip family that TileSoundName builds for tile sounds. The static explosionTail lets
 * each new explosion pause the previous one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundEffectsBank : MonoBehaviour {

	/// <summary>
	/// The volume of the merchant's own clips.
	/// </summary>
	private const float merchantVolume = 0.7f;

	/// <summary>
	/// The component every method plays through. It is created in Awake, so a call that arrives
	/// before Awake finds it null; only AmmoHUDPopup and TileAlive check for that.
	/// </summary>
	public SFX sfx;
	/// <summary>
	/// Static, so one value is shared by every instance of this class. It is the last value written
	/// by any instance's CalcTileSoundIndex, and TileSoundName reads it to choose the tile clip
	/// family.
	/// </summary>
	private static int tileSoundIndex;

	void Awake () {
		// AddComponent puts the SFX on this same GameObject, so sfx.transform is this object's own
		// transform; moving one moves the other.
		sfx = gameObject.AddComponent<SFX>();
		// Computed here for the first scene, and again in OnLevelWasLoaded when the scene changes.
		CalcTileSoundIndex();
	}

	/// <summary>
	/// Unity message sent after a new level loads; the index must follow the scene because it is
	/// derived from the scene name.
	/// </summary>
	void OnLevelWasLoaded(int i) {
		CalcTileSoundIndex();
	}

	/// <summary>
	/// Maps the active scene name to a tile family: 2 for names containing "down", 3 for "fart",
	/// "spacesally" or "deadland", 1 for "robot" or "sally", otherwise 0. The order matters:
	/// "spacesally" also contains "sally", so it must be tested before the last branch or it would
	/// map to 1. LevelContains lowercases both sides, so matching ignores case.
	/// </summary>
	void CalcTileSoundIndex() {
		tileSoundIndex = 0;
		if (LevelContains("down")) {
			tileSoundIndex = 2;
		}
		else if (LevelContains("fart") || LevelContains("spacesally") || LevelContains("deadland")) {
			tileSoundIndex = 3;
		}
		else if (LevelContains("robot") || LevelContains("sally")) {
			tileSoundIndex = 1;
		}
	}

	/// <summary>
	/// Read fresh on every call, and dereferences GameControls.player.life, so it needs a player to
	/// exist whenever a gated method runs.
	/// </summary>
	private bool PLAYERALIVE {
		get {
			return !GameControls.player.life.DEAD;
		}
	}

	/// <summary>
	/// Passes this object's position and two extra arguments of 2 to CAM.ONSCREEN. Because sfx
	/// shares this transform, BossDefeated moving sfx also changes what this check sees afterwards.
	/// </summary>
	private bool ONSCREEN {
		get {
			return CAM.ONSCREEN(transform.position, 2f, 2f);
		}
	}

	/// <summary>
	/// The float overload of Random.Range includes max, so rand(0.8f, 1.2f) can return exactly 1.2.
	/// </summary>
	float rand(float min, float max) {
		return UnityEngine.Random.Range(min, max);
	}
	
	/// <summary>
	/// The int overload of Random.Range excludes max: rand(0, 3) returns 0, 1 or 2. Every
	/// clip-number suffix in this class relies on that, so rand(2, 6) yields 2 to 5.
	/// </summary>
	int rand(int min, int max) {
		return UnityEngine.Random.Range(min, max);
	}

	/// <summary>
	/// rand(0, 2) returns 0 or 1, so this is a 50/50 test.
	/// </summary>
	bool halfchance() {
		return rand(0, 2) == 0;
	}

	
	// COMBO
	// SFX at start of combo at 6, 7, 8, etc
	public void NextComboTier(float tier){
		// Tier is shifted so the volume ramps from silence: tier 6 gives 1 and vol 0.1, tier 10
		// gives 0.5, and tier 15 or more clamps to 1.0. Tier 5 or lower clamps to 0.
		tier -= 5;
		float vol = Mathf.Clamp01(tier*0.1f);
		// Picks one of the clips numbered 2 to 7, because the int Range excludes 8.
		int r = UnityEngine.Random.Range (2,8);
		sfx
			.PLAYDETACHED ("sfx_hard_fu"+r, vol, UnityEngine.Random.Range (0.5f,1.0f),false);
		// Picks a second layer numbered 1 to 4, played at three quarters of the combo volume and
		// marked high priority.
		r = UnityEngine.Random.Range (1,5);
		sfx
			.PLAYDETACHED ("sfx_BLiNKiNG "+r, vol*0.75f, UnityEngine.Random.Range (0.8f,1.2f),false).HighPrio();
	}

	public void LoseCombo(float tier){
		// Same tier-to-volume ramp as NextComboTier, scaled by 0.8: tier 10 gives 0.5 × 0.8 = 0.4.
		tier -= 5;
		float vol = Mathf.Clamp01(tier*0.1f);
		sfx
			.PLAYDETACHED ("Big combo over", vol*0.8f, UnityEngine.Random.Range (0.8f,1.2f),false).HighPrio();
	}

	#region PLAYER
	
	public void PlayerSpawn() {
		// Spawn sound is skipped entirely in black-and-white levels.
		if (!LevelSettings.SETTINGS.blackAndWhite) {
			sfx
				.PLAYDETACHED ("sfx_respawn", 1.0f, 1.0f);
		}
	}

	/// <summary>
	/// Pitch comes from the caller; PlayerDoubleJump reuses the same clip at a fixed 1.8.
	/// </summary>
	public void PlayerJump(float pitch) { 
		sfx
			.PLAYDETACHED ("sfx_jump", 1.0f, pitch);
	}

	public void PlayerDoubleJump() { 
		sfx
			.PLAYDETACHED ("sfx_jump", 1.0f, 1.8f); 
	}

	public void PlayerDoubleJumpStart() { 
		
		// Chooses among two numbered bounce clips at quarter volume and pitch 1.5.
		sfx
			.PLAYRANDOMDETACHED ("sfx_player_bounce_",2, 0.25f, 1.5f); 
	}

	/// <summary>
	/// The index is appended after "0", so index 1 plays "sfx_walljump01"; an index of 10 or more
	/// yields a three-digit suffix.
	/// </summary>
	public void PlayerWalljump(int index) {
		sfx
			.PLAYDETACHED ("sfx_walljump0" + index, 1.0f, 1.0f); 
	}
	public void PlayerLanded() { 
		sfx
			.PLAYDETACHED ("sfx_grounded", 0.2f, 1.0f);
	}
	public void PlayerDuckStretch() { 
		sfx
			.PLAYDETACHED ("sfx_ducking_stretch",1.0f, 1.0f); 
	}

	public void PlayerDuckCrouch() { 
		sfx
			.PLAYDETACHED ("sfx_ducking_duck", 1.0f, 1.0f); 
	}
	public void PlayerDuckNormal() { 
		
		sfx
			.PLAYDETACHED ("sfx_ducking_normal",1.0f, 1.0f); 
	}

	public void PlayerDroplet() { 
	}
	/// <summary>
	/// Three clips are layered at full volume and normal pitch for getting back up.
	/// </summary>
	public void PlayerGetBackUp() {
		sfx
			.PLAYDETACHED ("sfx_respawn creature", 1.0f, 1.0f); 
		sfx
			.PLAYDETACHED ("sfx_respawn second layer", 1.0f, 1.0f); 
		
		sfx
			.PLAYDETACHED ("sfx_reload_V3", 1.0f, 1.0f); 
	}

	public void PlayerHurt() {
		// The random hurt clip plays first, then a beat clip with randomised volume 0.8 to 1.2 and
		// pitch 0.7 to 1.0.
		sfx
			.PLAYRANDOMDETACHED ("sfx_player_hurt_", 3, 0.5f, 0.7f); 
		sfx
			.PLAYDETACHED ("sfx_beat", rand(0.8f, 1.2f), rand(0.7f,1.0f), false); 
		// Music is ducked only while the player survives the hit, so the duck is skipped when this
		// hit was lethal.
		if (!GameControls.player.life.DEAD)
			StemHandler.Duck (0.5f);
	}

	public void PlayerDeath() {
		sfx
			.PLAYRANDOMDETACHED ("sfx_player_death_",3, 1.0f, 1.0f); 
		sfx
			.PLAYDETACHED ("sfx_die", 1.0f, 1.0f); 
	}

	public void PlayerTalk(float pitch = 1f) { 
		sfx
			.PLAYRANDOMDETACHED ("sfx_voice_", 7, 1.0f, pitch).HighPrio(); 
	}

	/// <summary>
	/// The ifs are independent but compare against distinct enum values, so at most one type clip
	/// plays. The toggle at the end plays for every type, including types with no branch here.
	/// </summary>
	public void HeadPickup(PlayerHead.HeadType type) {
		if (type == PlayerHead.HeadType.regular)
			sfx
				.PLAYDETACHED ("sfx_head_pickup_01", 0.3f, 0.8f); 
		if (type == PlayerHead.HeadType.brick)
			sfx
				.PLAYDETACHED ("Head_Bighead", 1.0f, 1.0f); 
		if (type == PlayerHead.HeadType.teddy)
			sfx
				.PLAYDETACHED ("Head_Cunthead", 1.0f, 1.0f); 
		if (type == PlayerHead.HeadType.ghost)
			sfx
				.PLAYDETACHED ("Head_firehead", 1.0f, 1.0f); 
		if (type == PlayerHead.HeadType.gun)
			sfx
				.PLAYDETACHED ("Head_GUNFACE", 1.0f, 1.0f); 
		if (type == PlayerHead.HeadType.shit)
			sfx
				.PLAYDETACHED ("sfx_poophead_4", 1.0f, 1.0f); 
		if (type == PlayerHead.HeadType.ant)
			sfx
				.PLAYDETACHED ("sfx_head_pickup_01", 1.0f, 1.4f); 
		sfx
			.PLAYDETACHED ("sfx_toggle", 1.0f, 1.0f); 
	}
	/// <summary>
	/// Mirrors HeadPickup with raised pitches (mostly 1.5) so dropping a head sounds distinct from
	/// picking one up; the trailing toggle also plays at 1.5.
	/// </summary>
	public void HeadDrop(PlayerHead.HeadType type) {
		if (type == PlayerHead.HeadType.regular)
			sfx
				.PLAYDETACHED ("sfx_head_pickup_01", 0.3f, 1.2f); 
		if (type == PlayerHead.HeadType.brick)
			sfx
				.PLAYDETACHED ("Head_Bighead", 1.0f, 1.5f); 
		if (type == PlayerHead.HeadType.teddy)
			sfx
				.PLAYDETACHED ("Head_Cunthead", 1.0f, 1.5f);
		if (type == PlayerHead.HeadType.ghost)
			sfx
				.PLAYDETACHED ("Head_firehead", 1.0f, 1.5f);
		if (type == PlayerHead.HeadType.gun)
			sfx
				.PLAYDETACHED ("Head_GUNFACE", 1.0f, 1.5f);
		if (type == PlayerHead.HeadType.shit)
			sfx
				.PLAYDETACHED ("sfx_poophead", 1.0f, 1.0f);
		if (type == PlayerHead.HeadType.ant)
			sfx
				.PLAYDETACHED ("sfx_head_pickup_01", 1.0f, 1.6f);
		sfx
			.PLAYDETACHED ("sfx_toggle", 1.0f, 1.5f); 
	}

	public void HeadBounce() {
		// Skipped when this object is off screen, so bounces out of view make no sound.
		if (ONSCREEN)
			sfx
				.PLAYRANDOMDETACHED ("sfx_skull_bounce_", 2, 0.3f, 1.0f); 
	}

	public void BackpackBounce() { 
		
		// The suffix is 11 + rand(0, 2), so the clip is "sfx_small_detail_11" or "_12", at a
		// random volume between 0.5 and 1.
		sfx
			.PLAYDETACHED ("sfx_small_detail_"+(11+rand(0,2)), rand (0.5f,1f), 1.0f); 
	}

	public void BackpackDrop() {
		sfx
			.PLAYDETACHED ("sfx_throw backpack", 1.0f, 0.7f); 
	}

	/// <summary>
	/// The toggle and the small detail clip play for every type; the type branch then adds one more
	/// clip on top.
	/// </summary>
	public void BackpackPickup(Backpack.Type t) {
		sfx
			.PLAYDETACHED ("sfx_toggle", 1.0f, 1.0f);
		sfx
			.PLAYDETACHED ("sfx_small_detail_11", 1.0f, 1.0f);
		if (t == Backpack.Type.normal)
			sfx
				.PLAYDETACHED ("Backpack_small_pickup", 1.0f, 1.0f); 
		if (t == Backpack.Type.explosion)
			sfx
				.PLAYDETACHED ("Backpack_chickenleg pickup", 1.0f, 1.0f); 
		if (t == Backpack.Type.fastShot)
			sfx
				.PLAYDETACHED ("Backpack_shark_recharge", 1.0f, 1.0f); 
		if (t == Backpack.Type.invincibility)
			sfx
				.PLAYDETACHED ("Backpack_Godbox_pickup", 1.0f, 1.0f);
		if (t == Backpack.Type.ankh)
			sfx
				.PLAYDETACHED ("sfx_ankh_put on", 1.0f, 1.0f);
		if (t == Backpack.Type.ball)
			sfx
				.PLAYDETACHED ("sfx_ballbackpack", 1.0f, 1.0f);
	}

	/// <summary>
	/// Invincibility is the one type that layers two clips on use; types without a branch stay
	/// silent.
	/// </summary>
	public void BackpackUse(Backpack.Type t) {
		if (t == Backpack.Type.normal)
			sfx
				.PLAYDETACHED ("Backpack_small_pickup", 1.0f, 1.0f); 
		if (t == Backpack.Type.explosion)
			sfx
				.PLAYDETACHED ("Backpack_chickenleg pickup", 1.0f, 1.0f);
		if (t == Backpack.Type.fastShot)
			sfx
				.PLAYDETACHED ("Backpack_shark_recharge", 1.0f, 1.0f);
		if (t == Backpack.Type.invincibility) {
			sfx
				.PLAYDETACHED ("Backpack_Godbox_pickup", 1.0f, 1.0f); 
			sfx
				.PLAYDETACHED ("backpack_Godboxv2_start", 1.0f, 1.0f); 
		}
		if (t == Backpack.Type.ankh)
			sfx
				.PLAYDETACHED ("sfx_ankh_reborn", 1f, 1f);
		if (t == Backpack.Type.ball)
			sfx
				.PLAYDETACHED ("sfx_ballbackpack_use", 1f, 1f);
	}

	/// <summary>
	/// Clip choice differs from pickup for some types: the fastShot recharge plays the clip that
	/// pickup does not use, and ankh and ball reuse their pickup clips.
	/// </summary>
	public void BackpackRecharge(Backpack.Type t) { 
		if (t == Backpack.Type.explosion)
			sfx
				.PLAYDETACHED ("Backpack_chickenleg recharge", 1.0f, 1.0f); 
		if (t == Backpack.Type.fastShot)
			sfx
				.PLAYDETACHED ("Backpack_shark_pickup", 1.0f, 1.0f); 
		if (t == Backpack.Type.invincibility)
			sfx
				.PLAYDETACHED ("Backpack_Godbox_recharge", 1.0f, 1.0f); 
		if (t == Backpack.Type.normal)
			sfx
				.PLAYDETACHED ("Backpack_small_recharge", 1.0f, 1.0f);
		if (t == Backpack.Type.ankh)
			sfx
				.PLAYDETACHED ("sfx_ankh_put on", 1f, 1f);
		if (t == Backpack.Type.ball)
			sfx
				.PLAYDETACHED ("sfx_ballbackpack", 1f, 1f);
	}

	/// <summary>
	/// Only invincibility has an end sound; every other type returns without playing anything.
	/// </summary>
	public void BackpackDone(Backpack.Type t){
		if (t == Backpack.Type.invincibility)
			sfx
				.PLAYDETACHED ("backpack_Godbox_End", 1.0f, 1.0f); 
	}
	
	/// <summary>
	/// Volume and pitch rise with index: index 0 gives volume 0.5 and pitch 1.0, index 3 gives 0.8
	/// and 1.6, index 5 gives 1.0 and 2.0.
	/// </summary>
	public void GodBoxPop(float index) { 
		
		sfx
			.PLAYDETACHED ("Backpack_Godbox_recharge", .5f + index * .1f, 1f + index*0.2f).HighPrio(); 
	}

	/// <summary>
	/// Pitch climbs 0.2 per index: 0 gives 0.5, 1 gives 0.7, 2 gives 0.9.
	/// </summary>
	public void PlayerBlobSweat(int index) {
		sfx
			.PLAYDETACHED ("sfx_shotgun shot is ready", 0.3f, 0.5f + (float)index * 0.2f); 
	}

	public void UnlockedGear(){
		// Invoke calls PlayUnlockedGear by name one second later, so renaming that method without
		// updating this string stops the sound.
		Invoke( "PlayUnlockedGear", 1f  );
	}
	void PlayUnlockedGear(){
		sfx.PLAYDETACHED ( "test_04", 0.7f, 1f ).HighPrio();
	}

	#endregion

	#region ENEMIES

	/// <summary>
	/// Shared first layer of most non-world-specific hurt sounds; vol scales the random 0.8 to 1.2
	/// volume, and the result is marked high priority.
	/// </summary>
	private void EnemyHurtBase(float vol = 1f) { 
		sfx
			.PLAYDETACHED ("sfx_beat", rand (0.8f, 1.2f)*vol, rand (0.7f, 1.0f), false).HighPrio(); 
	}
	
	/// <summary>
	/// Shared death layer that also ducks the music stems by 0.5; callers that duck again
	/// afterwards issue a second duck.
	/// </summary>
	private void enemyDeathBase() {
		sfx
			.PLAYDETACHED ("sfx_enemy_death_01", rand (0.8f, 1.2f), rand (0.7f, 1.0f), false).HighPrio();
		StemHandler.Duck (0.5f);
	}

	public void EnemyBopped() {
		sfx
			.PLAYDETACHED ("sfx_enemy_death_04", 0.3f, 2.5f); 
		// Ducks with 0 rather than the 0.5 used by enemy deaths.
		StemHandler.Duck(0f);
	}

	/// <summary>
	/// r is 0 to 3 and i counts through the helpers, so exactly one of the four world death sounds
	/// plays. Adding a fifth helper means raising the Range upper bound to 5 as well.
	/// </summary>
	public void RandomDeathSound(float vol) {
		int r = UnityEngine.Random.Range(0, 4);
		int i = 0;
		if (r == i) CaveEnemyDeathBase(vol);
		i++;
		if (r == i) RobotDeathBase(vol);
		i++;
		if (r == i) DownEnemyDeathBase(vol);
		i++;
		if (r == i) FartEnemyDeathBase(vol);
		i++;
	}
	
	#region CAVE

	/// <summary>
	/// Cave variant of the death layer; vol scales the random 0.8 to 1.2 base volume exactly as
	/// EnemyHurtBase does.
	/// </summary>
	private void CaveEnemyDeathBase(float vol = 1f) {
		sfx
			.PLAYDETACHED ("sfx_enemy_death_02", rand (0.8f, 1.2f)*vol, rand(0.7f, 1.0f), false).HighPrio(); 
	}

	public void GoblinHurt() {
		EnemyHurtBase ();
		sfx
			.PLAYRANDOMDETACHED ("sfx_enemy_hurt_",6, 1f, 1.1f); 
	}

	/// <summary>
	/// Layers the cave death, the shared death (which ducks the music) and a goblin clip, all
	/// skipped once the player is dead.
	/// </summary>
	public void GoblinDeath() {
		if (PLAYERALIVE){
			CaveEnemyDeathBase ();
			enemyDeathBase ();
			sfx
				.PLAYDETACHED ("sfx_death test 2_fixed", rand (0.8f, 1.2f), 1.1f); 
		}
	}

	public void MoleHurt() {
		EnemyHurtBase ();
		sfx
			.PLAYRANDOMDETACHED ("sfx_hedge_hurt_",3, 1f, 1.1f); 
	}
	public void MoleHitOnShield() {
		sfx
			.PLAYRANDOMDETACHED ("sfx_bullet_hit_shield_", 8, 1f, 0.7f); 
	}

	/// <summary>
	/// Same layering as GoblinDeath with the hedge clip at pitch 0.8.
	/// </summary>
	public void MoleDeath() {
		if (PLAYERALIVE){
			CaveEnemyDeathBase ();
			enemyDeathBase ();
			sfx
				.PLAYDETACHED ("sfx_hedge_death", 1f, 0.8f); 
		}
	}

	public void MoleSpikesAway() {
		sfx
			.PLAYDETACHED ("sfx_hedge_spike_go_back", 1f, 1f);
	}
	
	public void MoleSpikes() { 

		sfx
			.PLAYDETACHED ("sfx_hedge_01", 1f, 1f);
	}

	public void MoleReact() {
		
		sfx
			.PLAYRANDOMDETACHED ("sfx_hedge_react_",2, 1f, 1f);
	}

	public void BatHurt() {
		EnemyHurtBase ();
		sfx
			.PLAYRANDOMDETACHED ("sfx_bat_hurt_", 4, 1f, 0.7f); 
	}

	/// <summary>
	/// Ducks the stems a second time after enemyDeathBase, and plays the bat death quietly at a
	/// random 0.3 to 0.5 volume.
	/// </summary>
	public void BatDeath() {
		if (PLAYERALIVE){
			CaveEnemyDeathBase ();
			enemyDeathBase ();
			sfx
				.PLAYDETACHED ("sfx_bat_death_01", rand (0.3f, 0.5f), 1f); 
			StemHandler.Duck(0.5f);
		}
	}

	public void BatAggro() {
		sfx
			.PLAYRANDOMDETACHED ("sfx_aggro_", 3, 1f, 1.2f);
	}

	/// <summary>
	/// Pitch 0.2 plays the clip far slower and lower than written; DropperHitGround reuses the same
	/// call.
	/// </summary>
	public void BatLoseAggro() {
		sfx
			.PLAYDETACHED ("sfx_bat_02", 0.8f, 0.2f);
	}

	public void DropperAggro() {
		sfx
			.PLAYRANDOMDETACHED ("sfx_aggro_", 3, 1f, 1f);
	}

	public void DropperHitGround() {
		sfx
			.PLAYDETACHED ("sfx_bat_02", 0.8f, 0.2f);
	}

	public void DropperHurt() {
		EnemyHurtBase ();
		sfx
			.PLAYRANDOMDETACHED ("sfx_bat_hurt_", 4, 1f, 0.7f); 
	}

	/// <summary>
	/// Identical to BatDeath, including both ducks.
	/// </summary>
	public void DropperDeath() {
		if (PLAYERALIVE){
			CaveEnemyDeathBase ();
			enemyDeathBase ();
			sfx
				.PLAYDETACHED ("sfx_bat_death_01", rand (0.3f, 0.5f), 1f); 
			StemHandler.Duck(0.5f);
		}
	}

	#endregion


	#region DOWN

	/// <summary>
	/// Appends a random digit 1 to 5, giving "sfx_creature_emote_cc_01" to "_05", then layers the
	/// blaster clip. Both are played with the fourth argument false.
	/// </summary>
	private void DownEnemyHurtBase() {
		string s = "sfx_creature_emote_cc_0";
		s += Random.Range(1, 6);
		

		sfx.PLAYDETACHED (s,1,1,false);
		sfx.PLAYDETACHED ("sfx_down_blaster", 1, 1, false);
		
	}

	/// <summary>
	/// Range(0, 100) &lt; 50 is a 50/50 choice between "sfx_death_02" and "sfx_death_03". Four
	/// fixed layers follow, all scaled by vol, and the last gets a random pitch of 1.1 to 1.3.
	/// </summary>
	private void DownEnemyDeathBase(float vol = 1f) {
		string s = "sfx_death_0";
		if (Random.Range(0, 100) < 50)
			s += "2";
		else
			s += "3";
		sfx.PLAYDETACHED (s, vol, 1);
		sfx.PLAYDETACHED ("sfx_death_01", vol, 1);
		sfx.PLAYDETACHED ("sfx_down_candyshot2", vol, 1);
		sfx.PLAYDETACHED ("sfx_down_feed", vol, 1);
		sfx.PLAYDETACHED ("enemydeath_02 downworld", vol, Random.Range(1.1f, 1.3f), false);
	}

	public void BiteFlyAggro() {
		// rand(2, 6) selects shakers 2 to 5; BiteFlyAttack always uses shaker 6 with a raised
		// pitch.
		sfx
			.PLAYDETACHED ("sfx_down_shakers"+rand(2,6), 1.0f, 1.0f);
	}

	public void BiteFlyAttack() {
		sfx
			.PLAYDETACHED ("sfx_down_shakers6", 1.0f, rand (1.25f, 1.5f));
	}

	/// <summary>
	/// Layers the down-world death, a random shaker and one more death clip, all skipped once the
	/// player is dead.
	/// </summary>
	public void BiteFlyDeath() {
		if (PLAYERALIVE){
			DownEnemyDeathBase ();
			sfx
				.PLAYDETACHED ("sfx_down_shakers"+rand(2,6), 1.0f, 1.0f); 		
			sfx
				.PLAYDETACHED ("sfx_death_", 1.0f, 1.0f); 		
		}
	}

	public void DevilRunnerAggro() {
		// r is 0, 1 or 2, and each value maps to exactly one of the three clips.
		int r = rand(0,3);
		if (r == 0)
			sfx.PLAYDETACHED ("sfx_cutise_02",1,1);
		if (r == 1)
			sfx.PLAYDETACHED ("sfx_cutise_04",1,1);
		if (r == 2)
			sfx.PLAYDETACHED ("sfx_cutise_07",1,1);
	}


	public void DevilRunnerJump() {
		// rand(19, 22) selects clips 19 to 21; DevilRunnerHurt uses 22 to 24.
		sfx.PLAYDETACHED ("sfx_down_test_v3_"+rand(19,22), 1, 1);
	}
	
	public void DevilRunnerHurt() {
		DownEnemyHurtBase();
		sfx.PLAYDETACHED ("sfx_down_test_v3_"+rand(22,25), 1, 1);
	}

	public void DevilRunnerDeath() {
		if (PLAYERALIVE){
			DownEnemyDeathBase();
			sfx.PLAYDETACHED ("sfx_down_test_v3_17", 1, 1);
		}
	}

	public void FatbugDeath() {
		if (PLAYERALIVE){
			DownEnemyDeathBase();
			sfx.PLAYDETACHED ("sfx_down_test_v3_03", 1, 1);
		}
	}

	// 							FATBUG

	public void FatbugHurt() {
		// Unlike most hurt methods, this one is gated on the player being alive; the clip suffix
		// runs 19 to 22.
		if (PLAYERALIVE){
			DownEnemyHurtBase();
			sfx.PLAYDETACHED ("sfx_down_test"+rand(19,23), 1, 1);
		}
	}

	public void FatbugShoot() {
		if (PLAYERALIVE){
			// "sfx_down_test1" plus 2 to 4 gives "sfx_down_test12" to "sfx_down_test14".
			// WallCanonShoot builds the same names but with the caller's pitch.
			string s = "sfx_down_test1" + rand(2,5);
			sfx.PLAYDETACHED (s, 1f, 0.7f);
		}
	}

	#region WALL CANON

	// SINGLE
	public void WallCanonHurt() {
		// Clips 10 to 13, layered with the blaster clip that DownEnemyHurtBase also uses.
		string s = "sfx_down_test_v3_" + rand(10,14);
		sfx.PLAYDETACHED (s, 1, 1);
		sfx.PLAYDETACHED ("sfx_down_blaster", 1, 1);

	}

	public void WallCanonDeath() {
		if (PLAYERALIVE){
			DownEnemyDeathBase();
			sfx.PLAYDETACHED ("sfx_down_test_v3_08", 1, 1);
		}
	}

	// SINGLE
	public void WallCanonShoot(float pitch) {
		
		// Uses the same clip family as FatbugShoot, but full volume and the pitch the caller
		// passes in.
		if (PLAYERALIVE){
			string s = "sfx_down_test1" + rand(2,5);
			sfx.PLAYDETACHED (s, 1.0f, pitch);
			
		}
	}

	#endregion

	#region WALLSLUG
	public void WallSlugHurt() {
		// This test is case-sensitive and needs "Down" in the scene name, while WallSlugDeath
		// lowercases the name before searching for "down".
		if (SceneManager.GetActiveScene().name.Contains("Down"))
			DownEnemyHurtBase();
		else
			EnemyHurtBase();
		sfx.PLAYDETACHED ("sfx_reload_V2", 0.5f, 1f);
		sfx.PLAYDETACHED ("sfx_frog_01", 0.5f, 1f);
	}

	/// <summary>
	/// Chooses the down-world death layer in down scenes and the shared enemy death elsewhere, then
	/// adds two slug clips.
	/// </summary>
	public void WallSlugDeath() {
		if (PLAYERALIVE) {
			if (SceneManager.GetActiveScene ().name.ToLower().Contains ("down"))
				DownEnemyDeathBase ();
			else
				enemyDeathBase ();
			sfx.PLAYDETACHED ("sfx_frog_01", 0.5f, 1f);
			sfx.PLAYDETACHED ("sfx_hard_eomte", rand (0.3f, 0.5f), 1f);
	
		}
	}

	#endregion

	#endregion

	#region ROBOTS


	#region ALL ROBOTS

	/// <summary>
	/// r is 0 to 3. r = 0 keeps the base clip name, and r = 1, 2, 3 append "2", "3", "4". The int
	/// is converted to text by the string concatenation. Three machine layers follow, each at its
	/// own random pitch of 0.8 to 1.2.
	/// </summary>
	private void RobotHurtBase(float pitch = 1) {
		string s = "sfx_robot jump on";
		int r = rand(0, 4);
		if (r == 1)
			s += 2;
		if (r == 2)
			s += 3;
		if (r == 3)
			s += 4;

		sfx.PLAYDETACHED (s, 1, rand(0.8f, 1.2f));
		sfx.PLAYDETACHED ("sfx_machinex_ouch", 0.8f, rand(0.8f, 1.2f) );
		sfx.PLAYDETACHED ("sfx_machinex_01", 0.5f, rand(0.8f, 1.2f) );
		sfx.PLAYDETACHED ("sfx_machinex_09", 0.5f, rand(0.8f, 1.2f) );
	}

	/// <summary>
	/// Robot death layer with a random pitch of 1.2 to 1.4; vol defaults to 1.
	/// </summary>
	private void RobotDeathBase(float vol = 1f) {
		sfx.PLAYDETACHED ("enemydeath_02 robot_02", vol, UnityEngine.Random.Range (1.2f, 1.4f));
	}

	public SFX RobotSmoking() {
		// The float rand includes its upper bound, so the start time can be anywhere from 0 up to
		// the full clip length. The seek happens after the play call, and the returned SFX is left
		// for the caller to stop.
		SFX s = sfx.PLAYDETACHED ("amb_radio", 1, rand(0.9f, 1.1f), true);
		s.SOURCE.time = rand(0, s.SOURCE.clip.length);

		return s;
	}


	#endregion

	#region WALKER

	public void RobotWalkerHurt() {
		RobotHurtBase ();
		sfx.PLAYDETACHED ("sfx_machinex_05", 1, rand(0.8f, 1.2f));
	}

	/// <summary>
	/// Plays the full hurt layer before the robot death layer, so a killing hit sounds like a hurt
	/// plus a death.
	/// </summary>
	public void RobotWalkerDeath() {
		if (PLAYERALIVE){
			RobotHurtBase();
			RobotDeathBase();
			
			sfx.PLAYDETACHED ("sfx_machinex_02", 1, rand(0.8f, 1.2f));
			sfx.PLAYDETACHED ("sfx_beefy part of something", 1, rand(0.8f, 1.2f));
		}
	}

	#endregion

	#region SMALL ROBOT

	//SINGLE
	public void RobotPanic( float pitch ) {

		// The caller's pitch is added to a random base: 0.6 to 1.0 for the aggro clip and 1.3 to
		// 1.6 for the machine clips. Pitch 0.2 on the aggro clip therefore gives 0.8 to 1.2.
		int r = rand(0, 3);
		if (r == 0)
			sfx.PLAYDETACHED ("sfx_machine_aggro", 0.3f, rand(0.6f, 1.0f) + pitch); 
		if (r == 1)
			sfx.PLAYDETACHED ("sfx_machine_01", 0.3f, rand (1.3f, 1.6f) + pitch); 
		if (r == 2)
			sfx.PLAYDETACHED ("sfx_machinex_0", 0.3f, rand (1.3f, 1.6f) + pitch); 
		if (r == 3)
			sfx.PLAYDETACHED ("sfx_machinex_03", 0.3f, rand (1.3f, 1.6f) + pitch); 
		if (r == 4)
			sfx.PLAYDETACHED ("sfx_machinex_01", 0.3f, rand (1.3f, 1.6f) + pitch);
		


	}

	#endregion

	#region SHOOTER ROBOT

	public void RobotShooterHurt() {
		RobotHurtBase ();
		sfx.PLAYDETACHED ("sfx_chattycreature_06", 1, rand(0.8f, 1.2f));
	}

	public void RobotShooterDeath() {
		if (PLAYERALIVE){
			RobotDeathBase();
			RobotHurtBase();
			sfx.PLAYDETACHED ("sfx_chattycreature_01", 1, rand(0.8f, 1.2f));
		}
	}

	// SINGLE
	public void RobotAboutToFire() {
		
		if (PLAYERALIVE){
			int n = 3;
			// 50/50 between clip suffix 3 and 5, giving "sfx_chattycreature_03" or "_05".
			if (rand(0, 2) == 1)
				n = 5;
			sfx.PLAYDETACHED ("sfx_chattycreature_0"+n, 1, rand(0.8f, 1.2f));
		}
	}

	#endregion

	#region ROBOT TURRET
	// SINGLE
	public void RobotTurretAggro() {
		// 50/50 between "sfx_chattycreature_04" and "_07" at half volume and a raised pitch of 1.0
		// to 1.4.
		if (PLAYERALIVE){
			int n = 4;
			if (rand(0, 2) == 1)
				n = 7;
			sfx.PLAYDETACHED ("sfx_chattycreature_0"+n, 0.5f, rand(1.0f, 1.4f));
		}
	}

	// SINGLE
	public void RobotTurretShoot() {
		// Two layers share the narrow pitch range 1.3 to 1.4, but each draws its own random value.
		if (PLAYERALIVE){
			sfx.PLAYDETACHED ("sfx_crunchy", 1, rand(1.3f, 1.4f));
			sfx.PLAYDETACHED ("sfx_gunner4_01", 1, rand(1.3f, 1.4f));
		}
	}

	#endregion

	#region BALLER BOT


	public void BallerBotAggro() {
		sfx.PLAYDETACHED ("sfx_teleport_open", 0.5f, 1.2f);
	}

	public void BallerBotLoseAggro() {
		sfx.PLAYDETACHED ("beast give up", 1.0f, 1.0f);
	}

	public void BallerBotRolling() {
		
		// Picks one of 12 numbered detail clips, quiet and at low priority, for each rolling call.
		sfx.PLAYRANDOMDETACHED ("sfx_small_detail_", 12, 0.3f, 0.5f).LowPrio();

	}

	public void BallerBotStopRolling() {

	}

	/// <summary>
	/// Passes 1.5 to RobotHurtBase, then adds a player death clip at pitch 1.4 for the baller bot.
	/// </summary>
	public void BallerBotDeath() {
		if (PLAYERALIVE){
			RobotDeathBase();
			RobotHurtBase( 1.5f );
			sfx.PLAYDETACHED ("sfx_player_death_02", 1.0f, 1.4f);
		}
	}

	public void BallerBotHurt() {
		RobotHurtBase ();
		sfx.PLAYDETACHED ("sfx_deebap", 1, 1.5f);
	}

	#endregion



	#region BOX BOT
	/// <summary>
	/// Returns the started SFX so the caller can stop it when the bot stops flying; it is played
	/// with the fourth argument true.
	/// </summary>
	public SFX BoxBotFlyingLoop() {
		return sfx.PLAYDETACHED ("sfx_machinex_09", 1.0f, 1.0f, true);
	}

	public void BoxBotAggro() {
		sfx.PLAYDETACHED ("machine4", 1.0f, 1.0f);
	}

	public void BoxBotLoseAggro() {
		sfx.PLAYDETACHED ("machine4", 1.0f, 0.7f);
	}

	/// <summary>
	/// Layers the robot death, a hurt with argument 2, and the machine clip at double pitch.
	/// </summary>
	public void BoxBotDeath() {
		if (PLAYERALIVE){
			RobotDeathBase();
			RobotHurtBase(2);
			sfx.PLAYDETACHED ("machine4", 1.0f, 2.0f);
			sfx.PLAYDETACHED ("sfx_robot wjine", 1.0f, 1.0f);
		}
	}

	public void BoxBotHurt() {
		RobotHurtBase (2);
		sfx.PLAYDETACHED ("machine4", 1, 1.5f);
	}
	#endregion

	#region FAKE PLAT

	/// <summary>
	/// Vanish, step and appear each use a distinct clip, so the three phases of a fake platform can
	/// be told apart by ear.
	/// </summary>
	public void FakePlatVanish() { 
		sfx
			.PLAYDETACHED ("sfx_vinyl slow", 1.0f, 1.0f); 
	}
	public void FakePlatStepped() { 
		
		sfx
			.PLAYDETACHED ("sfx_cute", 0.8f, 0.5f); 
	}
	public void FakePlatAppear() { 
		sfx
			.PLAYDETACHED ("sfx_bottletams", 0.8f, 1.0f); 
	}

	#endregion

	#endregion

	#region GHOSTS

	// USE FOR COMMON GHOST DEATH SCREECHES
	void FartEnemyDeathBase(float vol = 1f) {
		// halfchance appends "2" half the time. The first two layers scale their random 0.8 to 1.2
		// volume by vol, while the third layer plays at a fixed volume of 1 with pitch 1.1 to 1.3,
		// and the music ducks by 0.5.
		string s = "sfx_dw_Darkboom";
		if (halfchance())
			s += "2";
		sfx.PLAYDETACHED (s, rand (0.8f, 1.2f)*vol, rand (0.7f, 1.0f), false).HighPrio();
		sfx.PLAYDETACHED ("sfx_enemy_death_01", rand (0.8f, 1.2f)*vol, rand (0.7f, 1.0f), false).HighPrio();

		s = "enemydeath_02 deathworld4";
		sfx.PLAYDETACHED (s,1.0f, rand(1.1f, 1.3f), false);
		StemHandler.Duck(0.5f);
	}

	
	void FartEnemyHurtBase() {
		// rand(1, 3) gives suffix 1 or 2, appended after "_0", so the clip is "..._01" or
		// "..._02".
		sfx.PLAYDETACHED ("sfx_dw_thumpspinnershot_0"+rand(1,3), rand (0.8f, 1.2f), rand (0.7f, 1.0f), false).HighPrio();
		sfx.PLAYDETACHED ("sfx_dw_dakkka", rand (0.8f, 1.2f), rand (0.9f, 1.1f), false).HighPrio();
	}
	
	#region TEARDROP
	public void GhostAppear() {
		sfx
			.PLAYDETACHED ("sfx_ghost_appear", 1.0f, 1.0f);
	}
	
	public void GhostDisappear() {
		sfx
			.PLAYDETACHED ("sfx_ghost_hide", 1.0f, 1.0f);
	}

	/// <summary>
	/// Death-world hurt layer followed by a random bat hurt clip at pitch 0.7.
	/// </summary>
	public void GhostHurt() {
		FartEnemyHurtBase ();
		sfx
			.PLAYRANDOMDETACHED ("sfx_bat_hurt_",4, 1f, 0.7f); 
	}
	
	/// <summary>
	/// Returns early when the player is dead, then ducks again after the base helper has already
	/// ducked.
	/// </summary>
	public void GhostDeath() {
		if (!PLAYERALIVE)
			return;
		FartEnemyDeathBase();
		sfx
			.PLAYDETACHED ("sfx_bat_death_01", rand(0.3f, 0.5f), 1f); 
		StemHandler.Duck(0.5f);
	}
	
	#endregion
	
	#region CLOUD

	
	public void CloudlingDeath() {
		if (!PLAYERALIVE)
			return;
		FartEnemyDeathBase();
		StemHandler.Duck(0.5f);

		// Three equal chances: rand(0, 3) == 0 takes "0" one time in three, and otherwise
		// halfchance splits the rest evenly between "1" and "2" (one third each).
		string s = "sfx_dw_emote2";
		if (rand(0, 3) == 0)
			s += "0";
		else
		if (halfchance())
			s += "1";
		else
			s += "2";
		sfx.PLAYDETACHED(s, 1f, 1.5f);
	}

	public void CloudlingSpawn() {
		// The base name ends with a space, so the clips are "sfx_dw_moan 3" and "sfx_dw_moan 4".
		string s = "sfx_dw_moan ";
		if (halfchance())
			s += "3";
		else
			s += "4";
		sfx.PLAYDETACHED(s, 1f, rand(1f, 1.25f));
	}
	
	public void BigCloudDeath() {
		if (!PLAYERALIVE)
			return;
		FartEnemyDeathBase();
		sfx.PLAYDETACHED("sfx_dw_moan death", 1f, 1f);
		// rand(0, 4) appends 0 to 3 directly, giving "sfx_dw_emote20" to "sfx_dw_emote23".
		sfx.PLAYDETACHED("sfx_dw_emote2"+rand(0, 4), 1f, 1f);
		StemHandler.Duck(0.5f);
	}
	
	public void BigCloudHurt() {
		FartEnemyHurtBase();
		sfx.PLAYDETACHED("sfx_dw_moan 3", 1f, rand(1f, 1.25f));
		// Same one-third split as CloudlingDeath, but played at pitch 1.
		string s = "sfx_dw_emote2";
		if (rand(0, 3) == 0)
			s += "0";
		else
		if (halfchance())
			s += "1";
		else
			s += "2";
		sfx.PLAYDETACHED(s, 1f, 1f);
	}
	
	#endregion
	
	#region BOP SKULLS
	public void BopSkullHurt() {
		FartEnemyHurtBase();
		sfx.PLAYDETACHED ("sfx_dw_hollowBIG2", .5f, rand(1.5f, 1.75f));
	}
	
	public void BopSkullDeath() {
		if (!PLAYERALIVE)
			return;
		FartEnemyDeathBase();
		sfx.PLAYDETACHED ("sfx_dw_hollow08", 1f, rand(1.5f, 1.75f));
	}
	#endregion
	
	#region JUMPFLY
	/// <summary>
	/// Unlike GhostHurt, skipped entirely once the player is dead.
	/// </summary>
	public void JumpFlyHurt() {
		if (!PLAYERALIVE)
			return;
		FartEnemyHurtBase();
		sfx.PLAYDETACHED ("sfx_dw_bumps1mod", 1f, 1f);
	}
	
	public void JumpFlyDeath() {
		if (!PLAYERALIVE)
			return;
		FartEnemyDeathBase ();
		sfx.PLAYDETACHED ("sfx_dw_bumps2mod", 1f, 1);
	}
	
	public void JumpFlyJump() {
		// Movement sounds for this enemy are gated on being on screen, not on the player being
		// alive.
		if (ONSCREEN)
			sfx.PLAYDETACHED("sfx_dw_bopmod", 1f, 1f);
	}
	
	public void JumpFlyStartFlying() {
		if (ONSCREEN)
			sfx.PLAYDETACHED("sfx_dw_speed2", 0.3f, 1f);
	}
	#endregion
	
	#region WALLJUMPER
	public void WallJumperHurt() {
		if (!PLAYERALIVE)
			return;
		FartEnemyHurtBase();
		sfx.PLAYDETACHED ("sfx_dw_bumps1", 1f, 1f);
	}

	public void WallJumperDeath() {
		if (!PLAYERALIVE)
			return;
		FartEnemyDeathBase();
		sfx.PLAYDETACHED ("sfx_dw_bumps2");
	}

	public void WallJumperJump() {
		if (ONSCREEN)
			sfx.PLAYDETACHED ("sfx_dw_bop");
	}
	
	public void WallJumperWallJump() {
		if (ONSCREEN)
			sfx.PLAYDETACHED("sfx_dw_bop", 0.4f, 1.2f);
	}
	#endregion
	
	#region DEATHTOMB
	public void DeathTombHurt() {
		// Both death-tomb sounds are gated on ONSCREEN instead of PLAYERALIVE.
		if (ONSCREEN) {
			FartEnemyHurtBase();
			sfx.PLAYDETACHED ("sfx_dw_hollowBIG");
		}
	}
	
	public void DeathTombDeath() {
		if (ONSCREEN) {
			FartEnemyDeathBase();
			sfx.PLAYDETACHED ("sfx_dw_hollowBIG");
		}
	}
	#endregion
	
	#region DEVIL BALL
	public void DevilBallBounce() {
		sfx.PLAYRANDOMDETACHED ("sfx_frog_",2, 0.2f,0.5f);
	}
	
	public void DevilBallHurt() {
		// Lowercases the scene name, so any casing of "down" selects the down-world hurt layer;
		// other scenes use the death-world layer.
		if (SceneManager.GetActiveScene().name.ToLower().Contains("down"))
			DownEnemyHurtBase();
		else
			FartEnemyHurtBase();
		sfx.PLAYDETACHED ("sfx_frog_aggro", 1f, 0.5f);
	}
	
	public void DevilBallDeath() {
		if (PLAYERALIVE){
			if (SceneManager.GetActiveScene().name.ToLower().Contains("down"))
				DownEnemyDeathBase();
			else
				FartEnemyDeathBase();

			// 50/50 between "sfx_frog_03" and "sfx_frog_04", at half pitch.
			string s = "sfx_frog_0";
			if (rand(0, 2) == 0)
				s += "3";
			else
				s += "4";
			sfx.PLAYDETACHED (s, 1f, 0.5f);
			StemHandler.Duck(0.5f);
		}
	}

	public void BossDefeated() {
		if (PLAYERALIVE){
			// Assigning a Vector2 to the position sets z to 0. Because sfx shares this object's
			// transform, this moves the whole bank to the camera's x and y before the two clips
			// play.
			Vector2 pos = Camera.main.transform.position;
			sfx.transform.position = pos;
			sfx.PLAYDETACHED ("sfx_Eleport_", 1, 1).HighPrio();
			sfx.PLAYDETACHED ("sfx_Eleport", 1, 1).HighPrio();		
			StemHandler.Duck(0f);
		}
	}


	#endregion

	#endregion

	#region BOSSES

	#region CAVE

	public void CaveBossHurt() {
		// Same bat hurt clips as small bats but at pitch 0.35.
		EnemyHurtBase ();
		sfx
			.PLAYRANDOMDETACHED ("sfx_bat_hurt_",4, 1f, 0.35f); 
	}

	/// <summary>
	/// Skips the cave death layer that small cave enemies use, and plays the bat death at half
	/// pitch.
	/// </summary>
	public void CaveBossDeath() {
		if (PLAYERALIVE){
			enemyDeathBase ();
			sfx
				.PLAYDETACHED ("sfx_bat_death_01", rand (0.3f, 0.5f), 0.5f); 
			StemHandler.Duck(0.5f);
		}
	}

	public void CaveBossAggro() {
		sfx.PLAYRANDOMDETACHED ("sfx_aggro_", 3, 1f, 0.5f);
	}

	public void CaveBossAttack() {
		sfx.PLAYDETACHED ("sfx_bat_02", 0.8f, .1f);
	}

	public void CaveBosspoop() {
		sfx.PLAYDETACHED ("sfx_bat_02", 0.8f, .1f);
	}

	public void CaveBossWallBump() {
		
		sfx.PLAYDETACHED ("sfx_bat_02", 0.8f, .1f);
	}


	#endregion

	#region ROBOTS

	public void RobotBossHurt() {
		sfx
			.PLAYDETACHED ("sfx_dw_Scream6");
		// Range(7, 10) gives "sfx_hard_robot boss7" to "boss9".
		string s = "sfx_hard_robot boss" + Random.Range(7, 10);
		sfx
			.PLAYDETACHED (s);
	}

	#region WALKING
	public void RobotKingDropHatch() {
		// Range(2, 5) gives "boss2" to "boss4", played together with a scream clip.
		string s = "sfx_hard_robot boss" + Random.Range(2, 5);
		sfx
			.PLAYDETACHED (s, 1f, 1f); 
		sfx
			.PLAYDETACHED ("sfx_dw_Scream4"); 
	}


	public void RobotKingStep(float vol) {
		// One pitch p is drawn and shared by whichever of the three step clips r selects; the
		// caller sets the volume.
		int r = UnityEngine.Random.Range(0, 3);
		float p = UnityEngine.Random.Range (0.8f, 1.2f);
		if (r == 0)
			sfx.PLAYDETACHED ("sfx_hard_kick",vol, p);
		if (r == 1)
			sfx.PLAYDETACHED ("sfx_hard_fu_1",vol, p);
		if (r == 2)
			sfx.PLAYDETACHED ("sfx_hard_fu6",vol, p);
		
	}

	public SFX RobotKingAmbience() {
		// Starts at volume 0, so the caller is expected to raise it, and stop it, through the
		// returned SFX of the started loop.
		return sfx
			.PLAYDETACHED ("amb_machineloop trippy", 0.0f, 1f, true); 
	}


	#endregion

	#region MECHANICAL
	public void RobotKingSpawnEnemy() {
		sfx
			.PLAYDETACHED ("sfx_hard_fu7"); 
		sfx
			.PLAYDETACHED ("sfx_hard_fu_1"); 
		sfx
			.PLAYDETACHED ("sfx_hard_kick2"); 
	}

	public void RobotKingSmoke() {
		sfx
			.PLAYDETACHED ("sfx_hard_fu5", .3f, UnityEngine.Random.Range (0.8f, 1.2f)); 
	}

	#endregion

	public void RobotKingDeath() {
		// Both clips are called with only a volume, at 0.7.
		sfx
			.PLAYDETACHED ("sfx_hard_robot boss10", 0.7f); 
		sfx
			.PLAYDETACHED ("sfx_hard_robot deat_", 0.7f); 
	}

	public void RobotKingEmote() {
	}

	#endregion

	#region DEATH
	
	public void DeathBossHurt(float pitch) {
		sfx.PLAYDETACHED ("sfx_dw_hollowBIG", 1.0f, pitch);
		
		sfx.PLAYDETACHED ("sfx_dw_gattling+1", 1f, 1f);
		
		// r is 0 to 2, and each value adds one percussion clip at the caller's pitch.
		int r = UnityEngine.Random.Range(0, 3);
		if (r == 0)			sfx.PLAYDETACHED ("sfx_perc_01", 1.0f, pitch);
		if (r == 1)			sfx.PLAYDETACHED ("sfx_perc_04", 1.0f, pitch);
		if (r == 2)			sfx.PLAYDETACHED ("sfx_perc_05", 1.0f, pitch);
	
	}
	
	public void DeathBossDeath() {
		sfx.PLAYDETACHED ("sfx_dw_melody", 0.5f, 0.5f);
	}
	
	public void DeathBossLaugh() {
		sfx.PLAYDETACHED ("sfx_dw_laughter", 1.0f, 1.0f);
	}
	public void DeathBossBeforeSweepDown() {
		sfx.PLAYDETACHED ("sfx_dw_Scream3", 1.0f, 1.0f);
		sfx.PLAYDETACHED ("sfx_dw_burning pow", 1.0f, 1.0f);
	}
	public void DeathBossBeforeSweepLeft() {
		sfx.PLAYDETACHED ("sfx_dw_Scream4", 1.0f, 1.0f);
		sfx.PLAYDETACHED ("sfx_dw_burning pow", 1.0f, 1.0f);
	}
	public void DeathBossBeforeSweepUp() {
		sfx.PLAYDETACHED ("sfx_dw_Scream5", 1.0f, 1.0f);
		sfx.PLAYDETACHED ("sfx_dw_burning pow", 1.0f, 1.0f);
	}
	public void DeathBossEnterScreen() {
		sfx.PLAYDETACHED ("sfx_deathtests_begin to attack_07", 1.0f, 1.0f);
	}
	
	public void DeathBossStopBeingSad() {
		// r is 0 or 1; the two variants differ in both clip and pitch.
		int r = UnityEngine.Random.Range(0, 2);
		if (r == 0)
			sfx.PLAYDETACHED ("sfx_deathtests_begin to attack_06", 0.5f, 0.5f);
		if (r == 1)
			sfx.PLAYDETACHED ("sfx_deathtests_begin to attack_05", 0.5f, 1.0f);
	}
	public void DeathBossSwoopLeft() {
		sfx.PLAYDETACHED ("sfx_dw_burning pow", 1.0f, 1.0f);	
		sfx.PLAYDETACHED ("sfx_deathtests_begin to attack_01", 1.0f, 1.0f);
	}
	public void DeathBossSwoopUp() {
		sfx.PLAYDETACHED ("sfx_dw_burning pow", 1.0f, 1.0f);
		sfx.PLAYDETACHED ("sfx_deathtests_begin to attack_02", 1.0f, 1.0f);
	}
	public void DeathBossSwoopDown() {
		sfx.PLAYDETACHED ("sfx_dw_burning pow", 1.0f, 1.0f);	
		sfx.PLAYDETACHED ("sfx_deathtests_begin to attack_03", 1.0f, 1.0f);
	}
	public void DeathBossFeather() {
		sfx.PLAYDETACHED ("sfx_dw_scream_1", 1.0f, 1.0f);
	}
	
	#endregion

	public SFX WormBossAmbience() {
		// Starts silent like RobotKingAmbience, but at pitch 0.3; the returned SFX is the only
		// handle to it.
		return sfx
			.PLAYDETACHED ("amb_down", 0.0f, 0.3f, true); 
	}
	
	public void SpiritDisappears() {
		sfx
			.PLAYDETACHED ("sfx_rewind2", 1f, 0.5f); 
		
		sfx
			.PLAYDETACHED ("sfx_creature_emote_cc_01", 1f, 1.4f); 
		sfx
			.PLAYDETACHED ("sfx_creature_emote_cc_06", 1f, 1f); 
	}

	#endregion
	
	public void DeathTalk() {
		sfx.PLAYDETACHED ("sfx_death_speak_01", 0.7f, rand(0.8f, 1f));
	}
	
	public void DeathPickupHead() {
		sfx.PLAYDETACHED ("sfx_secret", 0.5f, 1.5f);
	}
	
	public void SallySpeak(float pitch = 1f) { 
		// Two random whale clips are layered, the first slightly louder at 1.2. Each draws its own
		// random 0.8 to 1.2 factor, which is multiplied by the caller's pitch.
		sfx
			.PLAYRANDOMDETACHED ("whale_", 15, 1.2f, rand(0.8f, 1.2f)*pitch); 
		sfx
			.PLAYRANDOMDETACHED ("whale_", 15, 1f, rand(0.8f, 1.2f)*pitch); 
	}
	

	#endregion

	#region WEAPONS
	public void RifleShoot() {
		// Three high-priority layers, skipped once the player is dead.
		if (PLAYERALIVE){
			sfx
				.PLAYDETACHED ("sfx_gunshot_01", 0.9f, rand(0.9f, 1f)).HighPrio(); 
			sfx
				.PLAYDETACHED ("sfx_heavy_impact", 0.3f, 1.0f).HighPrio(); 
			sfx
				.PLAYRANDOMDETACHED ("sfx_bullet_", 11, 0.4f, rand(0.4f, 0.7f)).HighPrio(); 
		}
	}
	
	public void ShotgunShoot() {
		if (PLAYERALIVE){
			sfx
				.PLAYDETACHED ("sfx_gunner4_06", 0.9f, rand(0.65f, 0.75f)).HighPrio(); 
			sfx
				.PLAYDETACHED ("sfx_skeleton impact", 0.9f, rand(0.6f, 0.65f)).HighPrio(); 
			sfx
				.PLAYDETACHED ("sfx_heavy_impact", 0.3f, 1.0f).HighPrio(); 
			sfx
				.PLAYRANDOMDETACHED ("sfx_bullet_", 11, 0.4f, rand(0.4f, 0.7f)).HighPrio(); 
		}
	}
	public void LasergunShoot() {
		if (PLAYERALIVE){
			sfx
				.PLAYDETACHED ("sfx_chargeup", 0.9f, rand(1.2f, 1.5f)).HighPrio(); 
		}
	}
	
	public void LaserBulletBoom() { 
		if (PLAYERALIVE){
			sfx
				.PLAYDETACHED ("sfx_chargeup_fire_iterated", 0.9f, rand(1f, 1.2f)).HighPrio(); 
			sfx
				.PLAYDETACHED ("sfx_glitchtileReset_01", 0.3f, rand(1f, 1.4f)).HighPrio(); 
			sfx
				.PLAYDETACHED ("sfx_heavy_impact", 0.3f, 1.0f).HighPrio(); 
		}
	}
	

	/// <summary>
	/// Lowercases the scene name, so "Down" or "down" anywhere in it counts.
	/// </summary>
	bool IS_DOWNWORLD {
		get { return SceneManager.GetActiveScene().name.ToLower().Contains("down"); }
	}
	
	public void BulletGunHitExplode() {
		if (PLAYERALIVE){
			if (IS_DOWNWORLD) {
				sfx.PLAYRANDOMDETACHED ("sfx_xplosion_", 5, 0.4f, rand (0.75f, 1f));
				// rand(2, 9) gives "sfx_downworld_good_02" to "_08".
				sfx.PLAYDETACHED ("sfx_downworld_good_0" + rand (2, 9), 0.7f, rand (0.75f, 1f));
			} else {
				sfx.PLAYRANDOMDETACHED ("sfx_xplosion_", 5, 0.4f, rand (0.75f, 1f));
				sfx.PLAYRANDOMDETACHED ("sfx_bullet_", 11, 0.4f, rand (0.6f, 1f));
			}
		}
	}
	
	/// <summary>
	/// flipped chooses between clips 01 and 02, and clip 03 is added only when sharkfinned is
	/// false. The wire-slap SFX is returned, but the method returns null when the player is dead,
	/// so callers must check for null.
	/// </summary>
	public SFX ScytheShoot(bool flipped, bool sharkfinned = true) { 
		if (PLAYERALIVE){
			if (flipped)
				sfx
					.PLAYDETACHED ("schyte 01", 0.5f, rand(0.9f, 1.1f)).HighPrio(); 
			else
				sfx
					.PLAYDETACHED ("schyte 02", 0.5f, rand(0.9f, 1.1f)).HighPrio(); 
			if (!sharkfinned)
				sfx
					.PLAYDETACHED ("schyte 03", 0.7f, rand(0.7f, 0.9f)).HighPrio(); 
			SFX s = sfx
					.PLAYDETACHED ("sfx_dw_wire slap_fixed", 0.7f, rand(0.9f, 1.1f));
			s.HighPrio();
			return s;
		}
		return null;
	}
	
	public void ScytheHit() {
		sfx
			.PLAYDETACHED ("schyte impact", 0.7f, rand(0.8f, 1.1f)).HighPrio(); 
	}
	#endregion

	#region GUN
	public void GunBounce() {
		sfx
			.PLAYDETACHED ("sfx_gun_bounce", 0.2f, 1.8f).LowPrio(); 
	}
	
	public void GunOnCanShoot() {
		sfx
			.PLAYDETACHED ("sfx_back", .1f, .9f); 
	}
	
	public void GunStartReloading() {
		sfx
			.PLAYDETACHED ("sfx_gun_nobby", 0.2f, 0.6f);
		sfx
			.PLAYDETACHED ("sfx_gun_reload", 0.1f, 0.6f);
	}

	public void ShotGunReload() {
		sfx
			.PLAYDETACHED ("sfx_gun_reload", 0.4f, 1f);
	}
	
	public void GunReload() {
		sfx
			.PLAYDETACHED ("sfx_gun_reload", 0.4f, 1.0f); 
		sfx
			.PLAYDETACHED ("sfx_upgrade", 1.0f, 0.8f); 
	}

	public void GunInstantReload() {
		sfx.PLAYDETACHED ("sfx_new deathv2", 0.7f, 1f);
	}
	
	public void GunShootEmpty() {
		sfx.PLAYDETACHED ("sfx_new deathv2", .3f, 1f);
	}
	
	/// <summary>
	/// Exact, case-sensitive string comparison; any other gun name gets the toggle at pitch 2.
	/// Every branch is followed by the quiet detail clip.
	/// </summary>
	public void GunPickup(string gun) {
		if (gun == "rifle")
			sfx
				.PLAYDETACHED ("sfx_toggle", 1.0f, 1f); 
		else if (gun == "lasergun")
			sfx.PLAYDETACHED ("sfx_head_pickup_02", 1f, 1f);
		else if (gun == "shotgun")
			sfx.PLAYDETACHED ("sfx_head_pickup_05", 1f, 0.7f);
		else if (gun == "scythe")
			sfx.PLAYDETACHED ("schyte throw", 0.7f, 0.7f);
		else
			sfx
				.PLAYDETACHED ("sfx_toggle", 1.0f, 2f);
		sfx.PLAYDETACHED ("sfx_small_detail_11", .4f, 1);
	}

	#endregion

	#region LIGHTNING GUN

	public void LightningGunShoot() {
		sfx
			.PLAYRANDOMDETACHED ("sfx_powerful energy gun_", 11, 0.7f, 1f); 
		sfx
			.PLAYDETACHED ("sfx_juice", 1f, 1f); 
	}

	public void LightningBulletHit() {
		sfx
			.PLAYDETACHED ("sfx_laser", 1.0f, 0.5f); 
		sfx
			.PLAYDETACHED ("part_gunelement", 1.0f, 1.0f); 
	}
	

	#endregion


	#region EXPLOSION

	/// <summary>
	/// Static, so one tail is tracked across all instances and survives between calls.
	/// </summary>
	private static SFX explosionTail = null;
	public void Explosion() {
		// Pauses the tail started by the previous explosion before storing the new one, so only
		// the newest tail started here keeps playing.
		if (explosionTail != null)
			explosionTail.PAUSE();
		explosionTail = sfx.PLAYDETACHED ("sfx_chargeup3_fire _iterated", 1.0f, 1.0f);	
	}

	public void GrammoExploding() {
		Explosion();
		sfx.PLAYDETACHED ("sfx_dw_scream_1", 1.0f, 1.0f);
	}

	public void ExplosionPerc(float scale) {
		// Volume and pitch scale with size: scale 1 gives volume 0.65 and pitch 0.9, and scale 2
		// gives volume 1.3 and pitch 1.1. Volume is not clamped here.
		float vol = (scale * 0.65f);
		float pitch = 0.7f + scale * 0.2f;
		sfx.PLAYDETACHED ("sfx_wu perc", vol, pitch);
	}

	public void GrenadeShoot() {
		sfx
			.PLAYDETACHED ("sfx_xplosion_05", 0.1f, 2.0f); 
		sfx
			.PLAYDETACHED ("sfx_big explosion", 1.0f, 1.0f); 
	}
	#endregion

	#region CHEST

	public void ChestOpened() {
		// Called with only a volume, so pitch is left to PLAYDETACHED.
		sfx.PLAYDETACHED ("sfx_chestpop", 0.7f); 
		sfx.PLAYDETACHED ("mip", 0.2f, 1.25f); 
	}

	public void ChestBopped() {
		EnemyHurtBase ();
		sfx.PLAYDETACHED ("sfx_chestjump", 0.7f); 
	}

	#endregion


	#region HEART
	public void HeartPickup() {
		sfx.PLAYDETACHED ("sfx_hard_good sound", 0.6f, 1f);
		sfx.PLAYDETACHED ("sfx_small_detail_12", 0.4f, 0.3f);
		sfx.PLAYDETACHED ("bubbles02", 0.25f, 1f).LowPrio();
	}
	#endregion

	#region AMMO
	public void AmmoPickup() {
		sfx.PLAYDETACHED ("sfx_hard_shot", 0.25f, 1f);
		sfx.PLAYDETACHED ("sfx_small_detail_12", 0.23f,0.3f);
		sfx.PLAYDETACHED ("sfx_buttonsback", 0.17f, 1.2f).LowPrio();
	}
	#endregion

	#region UPGRADE

	public void TutorialPopup() {
		sfx
			.PLAYDETACHED ("test_02", 0.4f, 0.7f).HighPrio(); 
	}
	
	public void TutorialHide() {
		sfx
			.PLAYDETACHED ("test_01", 0.4f, 0.5f).HighPrio(); 
	}
	
	public void UpgradedHealth() {
		sfx
			.PLAYDETACHED ("test_03", 1.0f, 1.0f).HighPrio(); 
		sfx
			.PLAYDETACHED ("sfx_combo_01", 1.0f, 1.0f).HighPrio(); 

	}
	
	public void UpgradedAmmo() { 
		sfx
			.PLAYDETACHED ("test_03", 1.0f, 1.0f).HighPrio();
		sfx
			.PLAYDETACHED ("sfx-ui", 1.0f, 1.0f).HighPrio();  
	}
	#endregion

	#region PLAYER HUD

	public void NewHighscore() {
		sfx
			.PLAYDETACHED ("new highscore", 1.0f, 1.0f).HighPrio(); 
	}
	

	
	#region AMMO POPUP
	
	public void AmmoHUDPopup() { 
		// Checks sfx for null, so a call made before Awake is silent instead of throwing.
		if (sfx != null)
			sfx
				.PLAYDETACHED ("sfx_chargeup", 0.2f, 1.5f).LowPrio(); 
	}
	
	#endregion


	#region HEART POPUP
	
	public void HeartHUDPopup() { 
		sfx
			.PLAYDETACHED ("sfx_chargeup", 0.4f, 0.7f).LowPrio(); 
	}
	
	#endregion


	#region BACKPACK POPUP

	public void BackpackHUDPopup() { 
		sfx
			.PLAYDETACHED ("sfx_chargeup", 0.4f, 1f).LowPrio(); 
	}
	
	#endregion
	
	#region SWOOSH
	public void HUDSwoosh() { 
		sfx
			.PLAYDETACHED ("sfx_chargeup", 0.1f, 1.7f).LowPrio(); 
	}
	#endregion AMMO RELOAD

	public void AmmoHUDReload() { 
		// rand(3, 6) gives "sfx_bullet_03" to "_05", quiet and at low priority.
		int r = rand(3,6);
		sfx
			.PLAYDETACHED ("sfx_bullet_0" + r, 0.15f, 1f).LowPrio(); 
	}
	#endregion

	#region LOOT

	public void LootTriggerSwoosh() {
		sfx
			.PLAYDETACHED ("sfx_bullet whoosh", 0.2f, 0.7f); 
	}
	
	public void LootPickupSwoosh() {
		sfx
			.PLAYDETACHED ("sfx_bullet whoosh2", 0.05f, 0.7f); 
	}
	#endregion

	#region RUNE

	public void RuneSpawn() { 
		sfx
			.PLAYDETACHED ("Rune pickup", 0.5f, 1f); 
	}
	
	public void TriggerRune() {
		sfx
			.PLAYDETACHED ("Rune payment", 0.5f, 1f).HighPrio(); 
	}
	
	public void PickupRune() { 
		string s = string.Empty;
		// r is 0 to 3. Values 0, 1 and 2 append "2", "3" and "4", while 3 leaves s empty and plays
		// the unsuffixed "sfx_gun_nobby", so each of the four clips has a one-in-four chance.
		int r = rand(0, 4);
		if (r == 0)
			s += "2";
		if (r == 1)
			s += "3";
		if (r == 2)
			s += "4";
		sfx
			.PLAYDETACHED ("sfx_gun_nobby" + s, 1f, 1f); 
		sfx
			.PLAYDETACHED ("Backpack_ui symbol move", 1f, 1f); 
	}
	#endregion

	#region CONTINUE SKULLS
	public void ContinueSkullPay() {
		// Reuses the whole rune pickup sound, then adds two more layers.
		PickupRune ();
		sfx
			.PLAYDETACHED ("sfx_dw_hollowbigmod", 1f, 1f); 
		sfx
			.PLAYDETACHED ("sfx_perc_04", 1f, 1f); 
	}

	public void ContinueSkullDeny() {
		
		sfx.PLAYDETACHED("sfx_buttons", 1f, 1f);
	}
	/// <summary>
	/// mod is added to both hollow clips' pitches: mod 0.2 gives 0.8 and 0.7.
	/// </summary>
	public void ContinueSkullCount( float mod ) {

		sfx
			.PLAYDETACHED ("sfx_dw_hollow01mod", 1f, 0.6f+mod);
		sfx
			.PLAYDETACHED ("sfx_dw_hollow02mod", 1f, 0.5f+mod);
		sfx
			.PLAYDETACHED ("sfx_hard_good sound2", 1f, 0.6f);
	}

	public void ContinueSkullRetry() {
		sfx
			.PLAYDETACHED ("Restart_v1", 1f, 1f);
	}

	public void ContinueSkullDead() {
		sfx
			.PLAYDETACHED ("sfx_creature5_laugh", 1f, 1f);
		sfx
			.PLAYDETACHED ("sfx_somethingdead4", 1f, 1f);
	}
	#endregion

	#region COMBO

	public void ComboPoints() {
		sfx.PLAYDETACHED ("Rune pickup", 0.25f, 0.5f);
	}
	
	#endregion
	
	#region MERCHANT
	
	#region BASE
	
	/// <summary>
	/// Shared quiet layer played under each merchant event at 0.35 volume and pitch 1.
	/// </summary>
	private void MerchantBase( float pitch = 1f ) {
		sfx.PLAYDETACHED("sfx_spooky_05",.35f, 1f);
	}
	#endregion

	#region GREETING
	public void MerchantGreeting() { 
		sfx
			.PLAYDETACHED ("sfx_spooky_06", merchantVolume); 
		MerchantBase(1f);
	}

	public void MerchantGoodBye() { 
		sfx
			.PLAYDETACHED ("sfx_throw"); 
		MerchantBase(); 
	}


	#endregion

	#region BUY
	public SFX MerchantBuy() {
		// Range(1, 4) selects "merchant bought_01" to "_03"; that last clip's SFX is returned.
		int r = UnityEngine.Random.Range(1, 4);
		
		
		sfx
			.PLAYDETACHED ("Rune payment", merchantVolume); 
		MerchantBase (1f);
		return sfx
			.PLAYDETACHED ("merchant bought_0" + r, merchantVolume);
		
	}

	public void MerchantCantAfford() { 
		
		sfx
			.PLAYDETACHED ("merchant refuse", merchantVolume); 		
		MerchantBase (0.8f);
	}

	public void MerchantRestock() { 
		sfx
			.PLAYDETACHED ("sfx_spooky_06", merchantVolume, 1.3f); 	
		MerchantBase (0.8f);
	}

	public void MerchantTellPrice() { 
		// r picks suffix "a", "b" or "c" with equal chance; s starts at "a" for r = 0.
		int r = UnityEngine.Random.Range(0, 3);
		
		string s = "a";
		if (r == 1)
			s = "b";
		if (r == 2)
			s = "c";
		sfx
			.PLAYDETACHED ("sfx_spooky_03_"+s, merchantVolume); 
		MerchantBase (1f);
	}
	#endregion

	#region RANDOM

	public void MerchantGetRune() {
		EnemyHurtBase ();
		sfx.PLAYDETACHED ("sfx_spooky_02",merchantVolume); 
		sfx.PLAYDETACHED ("Rune pickup");
		MerchantBase(1.2f);
	}

	
	public void MerchantShot() { 
		
		sfx
			.PLAYDETACHED ("sfx_spookybone_03", 1f, 1f); 
		sfx
			.PLAYDETACHED ("sfx_spooky_01",merchantVolume); 
		sfx
			.PLAYDETACHED ("merchant refuse", 1f, 1f); 
		MerchantBase (1.2f);
	}

	#endregion
	#endregion

	#region MUSIC
	
	public void DeathWorldSting(int index) { 
		// Only indexes 0, 1 and 2 have a sting; any other value plays nothing.
		if (index == 0)
			sfx.PLAYDETACHED ("Mus_caveworld_sting deathworld", 0.7f).HighPrio();
		if (index == 1)
			sfx.PLAYDETACHED ("Mus_robotworld_sting deathworld", 0.7f).HighPrio();
		if (index == 2)
			sfx.PLAYDETACHED ("Mus_downworld_sting deathworld", 0.7f).HighPrio();

	}

	#endregion
	
	#region TREE

	public void SpecialSnakeAppear() {
		sfx.PLAYDETACHED("sfx_downworld_long", 0.7f); 
	}
	public void TreeFeathersStartGrowing() {
		sfx.PLAYDETACHED("sfx_death skull tree sounds", 0.7f, 0.8f); 
	}
	public void TreeFeatherGrow() {
		sfx.PLAYDETACHED("bubbles02", UnityEngine.Random.Range(0.05f, 0.1f), UnityEngine.Random.Range(0.7f, 1.2f)); 
	}
	public void TreeFeatherShake() {
		sfx.PLAYDETACHED("sfx_back", UnityEngine.Random.Range(0.1f, 0.5f), UnityEngine.Random.Range(0.25f, 0.6f)); 
	}
	public void TreeFeatherFly() {
		// r is 0 to 4, and each value plays one of five clips at a random volume of 0.1 to 1 and
		// pitch of 0.5 to 1; the bubble layer after it always plays.
		int r = UnityEngine.Random.Range(0, 5);
		if (r == 0)
			sfx.PLAYDETACHED("sfx_enemy_death_02", UnityEngine.Random.Range(0.1f, 1f), UnityEngine.Random.Range(0.5f, 1f));
		if (r == 1)
			sfx.PLAYDETACHED("enemydeath_02 downworld", UnityEngine.Random.Range(0.1f, 1f), UnityEngine.Random.Range(0.5f, 1f));
		if (r == 2)
			sfx.PLAYDETACHED("enemydeath_02 robot_02", UnityEngine.Random.Range(0.1f, 1f), UnityEngine.Random.Range(0.5f, 1f));
		if (r == 3)
			sfx.PLAYDETACHED("enemydeath_02 deathworld4", UnityEngine.Random.Range(0.1f, 1f), UnityEngine.Random.Range(0.5f, 1f));
		if (r == 4)
			sfx.PLAYDETACHED("sfx_back", UnityEngine.Random.Range(0.1f, 1f), UnityEngine.Random.Range(0.5f, 1f));
		sfx.PLAYDETACHED("bubbles02", UnityEngine.Random.Range(0.1f, 0.4f), UnityEngine.Random.Range(1.2f, 1.7f));
	}

	#endregion

	#region BOSS ENDING
	public void BigSkullShrink() {
		sfx.PLAYDETACHED("sfx_rewind2", .8f, 1f);
	}
	
	public void BigSkullPickup() {
		sfx.PLAYDETACHED("sfx_putting on deathhead_v1", 1f, 0.5f);
		sfx.PLAYDETACHED("sfx_putting on deathhead_v2", 0.3f, 1f);
	}
	
	#endregion

	#region SALLY

	// BALL

	public void SallyBallPlayerBounce() {
		sfx.PLAYDETACHED("sfx_hard_kick", 1f, 1.0f);
		sfx.PLAYDETACHED("sfx_perc_15");
	}

	public void SallyBallSallyBounce() {
		sfx.PLAYDETACHED("sfx_hard_kick", 1f, 1.0f);
		sfx.PLAYDETACHED("sfx_perc_15", 1f, 0.7f);
	}
	
	public void SallyBallHitGround(float vol = 1f) {
		// Clamps the caller's volume to the range 0 to 1 before playing.
		sfx.PLAYDETACHED("sfx_hard_kick", Mathf.Clamp01(vol), 1f);
	}

	public SFX WhaleTalk() {
		return sfx.PLAYDETACHED("whaletalk", 1f, 1f, true);
	}

	public void SallyFlap() {
		string s = "sfx_fipfipfip";
		float pitch = rand (0.5f, 0.9f);
		// Needs GameControls.player to exist, since its position is read directly.
		float dist = (transform.position-GameControls.player.transform.position).magnitude;
		// Fades with distance: 0 units gives 0.25, 10 units gives (1 − 0.5) × 0.25 = 0.125, and 20
		// or more gives 0.
		dist = (1-Mathf.Clamp01(dist*0.05f))*0.25f;
		sfx.PLAYDETACHED(s, dist, pitch);
	}


	#endregion

	#region DOORWAY SECRET ROOM

	public void DoorwayEnter() {
		sfx.PLAYDETACHED("sfx_spawn_juice", 1f, 1f).HighPrio();
		sfx.PLAYDETACHED("sfx_snake_transport", 1f, .5f).HighPrio();
		sfx.PLAYDETACHED("sfx_rewind2", 1f, .5f).HighPrio();
	}

	public void DoorwayPoop() {
		sfx.PLAYDETACHED("sfx_spawn_juice", 1f, 1f);
		sfx.PLAYDETACHED("sfx_wood", 1f, 1f).HighPrio();
		sfx.PLAYDETACHED("sfx_gloop2", 1f, .8f);
		sfx.PLAYRANDOMDETACHED("sfx_Splat", 4, 1f, 1f);
	}
	#endregion

	public void HanglampDeath() {
		sfx.PLAYDETACHED("sfx_impact_metal", 1f, rand (0.5f, 0.65f));
	}

	public void ThrowStuff() { 
		sfx.PLAYDETACHED ( "sfx_throw", 1.0f, 1.0f);
	}

	public void BulletShellBounce() {
		// r is 1 or 2, so the clip is "sfx_small_detail_11" or "_12".
		int r = rand( 1, 3 );
		sfx.PLAYDETACHED( "sfx_small_detail_1"+r, 0.1f, 1.0f).LowPrio();
	}

	/// <summary>
	/// Pads single digits to two characters: 5 becomes "05", and 12 stays "12". The int Range
	/// excludes max, so number(1, 7) yields "01" to "06".
	/// </summary>
	string number( int min, int max ) {
		int r = rand( min, max );
		string s = string.Empty;
		if (r < 10)
			s = "0";
		s += r.ToString();
		return s;
	}

	/// <summary>
	/// Lowercases both the scene name and s, so the match ignores case.
	/// </summary>
	bool LevelContains( string s ) {
		if (SceneManager.GetActiveScene().name.ToLower().Contains(s.ToLower()))
				return true;
		return false;
	}

	string TileSoundName() {
		// The default glitch family covers 01 to 06. Index 1 and 2 use 01 to 05 of their families,
		// and index 3 uses 01 to 06.
		string s = "sfx_glitchtile_" + number( 1, 7 );
		if (tileSoundIndex == 1)
			s = "sfx_worldy_tile" + number( 1, 6 );
		else
		if (tileSoundIndex == 2)
			s = "sfx_worldx_tile" + number( 1, 6 );
		else
		if (tileSoundIndex == 3)
			s = "sfx_worldz_" + number( 1, 7 );
		return s;
	}

	public void TileAlive() { 
		
		if (sfx != null) {
			SFX s = sfx.PLAYDETACHED( TileSoundName(), 0.15f, 1.0f);

			if (s != null) {
				// Tile sounds are raised to mid priority while the player is wrecked or dead, and
				// stay low priority otherwise.
				if (GameControls.player != null && (GameControls.player.WRECKED || GameControls.player.life.DEAD))
					s.MidPrio();
				else
					s.LowPrio();
			}
		}

	}
	
	public void TileDead() { 
		// Same priority rule as TileAlive, but quieter and at pitch 0.3.
		SFX s = sfx.PLAYDETACHED( TileSoundName(), 0.1f, 0.3f );
		
		if (GameControls.player != null && (GameControls.player.WRECKED || GameControls.player.life.DEAD))
			s.MidPrio();
		else
			s.LowPrio();
	}

	/// <summary>
	/// The fake tile variants play the same clip families but set no priority.
	/// </summary>
	public void FakeTileAlive() {
		sfx.PLAYDETACHED(TileSoundName(), 0.15f, 1.0f);
	}

	public void FakeTileDead() {
		sfx.PLAYDETACHED( TileSoundName(), 0.125f, 0.3f );
	}

	public void FlowerBop(int index) {
		if (ONSCREEN) {
			// Wraps the index into 1 to 14: 0 gives 1, 13 gives 14, and 15 gives 2.
			index = (index%14)+1;
			sfx.PLAYDETACHED( "the blueberries - Part_" + index, 1f, 1f).HighPrio();
			sfx.PLAYDETACHED( "sfx_snapstick wood", 0.1f, 1.5f).HighPrio();
			
		}
	}

	public void FlowerGrow(int index) {
		
		if (ONSCREEN) {
			index = (index%14)+1;
			sfx.PLAYDETACHED( "the blueberries - Part_" + index, 0.3f, rand(0.4f, 0.9f));
		}
	}

	public void LeaveSplashScreen() {
		sfx.PLAYDETACHED( "sfx_transition to menu boom", 1f, 1f);
	}

	#region MENU SOUNDS
	public void EnterMenu() {
		sfx.PLAYDETACHED( "sfx_transition to menu boom", 1f, 1f);
	}

	public void MenuClick() {
		sfx.PLAYDETACHED( "sfx_button_crunch0"+rand(1,4), 1f, rand(0.8f, 1.2f));
	}

	public void MenuSelect() {
		
		sfx.PLAYDETACHED( "sfx_button_crunches", 1f, rand(0.8f, 1.2f));
	}

	public void MenuDenied() {
		sfx.PLAYDETACHED( "sfx_button_crunch0"+rand(1,4), 1f, rand(1.8f, 2.0f));
	}
	#endregion

	#region SPLASH

	/// <summary>
	/// Plays whatever clip name the caller passes and hands back the SFX.
	/// </summary>
	public SFX SplashLogo(string name) { 
		
		return sfx.PLAYDETACHED( name, 1f, 1f);
	}

	public void SplashRF() {
		
		sfx.PLAYDETACHED( "sfx_computer", 1f, 1f);
	}

	public void SplashGoNNER() {
		
		sfx.PLAYDETACHED( "sfx_cool", 1f, 1f);
	}

	public void SplashCaves() { 
		sfx.PLAYDETACHED( "sfx_cool", 1f, 1f);
	}

	public void SplashRobot() {
		sfx.PLAYDETACHED( "sfx_cool", 1f, 1f);
	}

	public void SplashDown() {
		sfx.PLAYDETACHED( "sfx_cool", 1f, 1f);
	}

	public void SplashDeath() {
		
		sfx.PLAYDETACHED( "sfx_cool", 1f, 1f);
	}

	#endregion

	public void ScoreScreenDisplay() {
		sfx.PLAYDETACHED("sfx_brunt2", 0.3f,1f);
	}

	public void SkipSallyCutscene(){
		sfx.PLAYDETACHED( "death ideas2", 0.5f,1f);
	}

	public void SkipBossCutscene(){
		sfx.PLAYDETACHED( "death ideas3", 0.5f,1f);
	}
}
