/*
 * Builds a level by appending one of two chunk types until it is at least 50 wide. Both the chunk
 * choices and the fish spawns depend on whether the water is kept.
 */
using UnityEngine;

public class Hellven : MonoBehaviour
{
	LevelChunks lc;
	DressingSpawner dress;
	public WaterBody water;
	bool underwater;

	void Start ()
	{
		lc = GetComponent<LevelChunks> ();
		underwater = true;

		// Range(0, 100) is never below 0, so Like(0) is false, the water stays active and
		// underwater stays true.
		if (Like (0)) {

			water.gameObject.SetActive (false);
			underwater = false;
		}
		int d = 0;
		int d0 = 0;
		// Loops until the chunks reach width 50; a d0 of 0 or 1 picks the first or the second
		// layout.
		while (lc.LevelWidth < 50) {
			d = 0;
			d0 = Random.Range (0, 2);
			//Random layouts
			if (d == d0)
				if (underwater) {

					lc.Donut (0, 0);
				} else {
					lc.Corridor (-1);
				}
			d++;
			if (d == d0) {

				if (underwater) {
					lc.UpRoom (-1, -1);
				} else {
					lc.DownRoom (-1, -1);
				}
			}
			d++;
		}
		lc.GenerateLevel (0.7f, 1);
		dress = GetComponent<DressingSpawner> ();
		dress.SpawnEndDoor (lc.LastCellPosition, "Hellven", 0.075f, 5f);
		dress.SpawnButthole (lc.FirstCellPosition, 0.075f, 5f);

		// Six slugs, plus six fish when underwater.
		for (int c = 0; c < 6; c++) {
			dress.Spawn (dress.slug, lc.RandomAirPosition (false));
			if (underwater) {
				dress.Spawn (dress.fish, lc.RandomAirPosition (false));
			}
		}
	}

	bool Like (int chance)
	{
		return Random.Range (0, 100) < chance;
	}
}
