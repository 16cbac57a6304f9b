/*
 * Builds a short intro descent of three alternating falls, each ending in a 3x4 room. It spawns
 * snakes and a few flower clusters, then revives the player and allows pausing again.
 */
using UnityEngine;

public class DownWorldIntro : MonoBehaviour
{
	LevelGenHelper gen;

	void Start ()
	{
		gen = GetComponent<LevelGenHelper> ();
		int i = 0;
		int d = 0;
		int d0 = 1;
		for (int c = 0; c < 3; c++) {
			int SIZE = Random.Range (4, 7);
			int SIZE2 = Random.Range (4, 7);
			gen.CHUNK.ThickFall (d0, SIZE, 10, false);
			d0 *= -1;
			gen.CHUNK.Room (3, 4);
			i++;
		}
		gen.CHUNK.GenerateLevel (0.7f, 1);
		gen.SpawnSnakes (2f);

		//Flowers
		int cc = Random.Range (1, 3);
		for (int c = 0; c < cc; c++) {
			Vector2 pos = gen.CHUNK.RandomGroundPosition (false);
			int amount = Random.Range (3, 9);
			for (int j = 0; j < amount; j++) {
				gen.DRESS.Spawn (gen.DRESS.flowerball, pos + Random.insideUnitCircle * 0.5f, true);
			}
		}

		GameControls.player.life.ComeBackToLife (1);
		GameControls.god.canpause = true;
	}
}
