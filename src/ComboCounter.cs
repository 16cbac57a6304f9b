/*
 * Counts kills in a chain: each kill restarts a cooldown, and when Update finds it done, the combo
 * ends and its length becomes the high score if larger. Every fifth kill drops a rune while the
 * player holds fewer than the maximum; other kills of skull-typed enemies spawn skull particles.
 * Kills also drive combo sounds, rumble, achievements and, past tier 10, a random colour theme.
 */
using System;
using UnityEngine;

public class ComboCounter : MonoBehaviour
{
	public string TOSTRING
	{
		get
		{
			return "COMBO: " + this.counter + " ( " + this.highscore + " ) , " + Mathf.Round((1f - this.cooldown.VAL) * 100f);
		}
	}

	public int TIER
	{
		get
		{
			// Five kills per tier, rounded up: 11 kills give tier 3, so SUPER, ULTRA and OMEGA
			// start at 51, 76 and 101 kills.
			return Mathf.CeilToInt(this.counter / 5f);
		}
	}

	public int CURRENT
	{
		get
		{
			return this.counter;
		}
	}

	public bool ISACTIVE
	{
		get
		{
			return this.counter > 0;
		}
	}

	public float TIMEVAL
	{
		get
		{
			return this.cooldown.VAL;
		}
	}

	public bool SUPER
	{
		get
		{
			return this.TIER > 10;
		}
	}

	public bool ULTRA
	{
		get
		{
			return this.TIER > 15;
		}
	}

	public bool OMEGA
	{
		get
		{
			return this.TIER > 20;
		}
	}

	private void Awake()
	{
		this.cooldown = new Cooldown(5f, false);
		// Stopped so that no combo runs before the first kill.
		this.cooldown.Stop();
		this.firstcombo = true;
	}

	private void Update()
	{
		if (!GameControls.PAUSED && !GameControls.CINEMATIC)
		{
			if (!this.cooldown.DONE)
			{
				// On the level named DownSally the countdown is frozen, so combos there never time
				// out here.
				if (!CurrentLevelCounter.IsLevel("DownSally"))
				{
					this.cooldown.Count();
				}
				if (this.cooldown.DONE)
				{
					this.EndCombo();
				}
			}
			if (this.runeCooldown > -1f)
			{
				// Unscaled time keeps rune spacing independent of the time scale; the value stops
				// decreasing at or below -1.
				this.runeCooldown -= Time.unscaledDeltaTime;
			}
		}
		if (GameControls.DEBUGGING && Input.GetKeyDown("f"))
		{
			this.Drop((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}

	public void AddKill(GameObject caller, int points)
	{
		this.cooldown.Reset(-1f);
		this.counter++;
		GameControls.player.sfx.NextComboTier(this.TIER);
		if (this.TIER > 10)
		{
			// This runs on every kill from the 51st onward, so the theme changes with each one.
			ColorSchemeManager.RandomTheme();
			SteamHandler.SetAchievement("combo30");
		}
		if (this.OMEGA)
		{
			SteamHandler.SetAchievement("omega_combo");
		}
		if (this.counter % 5 == 0)
		{
			PlayerControls.Rumble(0.75f, 0.6f);
		}
		else
		{
			PlayerControls.Rumble(0.3f, 0.4f);
		}
		if (this.counter == 5)
		{
			SteamHandler.SetAchievement("combo5");
		}
		if (this.counter == 15)
		{
			SteamHandler.SetAchievement("combo15");
		}
		// Without a caller, only sound, rumble and achievements happen, with no rune or particles.
		if (caller == null)
		{
			return;
		}
		SCON callerScon = caller.GetComponentInChildren<SCON>();
		if (this.counter % 5 == 0 && StateSaver.inst.runecount < StateSaver.RUNEMAX)
		{
			this.Drop(caller.transform.position);
		}
		else
		{
			EnemyBrain enemyBrain = GameControls.EnemyIn(caller);
			// Skulls appear only when StateSaver.RUNECOUNT is above zero and the kill was worth
			// points.
			if (enemyBrain != null && StateSaver.RUNECOUNT > 0 && points > 0)
			{
				if (enemyBrain.skulltype == EnemyBrain.SkullType.basic)
				{
					DPrtcls.Spawn(DPrtcls.Type.deathskull, enemyBrain.POSITION, enemyBrain.scon);
				}
				if (enemyBrain.skulltype == EnemyBrain.SkullType.robot)
				{
					DPrtcls.Spawn(DPrtcls.Type.robotskull, enemyBrain.POSITION, enemyBrain.scon);
				}
				if (enemyBrain.skulltype == EnemyBrain.SkullType.big)
				{
					DPrtcls.Spawn(5, DPrtcls.Type.bigblood, enemyBrain.transform.position, enemyBrain.scon);
					ParticleBank.SPAWN.BigSkull(callerScon, 0.75f);
				}
			}
		}
		DPrtcls.Spawn(DPrtcls.Type.bigexplosion, caller.transform.position, callerScon);
		DPrtcls.Spawn(3, DPrtcls.Type.smallexplosion, caller.transform.position, callerScon);
	}

	private void Drop(Vector2 pos)
	{
		if (this.runeCooldown < 0f)
		{
			// Blocks another rune for 0.1 seconds, so two drops at once yield one rune.
			this.runeCooldown = 0.1f;
			SCON scon = null;
			Glyph glyph = DressingSpawner.PLEASE.Spawn(DressingSpawner.PLEASE.rune, pos, true).GetComponent<Glyph>();
			glyph.showLevelIndex = true;
			glyph.playedSound = false;
			scon = glyph.SCON;
			if (scon != null)
			{
				DPrtcls.Spawn(3, DPrtcls.Type.flare, scon.transform.position, scon, Vector2.down);
				for (int i = 0; i < 3; i++)
				{
					ParticleBank.SPAWN.Smoke(scon, UnityEngine.Random.insideUnitCircle * 10f);
				}
				DPrtcls.Spawn(DPrtcls.Type.glyphskull, scon.transform.position, scon);
				float swirlCount = 3f;
				float angle = UnityEngine.Random.Range(0f, 6.28318548f);
				for (int j = 0; j < swirlCount; j++)
				{
					DPrtcls.Spawn(DPrtcls.Type.magicswirl, pos, scon, new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)));
					// 2.0945 radians is a third of a turn, so the three swirls fan out evenly from
					// a random start angle.
					angle += 2.0945f;
				}
			}
		}
	}

	public void ResetTimer()
	{
		this.cooldown.Reset(3f);
	}

	public void EndCombo()
	{
		// Ending with no kills does nothing, leaving the sound and high score untouched.
		if (this.counter < 1)
		{
			return;
		}
		GameControls.player.sfx.LoseCombo(this.counter);
		if (this.highscore < this.counter)
		{
			this.highscore = this.counter;
		}
		this.counter = 0;
		this.firstcombo = false;
	}

	public void TotalReset()
	{
		this.counter = (this.highscore = 0);
		if (this.cooldown == null)
		{
			// This is needed if called before Awake, and it uses 3 seconds rather than Awake's 5.
			this.cooldown = new Cooldown(3f, false);
		}
		this.cooldown.Stop();
	}

	private Cooldown cooldown;

	private int counter;

	private int highscore;

	private bool firstcombo;

	private float runeCooldown;
}
