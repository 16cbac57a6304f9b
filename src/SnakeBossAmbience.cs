/*
 * Plays the worm boss ambience and moves its source to the ChaserSnake nearest the player, fading
 * volume in within 10 units: distance 4 gives 0.6 of the SFX setting. Snakes are found once at
 * Start; the sound restarts if lost, and the object stops and destroys itself once none remain.
 */
using UnityEngine;

public class SnakeBossAmbience : MonoBehaviour{

	SoundEffectsBank sfx;
	ChaserSnake[] snakes;
	SFX amb;

	void Start () {
		sfx = gameObject.AddComponent<SoundEffectsBank>();
		snakes = FindObjectsOfType<ChaserSnake>();
	}

	void Update () {

		if(amb == null || amb.SOURCE==null){
			amb = sfx.WormBossAmbience();
			amb.HighPrio();
			print("HELLO");
		} else {


			float closest = 666;
			Vector2 ppos = GameControls.player.POSITION;

			int count = 0;
			for (int i = 0; i < snakes.Length; i++) {
				if(snakes[i]!=null){
					count++;
					Vector2 spos = snakes[i].transform.position;
					float dist = (spos-ppos).magnitude;
					if(dist<closest){
						closest = dist;
						amb.SOURCE.transform.position = snakes[i].transform.position;
					}
				}
			}

			if(count==0){
				amb.STOP();
				Destroy(gameObject);
			}

			if(closest<10){
				amb.SOURCE.volume = (1-closest*0.1f)*GameSettings.SETTINGS.SFX;
			}
		}

	}
}
