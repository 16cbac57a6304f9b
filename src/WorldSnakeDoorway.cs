using UnityEngine;

/// <summary>
/// The doorway at the end of a level; the camera leans toward it.
/// </summary>
public class WorldSnakeDoorway : MonoBehaviour
{
}
