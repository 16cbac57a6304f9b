/*
 * Builds a down-world level whose length and enemy mix scale with CurrentLevelCounter.DIFFICULTY,
 * and records level index 300 plus that difficulty. It then generates the chunks and places
 * snakes, flower clusters, and enemies whose counts come from the helper's ground and air totals.
 */
using UnityEngine;

public class DownWorld : MonoBehaviour
{
	LevelGenHelper gen;

	void Start ()
	{
		StateSaver.SetLevelIndex (300 + CurrentLevelCounter.DIFFICULTY);
		gen = GetComponent<LevelGenHelper> ();
		int i = 0;
		int d = 0;
		int d0 = 1;
		// Runs 2 + DIFFICULTY rounds, e.g. four at difficulty 2. Each round is a fall whose
		// direction flips (1, -1, 1, ...) followed by one of four layouts picked by d.
		for (int c = 0; c < 2 + 1 * CurrentLevelCounter.DIFFICULTY; c++) {
			int SIZE = Random.Range (5, 9);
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
		gen.CHUNK.GenerateLevel (0.7f, 1);
		gen.SpawnSnakes (5f);

		if (CurrentLevelCounter.DIFFICULTY == 3) {
			gen.SpawnSpecialSnake (gen.CHUNK.RandomGroundPosition (true), "DownWorldSpecial", Vector2.right * 30f);
		}

		//Flowers
		int cc = Random.Range (2, 6);
		for (int c = 0; c < cc; c++) {
			Vector2 pos = gen.CHUNK.RandomGroundPosition (false);
			int amount = Random.Range (3, 9);
			for (int j = 0; j < amount; j++) {
				gen.DRESS.Spawn (gen.DRESS.flowerball, pos + Random.insideUnitCircle * 0.5f, true);
			}
		}

		// Integer division: GROUNDS = 37 gives 9 rounds.
		for (int c = 0; c < gen.GROUNDS / 4; c++) {
			gen.SpawnOnGround (gen.DRESS.devilrunner, 50, true);
			if (CurrentLevelCounter.DIFFICULTY > 1)
				gen.SpawnOnGround (gen.DRESS.devilball, 40, true);
		}



		// One round per 16 air cells; wall canons appear from difficulty 3, fat bugs only at 2 or
		// 4.
		for (int c = 0; c < gen.AIRS / 16; c++) {
			gen.SpawnInAir (gen.DRESS.bitefly, 40, false);
			gen.SpawnInAir (gen.DRESS.slug, 40);
			if (CurrentLevelCounter.DIFFICULTY > 2)
				gen.SpawnInAir (gen.DRESS.wallcanon, 35);

			if (CurrentLevelCounter.DIFFICULTY == 2 || CurrentLevelCounter.DIFFICULTY == 4)
				gen.SpawnInAir (gen.DRESS.fatbug, 30);
		}
	}
}
