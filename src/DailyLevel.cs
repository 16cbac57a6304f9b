/*
 * Builds each daily level after seeding, so the 10% single-room roll repeats per day; otherwise a
 * walked level with doors and monsters, then advances the index.
 */
using UnityEngine;

public class DailyLevel : MonoBehaviour {

	DailyBrain db;
	DressingSpawner dress;

	void Start () {
		db = FindObjectOfType<DailyBrain>();

		db.SetSeed();

		if(Random.Range(0, 100)<10){

			db.CreateSingleRoom();
		}else{
			db.GenerateLevel();
		
			db.SpawnSnakes();
		
			bool oneType =  Random.Range(0, 100)<10;
		
			db.GenerateMonsters(oneType);
		}
		
		StemHandler.Activate(1);




		db.IncreaseLevelIndex();


		StateSaver.LBBRAIN.FindDailyLeaderboard();
	}
}
