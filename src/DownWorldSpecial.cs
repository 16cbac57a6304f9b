using UnityEngine;

/// <summary>
/// Builds a bonus level under index 310: ten falls shrinking from width 10 to 1 in alternating
/// directions, then a corridor and a room. It fills them with 25 air enemies and 7 runes fixed in
/// place. Update marks air and ground positions with crosses.
/// </summary>
public class DownWorldSpecial : MonoBehaviour
{
	LevelChunks lc;
	DressingSpawner dress;

	void Start ()
	{
		StateSaver.SetLevelIndex (310);

		lc = GetComponent<LevelChunks> ();
		int d1 = 20;
		d1 = 10;
		int d2 = 1;
		for (int d = d1; d > 0; d--) {
			// The flag is true only for d = 10, 2 and 1, and false for 3 to 9.
			lc.ThickFall (d2, d, 10, (d > 2 && d < 10) ? false : true);

			d2 *= -1;
		}
		lc.Corridor (10, true);
		lc.Room (5, 7, true);
		lc.GenerateLevel (0.7f, 1);
		dress = GetComponent<DressingSpawner> ();

		dress.SpawnEndDoor (lc.LastCellPosition, "none", 0.075f, 5f);
		dress.SpawnButthole (lc.FirstCellPosition, 0.075f, 5f);

		// Five rounds of five air spawns, 25 in all.
		for (int c = 0; c < 5; c++) {
			dress.Spawn (dress.wallcanon, lc.RandomAirPosition (false));
			dress.Spawn (dress.shootingturret, lc.RandomAirPosition (false));
			dress.Spawn (dress.bitefly, lc.RandomAirPosition (false));
			dress.Spawn (dress.bat, lc.RandomAirPosition (false));
			dress.Spawn (dress.slug, lc.RandomAirPosition (false));
		}

		for (int c = 0; c < 7; c++) {
			GameObject rune = dress.Spawn (dress.rune, lc.RandomAirPosition (false));
			Glyph g = rune.GetComponent<Glyph> ();
			g.loot.staysInPlace = true;
		}

		StemHandler.Activate (1);
	}

	bool Like (int chance)
	{
		// Range(0, 100) gives 0 to 99, so a chance of 30 passes on 30 of the 100 values.
		return Random.Range (0, 100) < chance;
	}

	void Update ()
	{
		foreach (Vector2 p in lc.AirPositions()) {
			GameControls.DrawCross (p, Color.yellow, 0.05f, 0.1f);
		}
		foreach (Vector2 p in lc.GroundPositions()) {
			GameControls.DrawCross (p, Color.red, 0.05f, 0.1f);
		}
	}
}
