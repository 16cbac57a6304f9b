/*
 * Builds a short intro cave of five random rooms (widths 1 to 4, heights 1 to 3), places the entry
 * and end door at its first and last cells, revives the player, enables pausing and destroys each
 * CarryFairy in the scene.
 */
using UnityEngine;

[RequireComponent(typeof(LevelChunks))]
[RequireComponent(typeof(DressingSpawner))]
public class CaveIntro : MonoBehaviour {

	LevelChunks lc;
	DressingSpawner dress;
	LevelGenHelper gen;

	void Start () {

		gen = GetComponent<LevelGenHelper>();
		lc = GetComponent<LevelChunks>();
		dress = GetComponent<DressingSpawner>();

		for (int i = 0; i < 5; i++) {
			lc.Room(Random.Range(1,5), Random.Range(1,4), false);
		}
		lc.GenerateLevel(0.75f, 1);


		dress.SpawnButthole(lc.FirstCellPosition, 0.075f, 3);
		dress.SpawnEndDoor(lc.LastCellPosition, "none", 0.075f, 3);
		GameControls.player.life.ComeBackToLife(1);

		GameControls.god.canpause = true;

		CarryFairy[] fairys = FindObjectsOfType<CarryFairy>();
		for (int i = 0; i < fairys.Length; i++) {
			Destroy(fairys[i].gameObject);
		}
	}


}
