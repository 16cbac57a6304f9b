using UnityEngine;

/// <summary>
/// Marks the figure of Death holding dead Sally in the Down story level; the level turns the camera
/// to it while it is on screen.
/// </summary>
public class DeadSallyDeath : MonoBehaviour
{
}
