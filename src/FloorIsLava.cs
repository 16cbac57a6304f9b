/*
 * Builds a level of ten dips, then a small room and a final room reached by stepping down. It
 * spawns bats, droppers and runes column by column and a head tomb near the end. Update keeps the
 * end door's head following the player's x at a fixed height while play is live.
 */
using UnityEngine;

public class FloorIsLava : MonoBehaviour
{
	LevelChunks lc;
	DressingSpawner dress;

	void Start ()
	{
		StateSaver.SetLevelIndex (110);

		lc = GetComponent<LevelChunks> ();

		// Only the last dip's depth survives the loop, and StepTo uses it.
		int d1 = 0;
		for (int d = 0; d < 10; d++) {
			d1 = Random.Range (15, 20);
			lc.Dipp (3, d1);

		}
		int walkx = 0;
		int walky = 0;
		// Walker coordinates after the dips, before the 4-wide room.
		lc.GetWalkerCoords (ref walkx, ref walky);
		int sizingx = 4;
		lc.Room (sizingx, 3);
		// Returns to the saved x and drops by the final dip depth, e.g. to walky - 17 if the last
		// roll was 17.
		lc.StepTo (walkx, walky - d1);
		lc.Room (5, 6);
		lc.GenerateLevel (0.7f, -1);

		lc.LevelCeiling -= 2;
		dress = GetComponent<DressingSpawner> ();
		endDoor = dress.SpawnEndDoor (lc.LastCellPosition, "none", 0.075f, 5f);
		endDoor.resetDif = false;
		CurrentLevelCounter.DIFFICULTY++; //Hacks to introduce the level counter sequence
		dress.SpawnButthole (lc.FirstCellPosition, 0.075f, 5f);
		// Every third column from 6, stopping sizingx short of the end: width 40 gives c = 6, 9,
		// ..., 33, which is 10 columns.
		for (int c = 6; c < lc.LevelWidth - sizingx; c += 3) {
			dress.Spawn (dress.bat, lc.RandomPositionOnXAxis (c));
			dress.Spawn (dress.dropper, lc.RandomPositionOnXAxis (c) + Random.insideUnitCircle);
		}
		for (int c = 6; c < lc.LevelWidth - sizingx; c += 9) {
			GameObject rune = dress.Spawn (dress.rune, lc.RandomPositionOnXAxis (c));
			Loot l = rune.GetComponent<Loot> ();
			l.staysInPlace = true;
		}

		Vector2 endPos = lc.GroundPositionOnXAxis (lc.LevelWidth - 3, 666);
		RoomDecorator r = FindObjectOfType<RoomDecorator> ();
		GameObject head = PlayerItemSpawner.GetLockedHead (5);
		if (PlayerItemSpawner.inst.antface) {
			head = PlayerItemSpawner.RandomHead (true, false, false);
		}
		r.SpawnHeadTomb (endPos, head);
		StemHandler.Activate (1);
	}

	WorldSnakeDoorway endDoor;
	float floorx;

	void Update ()
	{
		

		Player p = GameControls.player;
		if (endDoor != null && endDoor.head != null && !GameControls.CINEMATIC && p != null && !p.life.DEAD) {
			
			Vector2 endDoorPos = endDoor.transform.position;
			float scoot = p.POSITION.x;
			// Below the door the head eases ahead of the player by up to 6 units at rate 2. Above
			// it, the head returns to the player's x at rate 12.
			if (p.POSITION.y < endDoorPos.y) {
				floorx = Mathf.Lerp (floorx, 6, 2f * Time.deltaTime);
			} else {
				floorx = Mathf.Lerp (floorx, 0, 12f * Time.deltaTime);
			}
			scoot += floorx;
			endDoor.head.POSITIONTARGET = new Vector3 (scoot, -14f);
		}
	}
}
