using UnityEngine;

/// <summary>
/// Settings of the level being played. SETTINGS is the level's instance; the tile set is chosen
/// statically, so it carries over from scene to scene.
/// </summary>
public class LevelSettings : MonoBehaviour
{
    public static LevelSettings SETTINGS;
    public bool blackAndWhite;
    // The lowest ground of the level; what falls far below it is gone.
    public float levelfloor;

    public enum TileSet { Paint, Cryst, Bones }
    static TileSet tileSet;

    void Awake()
    {
        SETTINGS = this;
    }

    public static void RandomTileSet()
    {
        // The int Range leaves out its maximum, so each of the three sets can come.
        tileSet = (TileSet)Random.Range(0, 3);
    }

    public static void SetTileSet(TileSet t)
    {
        tileSet = t;
    }
}
