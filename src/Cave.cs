/*
 * Builds a random cave level on Start through the LevelGenHelper's CHUNK and DRESS helpers: it
 * adds chunks until the level is wide enough, generates it, then places snakes, critters and
 * enemies. Difficulty 1 gets a fixed six-enemy roster, while higher difficulties loop over GROUNDS
 * and WALLS.
 */
using UnityEngine;

public class Cave : MonoBehaviour {

	LevelGenHelper gen;

	void Start(){

		gen = GetComponent<LevelGenHelper>();

		StateSaver.SetLevelIndex(100+CurrentLevelCounter.DIFFICULTY);
		int rand = 0;
		int choice = 0;
		// Each pass runs exactly one of seven chunk builders, because choice is 0 to 6 and rand is
		// compared after each increment; the loop stops once width reaches 15 per difficulty step,
		// e.g. 45 at difficulty 3.
		while(gen.CHUNK.LevelWidth<15*CurrentLevelCounter.DIFFICULTY){
			rand = 0;
			choice = Random.Range(0, 7);

			if(rand == choice)
				gen.CHUNK.Corridor(-1, false);
			rand++;
			if(rand == choice)
				gen.CHUNK.Donut();
			rand++;
			if(rand == choice)
				gen.CHUNK.Downut();
			rand++;
			if(rand == choice)
				gen.CHUNK.Room(-1, -1, false);
			rand++;
			if(rand == choice)
				gen.CHUNK.Dipp(-1, -1);
			rand++;
			if(rand == choice)
				gen.CHUNK.Climb(-1);
			rand++;
			if(rand == choice)
				gen.CHUNK.Fall(-1);
			rand++;
		}

		gen.CHUNK.GenerateLevel(0.7f, 1); 

		gen.SpawnSnakes(5);

		if(CurrentLevelCounter.DIFFICULTY == 3){
			gen.SpawnSpecialSnake(gen.CHUNK.RandomGroundPosition(true), "CaveSpecial", Vector2.down*30);
		}



		for (int i = 0; i < gen.CHUNK.LevelWidth; i++) {
			if(gen.Like(5)){
				Vector2 pos = gen.CHUNK.RandomWallPosition();
				if(pos.magnitude>0.001f)
					gen.DRESS.SpawnCritter(pos, CritterBehaviour.CritterType.Snail);
			}
			if(gen.Like(5))
				gen.DRESS.SpawnCritter(gen.CHUNK.RandomAirPosition(), CritterBehaviour.CritterType.Fly);

		}

		if(CurrentLevelCounter.DIFFICULTY == 1){
			// Splits six enemies: 0 to 4 goblins, then bats capped by what is left, then droppers
			// take the rest; e.g. 3 goblins and a bat roll of 4 give 3 bats and no droppers.
			int max = 6;
			int rand1 = Random.Range(0, 5);
			max-=rand1;
			for (int i = 0; i < rand1; i++) {
				gen.SpawnOnGround(gen.DRESS.goblin, 100, true);
			}
			rand1 = Mathf.Min(Random.Range(0, 5), max);
			max-=rand1;
			for (int i = 0; i < rand1; i++) {
				gen.SpawnInAir(gen.DRESS.bat, 100, true);
			}
			for (int i = 0; i < max; i++) {
				gen.SpawnInAir(gen.DRESS.dropper, 100, true);
			}
		}else{
			for (int i = 0; i < gen.GROUNDS; i++) {
				gen.SpawnInAir(gen.DRESS.bat, 20);
				if(CurrentLevelCounter.DIFFICULTY>2)
					gen.SpawnInAir(gen.DRESS.dropper, 15, true);
			}
			for (int i = 0; i < gen.GROUNDS; i++) {
				gen.SpawnOnGround(gen.DRESS.goblin, 20);
				gen.SpawnOnGround(gen.DRESS.mole,10);
			
			}
			for (int i = 0; i < gen.WALLS; i++) {
				gen.SpawnOnWall(gen.DRESS.slug,10);
			}
		}
	}

}
