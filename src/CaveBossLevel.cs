/*
 * Runs the cave boss fight: builds one room, spawns GAMEDIFFICULTY bosses plus as many goblins,
 * bats and droppers, and listens for each boss's death. Each death escalates the EnemySpawnBrain
 * lists and slows time, the last one hurts every enemy and nearly freezes time, and Update opens
 * the end door only then, while the player is not WRECKED.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LevelChunks))]
[RequireComponent(typeof(DressingSpawner))]
public class CaveBossLevel : MonoBehaviour {

	public int height = 8, width = 10;

	LevelChunks lc;
	DressingSpawner dress;

	public GameObject bossprefab;

	public List<CaveBoss> bosses = new List<CaveBoss>();

	bool bossesDead = false;

	WorldSnakeDoorway door;
	SoundEffectsBank sfx;

	void Start () {
		StateSaver.SetLevelIndex(120);
		sfx = gameObject.AddComponent<SoundEffectsBank>();
		lc = GetComponent<LevelChunks>();
		dress = GetComponent<DressingSpawner>();

		lc.Room(width, height, false);
		// Calls EnemyFree on a 3 by 3 block: columns 0 to 2, rows height-2 to height.
		for (int y = 0; y < 3; y++) {
			for (int x = 0; x < 3; x++) {
				lc.EnemyFree(x, height-y);	
			}
		}

		lc.GenerateLevel(0.75f, 1);
		door = dress.SpawnEndDoor(lc.LastCellPosition, "none");
		dress.SpawnButthole(Vector2.up*(height-1), 0.075f, 5);
		bosses = new List<CaveBoss>();

		int dif = StateSaver.GAMEDIFFICULTY;
		for (int i = 0; i < dif; i++) {

			if(bossprefab == null)
				print("boss null");
			if(lc == null)
				print("lc null");
			if(dress == null)
				print("dress null");

			// A null spawn or one without CaveBoss is skipped, so the list can hold fewer than dif
			// bosses.
			GameObject g = dress.Spawn(bossprefab, lc.RandomAirPosition(false));

			if(g == null){
				print("g null");
				continue;
			}

			if(g.GetComponent<CaveBoss>()==null){
				print("g.getcomponent null");
				continue;
			}

			bosses.Add(g.GetComponent<CaveBoss>());
		}
		for (int i = 0; i < dif; i++) {
			dress.Spawn(dress.goblin, lc.RandomGroundPosition(false));
		}
		for (int i = 0; i < dif; i++) {
			dress.Spawn (dress.bat, lc.RandomAirPosition(false));
		}
		for (int i = 0; i < dif; i++) {
			dress.Spawn (dress.dropper, lc.RandomAirPosition(false));
		}
		foreach (CaveBoss item in bosses) {
			item.enemy.life.OnDeath+=OnBossDeath;
		}

		StemHandler.Nothing();
		StemHandler.Activate(1);
	}

	void OnBossDeath(){
		// Removes only the first dead boss per event, then breaks; escalation fires when the
		// remaining count hits 2 or 1, so a fight starting with one boss skips it.
		for (int i = 0; i < bosses.Count; i++) {
			if(bosses[i].enemy.life.DEAD){
				bosses.RemoveAt(i--);

				EnemySpawnBrain esb = FindObjectOfType<EnemySpawnBrain>();
				if(bosses.Count == 2){
					esb.airborn.Add(DressingSpawner.PLEASE.bat);
					esb.grounded.Add(DressingSpawner.PLEASE.goblin);
					Time.timeScale = 0.75f;
				}
				if(bosses.Count == 1){
					esb.airborn.Add(DressingSpawner.PLEASE.dropper);
					esb.grounded.Add(DressingSpawner.PLEASE.devilball);
					Time.timeScale = 0.5f;
				}
				if(bosses.Count == 0){
					LastBossDead();
				}
				break;
			}
		}
		if(bosses.Count == 0){
			bossesDead = true;
			StemHandler.BossDeath();
		}
	}

	/// <summary>
	/// Each enemy is hurt after its own random 0.1 to 0.5 second Invoke delay, and the emptied
	/// spawn lists leave EnemySpawnBrain nothing to pick.
	/// </summary>
	void LastBossDead(){
		EnemyBrain[] enemies = FindObjectsOfType<EnemyBrain>();
		foreach (EnemyBrain item in enemies) {
			item.Invoke("Hurt", Random.Range(0.1f, 0.5f));
		}
		EnemySpawnBrain esb = FindObjectOfType<EnemySpawnBrain>();
		esb.airborn.Clear();
		esb.grounded.Clear();
		sfx.BossDefeated();
		Time.timeScale =0.001f;

	}

	void Update () {
		if(!bossesDead || GameControls.player.WRECKED){
			door.allowEntry = false;
		} else {
			door.allowEntry = true;
		}
	}


}
