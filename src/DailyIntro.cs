/*
 * Starts a daily run: resets the level index to 0, seeds and builds the intro level with doors and
 * start items, adds a CarryFairy on days 1 to 13 in UTC+2, and clears stats.
 */
using UnityEngine;
using System;

public class DailyIntro : MonoBehaviour {

	DailyBrain db;

	void Start () {

		db = FindObjectOfType<DailyBrain>();
		StateSaver.SetLevelIndex(0);
		db.SetSeed();

		db.GenerateIntroLevel();
		db.SpawnSnakes();
		DateTimeOffset todaytime = DateTimeOffset.UtcNow;
		todaytime += new TimeSpan (2, 0, 0);
		db.SpawnStartItems();
		if(todaytime.Day<14)
			PlayerItemSpawner.SpawnFairy(Vector2.zero, "CarryFairy");
		StateSaver.LBBRAIN.FindDailyLeaderboard();
		StateSaver.SetLevelIndex(0);
		StateSaver.ResetStats();
		StateSaver.LoadDailyNextTimeInHighscore();
	}
}
