using UnityEngine;

/// <summary>
/// Game-wide control; player is the one player of the level, null where there is none.
/// </summary>
public class GameControls : MonoBehaviour
{
    public static Player player;
}
