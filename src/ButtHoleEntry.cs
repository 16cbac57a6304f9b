using UnityEngine;

/// <summary>
/// Where the player enters a level; the camera leans from it toward the exit.
/// </summary>
public class ButtHoleEntry : MonoBehaviour
{
}
