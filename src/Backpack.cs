using UnityEngine;

/// <summary>
/// The backpack the player carries; Type names each kind.
/// </summary>
public class Backpack : MonoBehaviour
{
    public enum Type { nothing, ball, normal, invincibility, fastShot, ankh, explosion }
}
