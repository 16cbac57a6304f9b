using UnityEngine;

/// <summary>
/// Puts the level's dressing in: enemies, critters, loot and the doors, from its prefab fields.
/// PLEASE is the level's spawner.
/// </summary>
public class DressingSpawner : MonoBehaviour
{
    public static DressingSpawner PLEASE;

    public GameObject goblin, bat, dropper, mole, slug, devilball, ghost, bigCloud, devilrunner, bitefly;
    public GameObject wallcanon, fatbug, shootingturret, ballerbot, boxbot, robotwalker, fish;
    public GameObject chest, rune, heart, ammo, flowerball, twinklestar, gravestone, fakePlatform;
    public GameObject hanglamp, deathTomb, merchant, sallyball, critter, explosion;
    /// <summary>
    /// The door snake, both the level's exit and, turned into a butt, its entry.
    /// </summary>
    public GameObject door;

    void Awake()
    {
        PLEASE = this;
    }

    /// <summary>
    /// A copy of g at pos; inside first moves pos out of the ground, for places that may lie in it.
    /// </summary>
    public GameObject Spawn(GameObject g, Vector2 pos, bool inside = false)
    {
        if (inside)
            pos = GameControls.ClosestInsidePosition(pos, 0.5f);
        return Instantiate(g, pos, Quaternion.identity) as GameObject;
    }

    /// <summary>
    /// The exit door to level, standing lift above the ground found up to reach below pos (at pos
    /// when there is none).
    /// </summary>
    public WorldSnakeDoorway SpawnEndDoor(Vector2 pos, string level, float lift = 0.075f, float reach = 5f)
    {
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.down, reach, GameSettings.SETTINGS.surfacemask);
        if (hit)
            pos = hit.point + Vector2.up * lift;
        WorldSnakeDoorway d = Spawn(door, pos).GetComponent<WorldSnakeDoorway>();
        d.leveltoload = level;
        return d;
    }

    /// <summary>
    /// The entry: a door snake turned into a butt, hanging lift under the ceiling found up to reach
    /// above pos (reach above pos when there is none); it holds the player until the player moves.
    /// </summary>
    public void SpawnButthole(Vector2 pos, float lift, float reach)
    {
        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.up, reach, GameSettings.SETTINGS.surfacemask);
        if (hit)
            pos = hit.point + Vector2.down * lift;
        else
            pos += Vector2.up * reach;
        Spawn(door, pos).GetComponent<WorldSnakeDoorway>().TurnIntoButt();
    }

    public void SpawnCritter(Vector2 pos, CritterBehaviour.CritterType type)
    {
        Spawn(critter, pos).GetComponent<CritterBehaviour>().type = type;
    }

    public static void Heart(Vector2 pos)
    {
        PLEASE.Spawn(PLEASE.heart, pos, true);
    }

    public static void Ammo(Vector2 pos, int amount)
    {
        for (int i = 0; i < amount; i++)
            PLEASE.Spawn(PLEASE.ammo, pos, true);
    }

    public void Explosion(Vector2 pos)
    {
        Spawn(explosion, pos);
    }
}
