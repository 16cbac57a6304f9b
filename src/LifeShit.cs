using UnityEngine;

/// <summary>
/// Life of a creature; DEAD is read by the sound bank to skip sounds once the player has died.
/// </summary>
public class LifeShit : MonoBehaviour
{
    public bool DEAD;
}
