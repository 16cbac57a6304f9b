using UnityEngine;

public class CutSceneManager : MonoBehaviour {
	public static float OPACITY;
	/// <summary>
	/// Empty placeholder with no behaviour.
	/// </summary>
	void Awake(){
	}

	void Update(){
	}
}
