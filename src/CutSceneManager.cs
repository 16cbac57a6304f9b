using UnityEngine;

public class CutSceneManager : MonoBehaviour {
	public static float OPACITY;
	// The cutscene covers the game while OPACITY is above zero; with nothing shown it is hidden.
	public static bool HIDDEN { get { return OPACITY <= 0; } }
	public static bool CUTSCENE { get { return !HIDDEN; } }
	/// <summary>
	/// Empty placeholder with no behaviour.
	/// </summary>
	void Awake(){
	}

	void Update(){
	}
}
