using UnityEngine;

public class CutSceneManager : MonoBehaviour {
	/// <summary>
	/// Empty placeholder with no behaviour.
	/// </summary>
	void Awake(){
	}

	void Update(){
	}
}
