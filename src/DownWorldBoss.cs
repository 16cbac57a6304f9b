/*
 * Runs the boss chase level. Start lays out a flat run, a long alternating descent, another run
 * and a final climb, noting the walker's x or y at three junctions as edge, bottom and rise. It
 * then generates the level, spawns snakes and collects every ChaserSnake. Once the game is
 * visible, Update fires each junction trigger once to move the camera and release the snakes,
 * switches music when a snake appears, and slows time a little per dead snake. When every snake
 * slot is empty and the player lives, OnAllSnakesDead hurts all enemies and plays the boss-defeat
 * sound once.
 */
using UnityEngine;

public class DownWorldBoss : MonoBehaviour
{
	LevelGenHelper gen;

	ChaserSnake[] snakes;
	/// <summary>
	/// Parallel to snakes: an entry turns true once its slot has been seen empty, so each death is
	/// handled once.
	/// </summary>
	bool[] bossdeaths;

	CameraBrain cb;

	void Start ()
	{
		StateSaver.SetLevelIndex (320);
		sfx = gameObject.AddComponent<SoundEffectsBank> ();
		cb = FindObjectOfType<CameraBrain> ();
		gen = GetComponent<LevelGenHelper> ();
		int i = 0;
		int d = 0;
		int d0 = 1;
		for (int c = 0; c < 5; c++) {
			d = Random.Range (0, 3);
			i = 0;
			//Random layouts
			if (i == d)
				gen.CHUNK.Room (3, -1);
			i++;
			if (i == d)
				gen.CHUNK.Corridor (3);
			i++;
			if (i == d)
				gen.CHUNK.Donut (3, 0);
			i++;
		}
		// Markers come from the walker before GenerateLevel; edge sits 5 units before the descent
		// starts.
		edge = gen.CHUNK.CurrentWalkerPosition ().x - 5f;
		for (int c = 0; c < 14; c++) {
			int SIZE = Random.Range (5, 9);
			int SIZE2 = Random.Range (7, 13);
			gen.CHUNK.ThickFall (d0, SIZE, 10, false);
			d0 *= -1;
			i = 0;
			d = Random.Range (0, 4);
			//Random layouts
			if (i == d)
				gen.CHUNK.Room (-1, -1);
			i++;
			if (i == d)
				gen.CHUNK.LeftRoom (-1, -1);
			i++;
			if (i == d)
				gen.CHUNK.Donut (0, 0);
			i++;
			if (i == d)
				gen.CHUNK.LeftDonut (0, 0);
			i++;
		}
		// 5 units above where the descent ends.
		bottom = gen.CHUNK.CurrentWalkerPosition ().y + 5f;
		for (int c = 0; c < 8; c++) {
			d = Random.Range (0, 3);
			i = 0;
			//Random layouts
			if (i == d)
				gen.CHUNK.Room (-1, -1);
			i++;
			if (i == d)
				gen.CHUNK.Corridor (-1);
			i++;
			if (i == d)
				gen.CHUNK.Donut (0, 0);
			i++;

		}
		rise = gen.CHUNK.CurrentWalkerPosition ().x;

		for (int c = 0; c < 1; c++) {
			d = Random.Range (0, 3);
			i = 0;
			//Random layouts
			if (i == d)
				gen.CHUNK.Room (-1, -1);
			i++;
			if (i == d)
				gen.CHUNK.Corridor (-1);
			i++;
			if (i == d)
				gen.CHUNK.Donut (0, 0);
			i++;
			int SIZE2 = Random.Range (3, 7);
			gen.CHUNK.ThickRise (1, SIZE2, 10, false);
		}

		gen.CHUNK.GenerateLevel (0.7f, 1);
		gen.SpawnSnakes (5f);

		//Flowers
		int cc = Random.Range (6, 10);
		for (int c = 0; c < cc; c++) {
			Vector2 pos = gen.CHUNK.RandomGroundPosition (false);
			int amount = Random.Range (1, 3);
			for (int j = 0; j < amount; j++) {
				gen.DRESS.Spawn (gen.DRESS.flowerball, pos + Random.insideUnitCircle * 0.5f, true);
			}
		}

		// Collected after SpawnSnakes so the spawned snakes are included; this array's order fixes
		// the bossdeaths slots.
		snakes = FindObjectsOfType<ChaserSnake> ();
		bossdeaths = new bool[snakes.Length];
		for (int i2 = 0; i2 < snakes.Length; i2++) {
			bossdeaths [i2] = false;
		}
		for (int c = 0; c < 15; c++) {
			gen.SpawnOnGround (gen.DRESS.devilrunner, 25, true);
			gen.SpawnOnGround (gen.DRESS.devilball, 25, true);
		}
		for (int c = 0; c < 20; c++) {
			gen.SpawnInAir (gen.DRESS.bitefly, 25, false);
			gen.SpawnInAir (gen.DRESS.slug, 25);
		}

		StemHandler.Nothing (-1);
		StemHandler.Activate (1);


		// Full-speed starting factor that OnSnakeDeath shrinks.
		interuption = 1;
	}

	void Update ()
	{
		// Until the game is visible, no trigger, death check or time-scale change runs.
		if (!SceneTransition.GAMEVISIBLE)
			return;
		if (!chaseStarted) {
			if (GameControls.player.POSITION.x > edge) {

				cb.cameraOffset = Vector3.zero;
				chaseStarted = true;
				for (int i = 0; i < snakes.Length; i++) {
					snakes [i].chaseStarted = true;
				}
			}
		}
		if (!hitBottom) {
			if (GameControls.player.POSITION.y < bottom) {
				foreach (ChaserSnake c in snakes) {
					if (c != null)
						c.stayAbove = false;
				}
				cb.cameraOffset = Vector3.right * 4;
				hitBottom = true;
			}
		}
		// Past the rise marker the camera looks up the climb to the exit.
		if (!climbing) {
			if (GameControls.player.POSITION.x > rise) {
				cb.cameraOffset = Vector3.up * 3;
				climbing = true;
			}
		}
		bool b = true;
		for (int i = 0; i < snakes.Length; i++) {
			if (!loadedMusic && snakes [i] != null) {
				// The first live snake to come on screen switches the music.
				if (CAM.ONSCREEN (snakes [i].transform.position, Vector2.one)) {
					loadedMusic = true;
					StemHandler.Nothing (-1);
					StemHandler.Activate (2);
				}
			}
			// A destroyed Unity object compares equal to null, so a killed snake shows up as a
			// null slot.
			if (snakes [i] != null) {
				b = false;
			} else {
				if (!bossdeaths [i]) {
					OnSnakeDeath ();
				}
				bossdeaths [i] = true;
			}
		}
		// b stays true only when every slot is null, which also holds when no snakes were found.
		if (b && !bossesDied && !GameControls.player.life.DEAD) {
			OnAllSnakesDead ();
		}
	}

	float edge;
	float bottom;
	float rise;
	float interuption;

	bool bossesDied;
	bool chaseStarted;
	bool hitBottom;
	bool climbing;
	SoundEffectsBank sfx;

	bool loadedMusic;

	void OnSnakeDeath ()
	{
		// Each death multiplies the speed by 0.9: 1, then 0.9, then 0.81 after two deaths, and
		// Time.timeScale keeps that value.
		interuption *= 0.9f;
		Time.timeScale = interuption;

	}

	void OnAllSnakesDead ()
	{

		EnemyBrain[] ens = FindObjectsOfType<EnemyBrain> ();
		foreach (EnemyBrain e in ens) {
			// Each enemy gets its own delay of 0.1 to 0.5 seconds, so the hurts land staggered.
			e.Invoke ("Hurt", Random.Range (0.1f, 0.5f));
		}
		bossesDied = true;
		sfx.BossDefeated ();
		StemHandler.BossDeath ();
	}
}
