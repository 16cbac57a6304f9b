/*
 * Builds a single 8-by-8 room two cells left of the chunk cursor. It puts the exit at the last
 * cell and the entry 7 units above it, fills the air with five ghosts, and sets every
 * FlickeringColor in the scene to the poop colour.
 */
using UnityEngine;

public class SallysButtRoom : MonoBehaviour
{
    public PlayerHead headInScene;

    LevelChunks lc;
    DressingSpawner dress;

    // Use this for initialization
    void Start ()
    {
        lc = GetComponent<LevelChunks>();
        int height = 8;
        lc.Step(-2, 0);
        lc.Room(8, height, false);
        lc.GenerateLevel(0.7f, 1);
        dress = GetComponent<DressingSpawner>();

        dress.SpawnEndDoor(lc.LastCellPosition, "none", 0.075f, 5);
        dress.SpawnButthole(lc.LastCellPosition + new Vector2(0, height-1), 0.075f, 5);

        for (int i = 0; i < 5; i++)
        {
            dress.Spawn(dress.ghost, lc.RandomAirPosition(false), true);
        }

        FlickeringColor[] flickeros = FindObjectsOfType<FlickeringColor>();
        foreach(FlickeringColor f in flickeros)
        {
            f.myColor = FlickeringColor.GameColors.poop;
        }
    }
}
