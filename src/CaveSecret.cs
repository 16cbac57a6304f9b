using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Three stacked rooms, each with its own enemy group; clearing a group drops a reward once.
/// </summary>
public class CaveSecret : MonoBehaviour {

	LevelChunks lc;
	DressingSpawner dress;

	/// <summary>
	/// One list per room, indexed the same as completed.
	/// </summary>
	List< List<EnemyBrain> > enemies;
	bool[] completed;

	void Start () {
		 lc =  GetComponent<LevelChunks>();

		enemies = new List<List<EnemyBrain>> ();
		enemies.Add(new List<EnemyBrain> ());
		enemies.Add(new List<EnemyBrain> ());
		enemies.Add(new List<EnemyBrain> ());

		for (int i = 0; i < 3; i++) {
			lc.UpRoom(10, 7);
		}
		lc.GenerateLevel(0.7f, 1);
		dress = GetComponent<DressingSpawner>();
		dress.SpawnEndDoor(lc.LastCellPosition, "none");
		dress.SpawnButthole(lc.FirstCellPosition, 0.075f, 5);

		completed = new bool[3];

		for (int j = 0; j < 3; j++) {
			completed[j] = false;
			for (int i = 2; i < 8; i++) {
				// Columns are offset by 10 per room, so room j covers columns 7+10j to 12+10j.
				int x = 5+j*10+i;
				// Chained 30 percent rolls favour earlier types; a column can get no enemy at all.
				if(Like(30))
					Ugh(dress.bat, lc.RandomPositionOnXAxis(x),j,i);
				else if(Like(30))
					Ugh(dress.dropper, lc.RandomPositionOnXAxis(x),j,i);
				else if(Like(30))
					Ugh(dress.mole, lc.GroundPositionOnXAxis(x,-1),j,i);
				else if(Like(30))
					Ugh(dress.devilball, lc.GroundPositionOnXAxis(x,-1),j,i);
				else if(Like(70))
					Ugh(dress.goblin, lc.GroundPositionOnXAxis(x,-1),j,i);	
			}
		}



	}

	void Update () {

		for (int j = 0; j < 3; j++) {
			int count = enemies[j].Count;
			if(count == 0){
				if(!completed[j]){
					completed[j] = true;
					// Reward lands at column 11 of room j, with even odds of a gun or a head.
					Vector2 pos = lc.GroundPositionOnXAxis(j*10+11, -1);
						if(Random.Range(0,100)<50)
							dress.Spawn(PlayerItemSpawner.RandomGun(true, false), pos + Vector2.up);
						else
							dress.Spawn(PlayerItemSpawner.RandomHead(true, false, false), pos + Vector2.up);
				}

			} else {
				// count shrinks with each removal so the loop stays within the list.
				for (int i = 0; i < count; i++) {
					if (enemies[j][i] == null || enemies[j][i].life.DEAD) {
						enemies[j].RemoveAt(i--);
						count--;
					}
				}
			}


		}
	}

	void Ugh ( GameObject g, Vector2 pos, int k, int i){
		GameObject ga = dress.Spawn(g,pos);
		EnemyBrain eb = ga.GetComponent<EnemyBrain>();
			if(eb==null)
				eb = ga.GetComponentInChildren<EnemyBrain>();
			enemies[k].Add(eb);
	}

	bool Like(int chance){
		return Random.Range (0, 100) < chance;
	}
}
