using UnityEngine;

/// <summary>
/// The level scripts' helper: the level's chunks (CHUNK) and dressing (DRESS), chance rolls, and
/// dressing put on random ground, air or wall cells.
/// </summary>
[RequireComponent(typeof(LevelChunks))]
[RequireComponent(typeof(DressingSpawner))]
public class LevelGenHelper : MonoBehaviour
{
    public LevelChunks CHUNK;
    public DressingSpawner DRESS;

    WorldSnakeDoorway special;
    Vector2 specialHead;

    public int GROUNDS
    {
        get { return CHUNK.GroundPositions().Count; }
    }
    public int WALLS
    {
        get { return CHUNK.WallPositions().Count; }
    }
    public int AIRS
    {
        get { return CHUNK.AirPositions().Count; }
    }

    void Awake()
    {
        CHUNK = GetComponent<LevelChunks>();
        DRESS = GetComponent<DressingSpawner>();
    }

    void Update()
    {
        // The special snake's head is there once its door has started.
        if (special != null && special.head != null)
            special.head.POSITIONTARGET = specialHead;
    }

    /// <summary>
    /// True chance times in a hundred; 100 and more always.
    /// </summary>
    public bool Like(int chance)
    {
        return Random.Range(0, 100) < chance;
    }

    public void SpawnOnGround(GameObject g, int chance, bool reserve = false)
    {
        if (Like(chance))
            Place(g, CHUNK.RandomGroundPosition(reserve));
    }

    public void SpawnInAir(GameObject g, int chance, bool reserve = false)
    {
        if (Like(chance))
            Place(g, CHUNK.RandomAirPosition(reserve));
    }

    public void SpawnOnWall(GameObject g, int chance)
    {
        if (Like(chance))
            Place(g, CHUNK.RandomWallPosition(true));
    }

    /// <summary>
    /// The entry at the first cell and the exit to the next level at the last, each found up to
    /// reach from its cell.
    /// </summary>
    public void SpawnSnakes(float reach)
    {
        DRESS.SpawnButthole(CHUNK.FirstCellPosition, 0.075f, reach);
        DRESS.SpawnEndDoor(CHUNK.LastCellPosition, "none", 0.075f, reach);
    }

    /// <summary>
    /// A door on the ground at pos to a special level, the far end of its body (its head) lying
    /// offset away from it.
    /// </summary>
    public void SpawnSpecialSnake(Vector2 pos, string level, Vector2 offset)
    {
        special = DRESS.SpawnEndDoor(pos, level);
        specialHead = pos + offset;
    }

    public void LoadMusic(int index)
    {
        StemHandler.Activate(index);
    }

    /// <summary>
    /// A zero position means no cell was left, so nothing goes in.
    /// </summary>
    void Place(GameObject g, Vector2 pos)
    {
        if (pos.magnitude > 0.001f)
            DRESS.Spawn(g, pos);
    }
}
