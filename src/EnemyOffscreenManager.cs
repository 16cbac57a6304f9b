/*
 * Deactivates every active EnemyBrain at start, then each frame reactivates those that
 * CAM.ONSCREEN reports on screen, so enemies run only once seen.
 */
using UnityEngine;

public class EnemyOffscreenManager : MonoBehaviour{
	public EnemyBrain[] enemies;
	void Start () {
		enemies = FindObjectsOfType<EnemyBrain>();
		foreach(EnemyBrain eb in enemies){
			eb.gameObject.SetActive(false);
		}
	}


	void Update () {
		for(int i = 0; i < enemies.Length; i++)
			if(enemies[i] != null && !enemies[i].isActiveAndEnabled && CAM.ONSCREEN(enemies[i].POSITION, new Vector2(2, 2))){
			enemies[i].gameObject.SetActive(true);
		}
	}
}
