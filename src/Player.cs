using UnityEngine;

/// <summary>
/// The player; its life and whether it lies wrecked are read by the sound bank.
/// </summary>
public class Player : MonoBehaviour
{
    public LifeShit life;
    public bool WRECKED;
}
