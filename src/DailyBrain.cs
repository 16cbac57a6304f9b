/*
 * Generates daily-run levels from a date-based seed: SetSeed fixes Unity's random generator, then
 * the builders walk a LevelChunks layout and place doors, monsters, loot and start items through
 * DressingSpawner and RoomDecorator. Theme fields shape segment length (r1, r2), windiness (t1 to
 * t4) and the w1 value passed to GenerateLevel. DIF is the saved level index, which
 * IncreaseLevelIndex advances, so each level's seed and monster count differ.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class DailyBrain : MonoBehaviour {

	public DressingSpawner dress;
	public LevelChunks lc;

	int r1 = 2;
	int r2 = 6;

	int t1 = 0;
	int t2 = 6;
	int t3 = 50;
	int t4 = 0;
	float w1 = 0.65f;

	static DailyBrain mem = null;

	bool setScoremenu = false;

	void Awake () {
		lc = FindObjectOfType<LevelChunks>();
		dress = FindObjectOfType<DressingSpawner>();
	}

	void Update(){
		if(!setScoremenu){
			ScoreMenu sm = FindObjectOfType<ScoreMenu>();
			if(sm != null){
				sm.dailyrun = true;
				setScoremenu = true;
			}
		}

	}


	public void SetTheme(){
		// Integer ranges exclude the top: r1 is 1 to 5, r2 2 to 7, t1, t2 and t4 0 to 5, t3 0 to
		// 99.
		r1 = Random.Range(1, 6);
		r2 = Random.Range(2, 8);
		t1 = Random.Range(0, 6);
		t2 = Random.Range(0, 6);
		t3 = Random.Range(0, 100);
		t4 = Random.Range(0, 6);
		w1 = Random.Range(0f, 0.7f);
	}

	/// <summary>
	/// Once set, Seed returns random values for the rest of the session unless neverRandom is
	/// passed.
	/// </summary>
	static bool randomSeed = false;

	void Copy(DailyBrain b ){
		if(b!=null){
			r1 = b.r1;
			r2 = b.r2;
			t1 = b.t1;
			t2 = b.t2;
			t3 = b.t3;
			t4 = b.t4;
			w1 = b.w1;

		}
	}

	public void CreateSingleRoom(){
		lc.Room(3, 3, false);
		for (int i = 0; i < 6; i++) {
			if(Random.Range(0, 100)<60)
				lc.Room(3, Random.Range(4, 8), false);
			else
				lc.DownRoom(3, Random.Range(4, 8));
		}
		lc.GenerateLevel(w1, -1);
		SpawnSnakes();
		GenerateMonsters(true, Random.Range(8,14));
	}

	public void GenerateLevel(){

		lc.Room(3, 3, false);

		int x = 0;
		int y = 0;
		// Walks 9 + 10*DIF segments, e.g. 19 at DIF 1.
		for (int i = 1; i < 10 +(DIF)*10; i++) {
			
	
			// Later rolls override earlier ones: down 20%, up 16%, left 12.8%, right the remaining
			// 51.2%.
			Vector2 dir = Vector2.right;
			if(Random.Range(0, 100) < 20)
				dir = Vector2.left;
			if(Random.Range(0, 100) < 20)
				dir = Vector2.up;
			if(Random.Range(0, 100) < 20)
				dir = Vector2.down;

			int dx = Mathf.RoundToInt(dir.x);
			int dy = Mathf.RoundToInt(dir.y);

			// Segment length runs r1 to r1+r2-1; the defaults give 2 to 7.
			int roomlength = Random.Range(r1, r1+r2);
			int thiswindiness = Random.Range(t1, t1+t2);
			if(thiswindiness>3 && Random.Range(0,100)<t3)
				thiswindiness = t4;

			for (int j = 0; j < roomlength; j++) {
				x+=dx;
				y+=dy;

				Dot(x, y, dx, dy);

				// Each block steps sideways and back, ending on the line; windiness 1 or 2 runs
				// one block, 3 runs the first three, 4 the first two and the last, 5 or more all
				// four.
				if(thiswindiness==1 || thiswindiness>2){
					Dot(x, y, dy, dx);
					Dot(x, y, -dy, -dx);
				}if(thiswindiness==2 || thiswindiness>2){
					Dot(x, y, -dy, -dx);
					Dot(x, y, dy, dx);
				}if(thiswindiness==3 || thiswindiness>4){
					Dot(x, y, dy, dx);
					Dot(x, y, dy, dx);
					Dot(x, y, -dy, -dx);
					Dot(x, y, -dy, -dx);
				}if(thiswindiness==4 || thiswindiness>4){
					Dot(x, y, -dy, -dx);
					Dot(x, y, -dy, -dx);
					Dot(x, y, dy, dx);
					Dot(x, y, dy, dx);
				}
			}
			x-= dx*roomlength;
			y-= dy*roomlength;
		}


		lc.Room(3, 3, false);

		
		lc.GenerateLevel(w1, -1);
	}

	public void GenerateIntroLevel(){
		lc.Room(3, 3, false);


		for (int i = 0; i < 3; i++) {
			lc.Room(Random.Range(3, 5), Random.Range(3, 25), false);
		}


		lc.GenerateLevel(w1, -1);

		// Seven tries; a probe air position must be off the origin before a lamp goes to a fresh
		// random air position.
		for (int i = 0; i < 7; i++) {
			if(lc.RandomAirPosition(false).magnitude>0.1f)
				dress.Spawn(dress.hanglamp, lc.RandomAirPosition(true));
		}
	}

	/// <summary>
	/// Only the direction reaches lc.Step; x and y play no part.
	/// </summary>
	void Dot(int x, int y, int dx, int dy){
		lc.Step(dx, dy);
	}

	public void GenerateMonsters(bool oneType, int amount = -1){

		// Base count is 2 to 2*DIF-1 unless amount is given, and the loop adds 2*DIF more; e.g.
		// DIF 3 gives 8 to 11 spawns.
		int m_amount =  Random.Range(2, 2 *(DIF));
		if(amount>=0)
			m_amount = amount;

		// Ten types, 0 to 9; with oneType this one roll is reused for every spawn.
		int monster = Random.Range(0, 10);

		for (int i = 0; i < m_amount +( DIF)*2; i++) {

			if(!oneType)
				monster =  Random.Range(0, 10);

			int m = 0;
			 

			if(monster == m)
				dress.Spawn(dress.bat, lc.RandomAirPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.dropper, lc.RandomAirPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.ghost, lc.RandomAirPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.bitefly, lc.RandomAirPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.boxbot, lc.RandomAirPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.ballerbot, lc.RandomGroundPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.goblin, lc.RandomGroundPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.deathTomb, lc.RandomGroundPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.devilrunner, lc.RandomGroundPosition(true));
			m++;
			if(monster == m)
				dress.Spawn(dress.slug, lc.RandomWallPosition(true));
			m++;


			// From DIF 3, each of the last 2*DIF passes adds one of four harder types.
			if(DIF>2 && i>=m_amount){ //added difficulty
				m = 0;
				int hard = Random.Range(0, 4);

				if(hard==m)
					dress.Spawn(dress.bigCloud, lc.RandomAirPosition(true));
				m++;
				if(hard==m)
					dress.Spawn(dress.devilball, lc.RandomGroundPosition(true));
				m++;
				if(hard==m)
					dress.Spawn(dress.mole, lc.RandomGroundPosition(true));
				m++;
				if(hard==m)
					dress.Spawn(dress.wallcanon, lc.RandomWallPosition(true));
				m++;

			}


		}
		for (int i = 0; i < 7; i++) {
			if(lc.RandomAirPosition(false).magnitude>0.1f)
				dress.Spawn(dress.hanglamp, lc.RandomAirPosition(true));
		}

		if(DIF<5)
			SpawnLoot();
	}

	public void SpawnLoot(){

		int r =  Random.Range(0, 4);

		// One of four loot kinds, placed only if a probe ground position is off the origin.
		if(lc.RandomGroundPosition(false).magnitude>0.1f){

			RoomDecorator rd = FindObjectOfType<RoomDecorator>();

			if(r==0)
				dress.Spawn(dress.chest, lc.RandomGroundPosition(true));
			if(r==1)
				rd.SpawnHeadTomb(lc.RandomGroundPosition(true), PlayerItemSpawner.RandomHead(false,true));
			if(r==2)
				rd.SpawnGunAltar(lc.RandomGroundPosition(true), PlayerItemSpawner.RandomGun(false, true));
			if(r==3)
				rd.SpawnBackPackRack(lc.RandomGroundPosition(true), PlayerItemSpawner.RandomBackpack(false,true));
		}
	}

	public void SetSeed(){

		// A fixed seed makes every later Random call repeat for the same day and level index.
		Random.seed = Seed(StateSaver.LEVELINDEX);

		if(mem!=null)
			Copy(mem);

	}

	public static int Seed(int levelindex, bool neverRandom = false){
		if(randomSeed && !neverRandom)
			return Random.Range(0, 100000);
		// Shifted two hours ahead of UTC, so the day rolls over at 22:00 UTC.
		DateTimeOffset todaytime = DateTimeOffset.UtcNow;
		todaytime += new TimeSpan (2, 0, 0);

		// Dates before October 2016 all return seed 0.
		if(todaytime.Year<2016 || (todaytime.Year==2016 && todaytime.Month< 10))
			return 0;
		

		int levelstep = levelindex*3;
		// Packs the two-digit year, month and day into decimal digit groups, then adds 1 +
		// 3*levelindex; level index 2 adds 7.
		int seed = (todaytime.Year%100 * 1000000) + (todaytime.Month%100 * 10000) + (todaytime.Day%100*100) + 1 + levelstep;

		return seed;
	}

	public static int DIF{
		get{
			return StateSaver.LEVELINDEX;
		}
	}

	public void SpawnSnakes(){

		// Starting at opposite extremes lets the first ground point replace both, so s ends
		// leftmost (entry) and e rightmost (end door).
		Vector2 s = Vector2.right * 10000;
		Vector2 e = Vector2.left * 10000;
		foreach (var item in lc.GroundPositions()) {
				if(item.x<s.x)
					s = item;
				if(item.x>e.x)
					e = item;
		}

		dress.SpawnEndDoor(e,"DailyLevel",0,5);
		dress.SpawnButthole(s,0,5);

	}

	void RandomSeed(){
		randomSeed = true;
	}

	public void SpawnMerch(){
	   GameObject g = dress.Spawn(dress.merchant, lc.RandomGroundPosition(false));
		// Hurting the merchant switches Seed to random values for the rest of the session.
		g.GetComponent<LifeShit>().OnHurt+=RandomSeed;
	    

	}

	public void SpawnStartItems(){

		// Rolls 0 to 5 and shifts past 2, giving 0, 1, 3, 4, 5 or 6.
		int head = Random.Range(0, 6);
		if(head>=2)
			head++;

		SpawnStartItems(PlayerItemSpawner.GetLockedHead(head),PlayerItemSpawner.RandomGun(false, true), PlayerItemSpawner.RandomBackpack(false, true));
	}

	public void SpawnStartItems(GameObject head, GameObject gun, GameObject bp) {
		RoomDecorator rd = FindObjectOfType<RoomDecorator>();
		rd.SpawnHeadTomb(lc.RandomGroundPosition(true), head);
		rd.SpawnGunAltar(lc.RandomGroundPosition(true), gun);
		rd.SpawnBackPackRack(lc.RandomGroundPosition(true), bp );
	}

	public void IncreaseLevelIndex() {
		StateSaver.SetLevelIndex(StateSaver.LEVELINDEX+1);
	}
}
