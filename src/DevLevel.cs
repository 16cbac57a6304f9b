/*
 * Builds a date-seeded test level. A room and ten randomly chosen chunks are laid down, and
 * GenerateLevel turns them into the level. Only after that are the first and last cell positions
 * and random air and ground spots read to place doors, enemies and chests. Update marks every air,
 * ground and wall position with a cross each frame. MakeSurface builds standalone ground segments
 * and adds each to the public surfaces list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

public class DevLevel : MonoBehaviour
{
	LevelChunks lc;
	DressingSpawner dress;

	public List<SurfaceBrain> surfaces = new List<SurfaceBrain> ();

	void Start ()
	{
		lc = GetComponent<LevelChunks> ();
		DateTime date = System.DateTime.Now;

		// Day + month * 100 + year * 1000 gives one seed per date, so runs on the same day start
		// UnityEngine.Random from the same seed.
		Random.seed = date.Day + date.Month * 100 + date.Year * 1000;

		lc.Room (Random.Range (3, 5), Random.Range (3, 16));

		for (int i = 0; i < 10; i++) {
			// Range(0, 4) yields 0 to 3, and d walks 0 to 3 past the four tests, so exactly one
			// layout runs per pass.
			int LIKE = Random.Range (0, 4);
			int d = 0;
			//Random layouts
			if (d == LIKE)
				lc.Room (Random.Range (6, 10), Random.Range (3, 16));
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
		}
		//Generate level with prev chunks
		lc.GenerateLevel (0.0f, -1);
		

		dress = GetComponent<DressingSpawner> ();

		dress.SpawnEndDoor (lc.LastCellPosition, "ghostlevel", 0.075f, 5f);
		dress.SpawnButthole (lc.FirstCellPosition, 0.075f, 5f);

		// One round per 8 columns from column 8: a width of 40 runs i = 8, 16, 24, 32, each
		// spawning four air and two ground enemies.
		for (int i = 8; i < lc.LevelWidth; i += 8) {
			dress.Spawn (dress.bat, lc.RandomAirPosition (true));
			dress.Spawn (dress.dropper, lc.RandomAirPosition (true));
			dress.Spawn (dress.ghost, lc.RandomAirPosition (true));
			dress.Spawn (dress.bigCloud, lc.RandomAirPosition (true));

			dress.Spawn (dress.goblin, lc.RandomGroundPosition (true));
			dress.Spawn (dress.mole, lc.RandomGroundPosition (true));

		}
		// Zero to four chests.
		int chestLike = Random.Range (0, 5);
		int dd = 0;
		for (int i = dd; i < chestLike; i++) {
			Vector2 pos = lc.RandomGroundPosition (false);
			// A probe result near the origin stops chest placement; the chest itself goes to a
			// separate RandomGroundPosition(true) call.
			if (pos.magnitude < 0.1f)
				break;
			dress.Spawn (dress.chest, lc.RandomGroundPosition (true));
			dd++;
		}

	}

	void SpawnSnake (string level, Vector2 pos)
	{
		WorldSnakeDoorway d = dress.SpawnEndDoor (pos, level, 0.075f, 5f);
		d.startNewGame = true;
	}

	void SmoothSurface ()
	{
		// 100 unit-long segments spanning x = -50 to 50 at y = -4.
		for (int i = -50; i < 50; i++) {
			MakeSurface (new Vector2 (i, -4f), new Vector2 (i + 1, -4f));
		}
	}

	void MakeSurface (Vector2 start, Vector2 end)
	{
		float rand = 0.0f;
		GameObject g = new GameObject ("Ground");

		SurfaceBrain bn = g.AddComponent<SurfaceBrain> ();
		// rand is 0, so this jitter adds nothing.
		start += Random.insideUnitCircle * rand;
		Vector2 t = end + Random.insideUnitCircle * rand;

		bn.Setup (start, end);

		Vector2 normal = end - start;
		// Rotates the direction 90 degrees counterclockwise: start (0,-4) to end (1,-4) gives
		// direction (1,0) and normal (0,1), pointing up.
		normal = new Vector2 (-normal.y, normal.x);
		bn.SetNormal (normal);
	
		surfaces.Add (bn);
	}

	void Update ()
	{
		// Yellow for air, red for ground, green for wall.
		List<Vector2> pts = lc.AirPositions ();
		foreach (Vector2 p in pts) {
			GameControls.DrawCross (p, Color.yellow, 0.05f, 0.1f);
		}
		pts = lc.GroundPositions ();
		foreach (Vector2 p in pts) {
			GameControls.DrawCross (p, Color.red, 0.05f, 0.1f);
		}
		pts = lc.WallPositions ();
		foreach (Vector2 p in pts) {
			GameControls.DrawCross (p, Color.green, 0.05f, 0.1f);
		}


	}
}
