/*
 * Lays out two drops of four and five falls joined by a 9-wide room, and notes a spot beside that
 * room for a merchant hangout. Entry and end doors are added after generation.
 */
using UnityEngine;

public class DownWorldCorridor : MonoBehaviour
{
	LevelChunks lc;
	DressingSpawner dress;

	void Start ()
	{
		lc = GetComponent<LevelChunks> ();
		dress = GetComponent<DressingSpawner> ();
		int dir = 1;
		// A coin flip: values 0 to 49 out of 0 to 99 make the first fall go the other way.
		if (Random.Range (0, 100) < 50)
			dir = -1;
		for (int c = 0; c < 4; c++) {
			lc.ThickFall (dir, Random.Range (2, 10), Random.Range (3, 6));
			lc.Step (Random.Range (-2, 3), 0);
			if (Random.Range (0, 100) < 50)
				dir *= -1;
		}
		// Captured before the room so the hangout, placed after GenerateLevel, lands 4 units right
		// of where the room begins.
		Vector2 pos = lc.CurrentWalkerPosition () + Vector2.right * 4f;
		lc.Room (9, Random.Range (2, 6));
		lc.Step (-18, 0);
		dir = -1;
		for (int c = 0; c < 5; c++) {
			lc.ThickFall (dir, Random.Range (2, 10), Random.Range (3, 6));
			lc.Step (Random.Range (-2, 3), 0);
			if (Random.Range (0, 100) < 50)
				dir *= -1;
		}
		lc.Room (Random.Range (2, 5), Random.Range (3, 6));
		lc.GenerateLevel (0.75f, 1);

		dress.SpawnButthole (lc.FirstCellPosition, 0.075f, 5f);
		dress.SpawnEndDoor (lc.LastCellPosition, "none", 0.075f, 5f);

		RoomDecorator r = FindObjectOfType<RoomDecorator> ();
		r.SpawnMerchantHangout (pos, 4);
	}
}
