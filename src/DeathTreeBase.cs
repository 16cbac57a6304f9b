using UnityEngine;

/// <summary>
/// The foot of Death's tree in the story level, where the head waits; the camera turns to it until
/// the player has a head.
/// </summary>
public class DeathTreeBase : MonoBehaviour
{
    public Vector2 POSITION
    {
        get { return transform.position; }
    }
}
