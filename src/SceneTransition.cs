using UnityEngine;

/// <summary>
/// The screen between scenes. GAMEHIDING is true while it covers the game; pausing is refused
/// then and the menu captions shrink away.
/// </summary>
public class SceneTransition : MonoBehaviour
{
    public static bool GAMEHIDING;
}
