/*
 * Once the player has a head, counts time and, after five seconds, loads GunTutorial once and
 * hands introPrefab to IntroLoaderBrain.
 */
using UnityEngine;

public class SallyTreeMeetingBrain : MonoBehaviour {


    float timer;
    bool loadedLevel;

    public GameObject introPrefab;

    void Start () {
        
	}
	
	void Update () {
        if (loadedLevel) return;
        if (GameControls.player.HASHEAD) {
            timer += Time.deltaTime;
        }

        if (timer > 5f) {
            CurrentLevelCounter.LoadSpecialLevel("GunTutorial");
            loadedLevel = true;
            IntroLoaderBrain.SetIntro(introPrefab);
        }

    }
}
