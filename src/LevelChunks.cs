using UnityEngine;

/// <summary>
/// The level's chunks; the level's bounds, in world units: left and right edges, floor and
/// ceiling.
/// </summary>
public class LevelChunks : MonoBehaviour
{
    public float LevelLeft;
    public float LevelRight;
    public float LevelFloor;
    public float LevelCeiling;

    public float LevelWidth
    {
        get { return LevelRight - LevelLeft; }
    }
    public float LevelHeight
    {
        get { return LevelCeiling - LevelFloor; }
    }
}
