using UnityEngine;

/// <summary>
/// The backpack the player carries; Type names each kind and mType is this one's.
/// </summary>
public class Backpack : MonoBehaviour
{
    public enum Type { nothing, ball, normal, invincibility, fastShot, ankh, explosion }

    public Type mType = Type.normal;
}
