using UnityEngine;

/// <summary>
/// Holds a scene name and an unused timer; both update methods are empty.
/// </summary>
public class CinematicLevel : MonoBehaviour {

	float minTime;

	public string levelToLoad = "DeadLand";

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
