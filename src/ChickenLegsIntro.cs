/*
 * Builds one long downward room: calls StepBack with half the length (25), then lays a 50 by 2
 * room and generates it.
 */
using UnityEngine;

public class ChickenLegsIntro : MonoBehaviour {

	LevelChunks lc;
	DressingSpawner dress;


	void Start () {
		lc = GetComponent<LevelChunks>();

		int length = 50;
		int size = 2;

		lc.StepBack(length/2);
		lc.RoomDownImmediate(length, size);

		lc.GenerateLevel(0, 1);


		dress = GetComponent<DressingSpawner>();
	}

}
