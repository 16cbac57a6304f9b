/*
 * Builds a random level of twenty chunks chosen from nine layouts. It then walks the width placing
 * enemies drawn from a mixed pool, each at the kind of spot its entry names, plus up to four
 * chests. EnemyPool pairs each enemy prefab from the DressingSpawner with ground, wall or air
 * placement, and EnemySpawnMem holds one such pair.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class GhostLevel : MonoBehaviour
{
	LevelChunks lc;
	DressingSpawner dress;

	void Start ()
	{
		lc = GetComponent<LevelChunks> ();
		DateTime date = System.DateTime.Now;

		// Reseeds with one of 100 values drawn from the current generator state.
		Random.seed = Random.Range (0, 100);

		for (int i = 0; i < 20; i++) {
			// Range(0, 9) picks 0 to 8, one of the nine layouts below.
			int LIKE = Random.Range (0, 9);
			int d = 0;
			//Random layouts
			if (d == LIKE)
				lc.Room (Random.Range (3, 7), Random.Range (3, 8));
			d++;
			if (d == LIKE)
				lc.Donut (0, 0);
			d++;
			if (d == LIKE)
				lc.Downut ();
			d++;
			if (d == LIKE)
				lc.DownRoom (-1, -1);
			d++;
			if (d == LIKE)
				lc.DownRoom (Random.Range (3, 7), Random.Range (3, 8));
			d++;

			if (d == LIKE) {

				lc.ThickRise (1, Random.Range (2, 6), Random.Range (3, 8));
			}
			d++;
			if (d == LIKE) {

				lc.ThickFall (1, Random.Range (2, 6), Random.Range (3, 8));
			}
			d++;
			if (d == LIKE)
				lc.Climb (-1);
			d++;
			if (d == LIKE)
				lc.Fall (-1);
			d++;
		}

		lc.GenerateLevel (0.0f, -1);

		dress = GetComponent<DressingSpawner> ();

		dress.SpawnEndDoor (lc.LastCellPosition, "ghostlevel", 0.075f, 5f);
		dress.SpawnButthole (lc.FirstCellPosition, 0.075f, 5f);
		List<EnemySpawnMem> pool = EnemyPool ();
		// One enemy per two columns from column 8: width 40 gives i = 8, 10, ..., 38, which is 16
		// enemies.
		for (int i = 8; i < lc.LevelWidth; i += 2) {
			// Uniform over the 12 entries, so an air spawn comes up 5 times in 12, ground 4 and
			// wall 3.
			int pick = Random.Range (0, pool.Count);
			Vector2 pos = Vector2.zero;
			// pos starts at zero; each SpawnType has a matching query below, so one of these three
			// sets it.
			if (pool [pick].t == EnemySpawnMem.SpawnType.ground)
				pos = lc.RandomGroundPosition (true);
			if (pool [pick].t == EnemySpawnMem.SpawnType.wall)
				pos = lc.RandomWallPosition (true);
			if (pool [pick].t == EnemySpawnMem.SpawnType.air)
				pos = lc.RandomAirPosition (true);
			dress.Spawn (pool [pick].g, pos);

		}
		int chestLike = Random.Range (0, 5);
		int dd = 0;
		for (int i = dd; i < chestLike; i++) {
			Vector2 pos = lc.RandomGroundPosition (false);
			// A result at the origin ends chest placement early; the chest is placed from a fresh
			// RandomGroundPosition(true) call.
			if (pos.magnitude < 0.1f)
				break;
			dress.Spawn (dress.chest, lc.RandomGroundPosition (true));
			dd++;
		}
	}

	void Update ()
	{
	}
		

	/// <summary>
	/// Built fresh on each call; dress must already be assigned, which Start does before calling
	/// it.
	/// </summary>
	List<EnemySpawnMem> EnemyPool ()
	{
		List<EnemySpawnMem> pool = new List<EnemySpawnMem> ();
		pool.Add (new EnemySpawnMem (dress.goblin, EnemySpawnMem.SpawnType.ground));
		pool.Add (new EnemySpawnMem (dress.mole, EnemySpawnMem.SpawnType.ground));
		pool.Add (new EnemySpawnMem (dress.devilball, EnemySpawnMem.SpawnType.ground));
		pool.Add (new EnemySpawnMem (dress.ballerbot, EnemySpawnMem.SpawnType.ground));

		pool.Add (new EnemySpawnMem (dress.wallcanon, EnemySpawnMem.SpawnType.wall));
		pool.Add (new EnemySpawnMem (dress.slug, EnemySpawnMem.SpawnType.wall));
		pool.Add (new EnemySpawnMem (dress.shootingturret, EnemySpawnMem.SpawnType.wall));

		pool.Add (new EnemySpawnMem (dress.bigCloud, EnemySpawnMem.SpawnType.air));
		pool.Add (new EnemySpawnMem (dress.bat, EnemySpawnMem.SpawnType.air));
		pool.Add (new EnemySpawnMem (dress.dropper, EnemySpawnMem.SpawnType.air));
		pool.Add (new EnemySpawnMem (dress.boxbot, EnemySpawnMem.SpawnType.air));
		pool.Add (new EnemySpawnMem (dress.ghost, EnemySpawnMem.SpawnType.air));
		return pool;
	}

	/// <summary>
	/// Pairs an enemy prefab with the kind of position it is spawned at.
	/// </summary>
	class EnemySpawnMem
	{
		public enum SpawnType
		{
			ground,
			air,
			wall,
		}

		public GameObject g;
		public SpawnType t;

		public EnemySpawnMem (GameObject g, SpawnType t)
		{
			this.g = g;
			this.t = t;
		}
	}
		
}
