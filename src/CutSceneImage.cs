/*
 * A component whose Awake and Update are both empty.
 */
using UnityEngine;

public class CutSceneImage : MonoBehaviour {
	void Awake(){
	}

	void Update(){
	}
}
