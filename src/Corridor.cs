/*
 * Builds a corridor of fifteen narrow rooms, puts doors at both ends and a merchant hangout
 * partway along, then records level index 1.
 */
using UnityEngine;

[RequireComponent(typeof(LevelChunks))]
[RequireComponent(typeof(DressingSpawner))]
public class Corridor : MonoBehaviour {

	LevelChunks lc;
	DressingSpawner dress;

	public GameObject glyph_prefab;

	public GameObject introPrefab ;

	void Start () {



		lc = GetComponent<LevelChunks>();
		dress = GetComponent<DressingSpawner>();


		for (int i = 0; i < 4; i++) {
			// Random.Range(-2, 2) gives a vertical step of -2 to 1.
			lc.Step(0, Random.Range(-2, 2));
			lc.Room(2, Random.Range(2,4), false);
		}

		// Captured after the first four rooms, so the merchant hangout sits at that point of the
		// walk.
		Vector2 merch = lc.CurrentWalkerPosition();

		for (int i = 0; i < 7; i++) {
			lc.Room(2, Random.Range(2,4), false);
		}
		for (int i = 0; i < 4; i++) {
			lc.Step(0, Random.Range(-2, 2));
			lc.Room(2, Random.Range(2,4), false);
		}


		lc.GenerateLevel(0.75f, 1);

		dress.SpawnButthole(lc.FirstCellPosition, 0.075f, 5);
		dress.SpawnEndDoor(lc.LastCellPosition,"none", 0.075f, 5);


		RoomDecorator rd = FindObjectOfType<RoomDecorator>();
		rd.SpawnMerchantHangout(merch, 4, false);

		StateSaver.SetLevelIndex(1);
	}

}
