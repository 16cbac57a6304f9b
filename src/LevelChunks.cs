using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's cells, on a grid of squares CELL units wide (cell x, y spans x..x+1, y..y+1 times
/// CELL); the level's bounds, the walker and the chunks count cells, the positions given are world
/// points. A walker starts at cell 0, 0; each chunk opens cells from the walker and leaves it on
/// the next cell to open, at floor height; -1 (0 for donuts) picks a random size. Blocks are solid
/// cells: once a level has blocks, everything around them inside the level's box is open.
/// GenerateLevel turns the edges between open cells and rock into ground, and sorts the open cells
/// into ground, wall and air positions for spawning; safe cells are left out of those.
/// </summary>
public class LevelChunks : MonoBehaviour
{
    /// <summary>
    /// A cell's world size. IntroDropLevel lets the player out past x = 50 in its last room, cells
    /// 18 to 30 (so under 50/18 = 2.78); CaveIntro's rooms of 1 to 3 cells hold a player 0.8 wide
    /// who jumps 3.8; and CameraBrain, 53 by 30 units at zoom 15, keeps still over a level under
    /// 2 * (26.7 - 6) = 41.3 units wide, so the first Cave's 15 cells scroll only above 2.76.
    /// </summary>
    public const float CELL = 2.77f;

    public int LevelLeft;
    public int LevelRight;
    public int LevelFloor;
    public int LevelCeiling;
    public Vector2 FirstCellPosition;
    public Vector2 LastCellPosition;

    public int LevelWidth
    {
        get { return LevelRight - LevelLeft; }
    }
    public int LevelHeight
    {
        get { return LevelCeiling - LevelFloor; }
    }

    public Walker Generator = new Walker();

    /// <summary>
    /// True for an open cell, false for a block.
    /// </summary>
    Dictionary<Vector2, bool> cells = new Dictionary<Vector2, bool>();
    HashSet<Vector2> safeCells = new HashSet<Vector2>();
    HashSet<Vector2> usedCells = new HashSet<Vector2>();
    List<Vector2> grounds = new List<Vector2>();
    List<Vector2> walls = new List<Vector2>();
    List<Vector2> airs = new List<Vector2>();
    bool started;
    bool sized;
    bool hasBlocks;

    public class Walker
    {
        public int x, y;

        public Vector2 Position()
        {
            return Centre(new Vector2(x, y));
        }
    }

    public void Room(int w, int h, bool safe = false)
    {
        if (w < 0) w = Random.Range(3, 9);
        if (h < 0) h = Random.Range(3, 7);
        Open(Generator.x, Generator.y, w, h, safe);
        Exit(w, 0, Generator.y);
    }

    public void Corridor(int length, bool safe = false)
    {
        if (length < 0) length = Random.Range(4, 10);
        Open(Generator.x, Generator.y, length, 3, safe);
        Exit(length, 0, Generator.y);
    }

    /// <summary>
    /// A room around a block of rock, when it is at least 5 by 5.
    /// </summary>
    public void Donut(int w = 0, int h = 0)
    {
        if (w == 0) w = Random.Range(7, 12);
        if (h == 0) h = Random.Range(5, 9);
        Ring(Generator.x, Generator.y, w, h);
        Exit(w, 0, Generator.y);
    }

    /// <summary>
    /// A donut whose ceiling is two cells above the walker; the walker leaves at its floor.
    /// </summary>
    public void Downut()
    {
        int w = Random.Range(7, 12);
        int h = Random.Range(6, 10);
        Ring(Generator.x, Generator.y + 2 - h, w, h);
        Exit(w, 2 - h, Generator.y + 2 - h);
    }

    public void LeftDonut(int w = 0, int h = 0)
    {
        if (w == 0) w = Random.Range(7, 12);
        if (h == 0) h = Random.Range(5, 9);
        Ring(Generator.x - w + 1, Generator.y, w, h);
        Exit(-w, 0, Generator.y);
    }

    /// <summary>
    /// A room whose ceiling is two cells above the walker; the walker leaves at its floor.
    /// </summary>
    public void DownRoom(int w, int h)
    {
        if (w < 0) w = Random.Range(3, 9);
        if (h < 0) h = Random.Range(4, 9);
        h = Mathf.Max(h, 2);
        Open(Generator.x, Generator.y + 2 - h, w, h, false);
        Exit(w, 2 - h, Generator.y + 2 - h);
    }

    /// <summary>
    /// A room whose floor is at the walker; the walker leaves two cells under its ceiling.
    /// </summary>
    public void UpRoom(int w, int h)
    {
        if (w < 0) w = Random.Range(3, 8);
        if (h < 0) h = Random.Range(4, 9);
        h = Mathf.Max(h, 2);
        Open(Generator.x, Generator.y, w, h, false);
        Exit(w, h - 2, Generator.y);
    }

    public void LeftRoom(int w, int h)
    {
        if (w < 0) w = Random.Range(3, 9);
        if (h < 0) h = Random.Range(3, 7);
        Open(Generator.x - w + 1, Generator.y, w, h, false);
        Exit(-w, 0, Generator.y);
    }

    /// <summary>
    /// A room whose ceiling is the walker's row, so the floor drops at once.
    /// </summary>
    public void RoomDownImmediate(int w, int h)
    {
        Open(Generator.x, Generator.y + 1 - h, w, h, false);
        Exit(w, 1 - h, Generator.y + 1 - h);
    }

    /// <summary>
    /// A pit w wide and deep cells deep between two one-cell ledges, three cells high above them.
    /// </summary>
    public void Dipp(int w, int deep)
    {
        if (w < 0) w = Random.Range(2, 5);
        if (deep < 0) deep = Random.Range(2, 6);
        Open(Generator.x, Generator.y, w + 2, 3, false);
        Open(Generator.x + 1, Generator.y - deep, w, deep, false);
        Exit(w + 2, 0, Generator.y);
    }

    /// <summary>
    /// A shaft three cells wide; the walker leaves h cells up, beside its top.
    /// </summary>
    public void Climb(int h)
    {
        if (h < 0) h = Random.Range(3, 7);
        Open(Generator.x, Generator.y, 3, h + 2, false);
        Exit(3, h, Generator.y + h);
    }

    public void Fall(int h)
    {
        if (h < 0) h = Random.Range(3, 7);
        Open(Generator.x, Generator.y - h, 3, h + 2, false);
        Exit(3, -h, Generator.y - h);
    }

    /// <summary>
    /// A shaft w wide falling h cells, from the walker's column toward dir (1 right, -1 left).
    /// </summary>
    public void ThickFall(int dir, int w, int h, bool safe = false)
    {
        int x = dir < 0 ? Generator.x - w + 1 : Generator.x;
        Open(x, Generator.y - h, w, h + 2, safe);
        Exit(dir < 0 ? -w : w, -h, Generator.y - h);
    }

    public void ThickRise(int dir, int w, int h, bool safe = false)
    {
        int x = dir < 0 ? Generator.x - w + 1 : Generator.x;
        Open(x, Generator.y, w, h + 2, safe);
        Exit(dir < 0 ? -w : w, h, Generator.y + h);
    }

    /// <summary>
    /// A block of rock w wide and h high whose top is the walker's floor.
    /// </summary>
    public void Block(int h, int w, bool safe)
    {
        hasBlocks = true;
        Begin();
        for (int x = Generator.x; x < Generator.x + w; x++)
        {
            for (int y = Generator.y - h; y < Generator.y; y++)
            {
                cells[new Vector2(x, y)] = false;
                Grow(x, y);
            }
        }
        if (safe)
            Open(Generator.x, Generator.y, w, 1, true);
        Exit(w, 0, Generator.y);
    }

    /// <summary>
    /// Walks dx along, then dy up, opening each cell on the way and the one above it.
    /// </summary>
    public void Step(int dx, int dy)
    {
        Open(Generator.x, Generator.y, 1, 2, false);
        while (dx != 0)
        {
            Generator.x += (int)Mathf.Sign(dx);
            dx -= (int)Mathf.Sign(dx);
            Open(Generator.x, Generator.y, 1, 2, false);
        }
        while (dy != 0)
        {
            Generator.y += (int)Mathf.Sign(dy);
            dy -= (int)Mathf.Sign(dy);
            Open(Generator.x, Generator.y, 1, 2, false);
        }
    }

    /// <summary>
    /// Moves the walker back without opening anything.
    /// </summary>
    public void StepBack(int n)
    {
        Generator.x -= n;
    }

    public void StepTo(int x, int y)
    {
        Generator.x = x;
        Generator.y = y;
    }

    public void GetWalkerCoords(ref int x, ref int y)
    {
        x = Generator.x;
        y = Generator.y;
    }

    public Vector2 CurrentWalkerPosition()
    {
        return Generator.Position();
    }

    /// <summary>
    /// No enemy or random dressing goes on this cell.
    /// </summary>
    public void EnemyFree(int x, int y)
    {
        safeCells.Add(new Vector2(x, y));
    }

    /// <summary>
    /// Builds the ground. Corners of the ground move at random up to wobble*0.3 units; light 1 lights
    /// the surfaces that face up, -1 those that face down.
    /// </summary>
    public void GenerateLevel(float wobble, int light)
    {
        if (hasBlocks)
        {
            int top = LevelCeiling + 3;
            for (int x = LevelLeft; x < LevelRight; x++)
            {
                for (int y = LevelFloor; y < top; y++)
                {
                    if (!cells.ContainsKey(new Vector2(x, y)))
                        cells[new Vector2(x, y)] = true;
                }
            }
            LevelCeiling = top;
        }
        List<Vector2> open = new List<Vector2>();
        foreach (KeyValuePair<Vector2, bool> c in cells)
        {
            if (c.Value)
                open.Add(c.Key);
        }
        // Left to right, bottom to top: the order of the lists and of the ground.
        open.Sort((a, b) => a.x != b.x ? a.x.CompareTo(b.x) : a.y.CompareTo(b.y));

        grounds.Clear();
        walls.Clear();
        airs.Clear();
        List<Vector2> floors = new List<Vector2>();
        List<Vector2> ceilings = new List<Vector2>();
        List<Vector2> lefts = new List<Vector2>();
        List<Vector2> rights = new List<Vector2>();
        foreach (Vector2 c in open)
        {
            bool below = IsOpen(c + Vector2.down);
            bool left = IsOpen(c + Vector2.left);
            bool right = IsOpen(c + Vector2.right);
            if (!below) floors.Add(c);
            if (!IsOpen(c + Vector2.up)) ceilings.Add(c);
            if (!left) lefts.Add(c);
            if (!right) rights.Add(c);
            if (safeCells.Contains(c))
                continue;
            if (!below)
                grounds.Add(c);
            else if (!left || !right)
                walls.Add(c);
            else
                airs.Add(c);
        }

        LevelBuilder lb = FindObjectOfType<LevelBuilder>();
        Dictionary<Vector2, Vector2> corners = new Dictionary<Vector2, Vector2>();
        // Each surface runs with the rock on its left: floors leftward, ceilings rightward, walls
        // on the left upward and walls on the right downward.
        Surfaces(lb, floors, Vector2.zero, Vector2.right, false, wobble, light, corners);
        Surfaces(lb, ceilings, Vector2.up, Vector2.right, true, wobble, light, corners);
        Surfaces(lb, lefts, Vector2.zero, Vector2.up, true, wobble, light, corners);
        Surfaces(lb, rights, Vector2.right, Vector2.up, false, wobble, light, corners);
    }

    public Vector2 RandomGroundPosition(bool reserve)
    {
        return Pick(grounds, reserve);
    }

    public Vector2 RandomAirPosition(bool reserve = false)
    {
        return Pick(airs, reserve);
    }

    public Vector2 RandomWallPosition(bool reserve = false)
    {
        return Pick(walls, reserve);
    }

    /// <summary>
    /// A random open cell in column x, or in the nearest column that has one.
    /// </summary>
    public Vector2 RandomPositionOnXAxis(int x)
    {
        List<Vector2> column = Column(x, false);
        if (column.Count == 0)
            return Vector2.zero;
        return Centre(column[Random.Range(0, column.Count)]);
    }

    /// <summary>
    /// The ground cell in column x (or the nearest column that has ground) nearest to row y.
    /// </summary>
    public Vector2 GroundPositionOnXAxis(int x, int y)
    {
        List<Vector2> column = Column(x, true);
        if (column.Count == 0)
            return Vector2.zero;
        Vector2 best = column[0];
        foreach (Vector2 c in column)
        {
            if (Mathf.Abs(c.y - y) < Mathf.Abs(best.y - y))
                best = c;
        }
        return Centre(best);
    }

    public List<Vector2> GroundPositions()
    {
        return Centres(grounds);
    }

    public List<Vector2> AirPositions()
    {
        return Centres(airs);
    }

    public List<Vector2> WallPositions()
    {
        return Centres(walls);
    }

    void Open(int x0, int y0, int w, int h, bool safe)
    {
        Begin();
        for (int x = x0; x < x0 + w; x++)
        {
            for (int y = y0; y < y0 + h; y++)
            {
                Vector2 c = new Vector2(x, y);
                if (!cells.ContainsKey(c))
                    cells[c] = true;
                if (safe)
                    EnemyFree(x, y);
                Grow(x, y);
            }
        }
    }

    /// <summary>
    /// Opens the edge of a w by h room, and its middle too when the room is under 5 by 5.
    /// </summary>
    void Ring(int x0, int y0, int w, int h)
    {
        if (w < 5 || h < 5)
        {
            Open(x0, y0, w, h, false);
            return;
        }
        Open(x0, y0, w, 2, false);
        Open(x0, y0 + h - 2, w, 2, false);
        Open(x0, y0, 2, h, false);
        Open(x0 + w - 2, y0, 2, h, false);
    }

    /// <summary>
    /// The first cell is the walker's when the first chunk begins.
    /// </summary>
    void Begin()
    {
        if (!started)
        {
            started = true;
            FirstCellPosition = Generator.Position();
        }
    }

    /// <summary>
    /// Moves the walker by dx, dy; the last cell is the chunk's far column at row lastY, its point
    /// half a unit in from the far side (the centre at one unit a cell), so that the exit door
    /// there reaches a player against the wall.
    /// </summary>
    void Exit(int dx, int dy, int lastY)
    {
        Generator.x += dx;
        Generator.y += dy;
        int dir = (int)Mathf.Sign(dx);
        LastCellPosition = Centre(new Vector2(Generator.x - dir, lastY)) + Vector2.right * dir * (CELL * 0.5f - 0.5f);
    }

    void Grow(int x, int y)
    {
        if (!sized)
        {
            sized = true;
            LevelLeft = x;
            LevelRight = x + 1;
            LevelFloor = y;
            LevelCeiling = y + 1;
        }
        LevelLeft = Mathf.Min(LevelLeft, x);
        LevelRight = Mathf.Max(LevelRight, x + 1);
        LevelFloor = Mathf.Min(LevelFloor, y);
        LevelCeiling = Mathf.Max(LevelCeiling, y + 1);
    }

    bool IsOpen(Vector2 c)
    {
        bool open;
        return cells.TryGetValue(c, out open) && open;
    }

    Vector2 Pick(List<Vector2> list, bool reserve)
    {
        List<Vector2> free = new List<Vector2>();
        foreach (Vector2 c in list)
        {
            if (!usedCells.Contains(c))
                free.Add(c);
        }
        if (free.Count == 0)
            return Vector2.zero;
        Vector2 pick = free[Random.Range(0, free.Count)];
        if (reserve)
            usedCells.Add(pick);
        return Centre(pick);
    }

    /// <summary>
    /// The open cells (or the ground cells) of column x, or of the nearest column that has any.
    /// </summary>
    List<Vector2> Column(int x, bool ground)
    {
        List<Vector2> column = new List<Vector2>();
        for (int d = 0; d <= LevelWidth + Mathf.Abs(x); d++)
        {
            foreach (int cx in new int[] { x - d, x + d })
            {
                for (int y = LevelFloor; y < LevelCeiling; y++)
                {
                    Vector2 c = new Vector2(cx, y);
                    if (IsOpen(c) && (!ground || !IsOpen(c + Vector2.down)) && !column.Contains(c))
                        column.Add(c);
                }
            }
            if (column.Count > 0)
                return column;
        }
        return column;
    }

    /// <summary>
    /// Merges the cells' edges in lines along dir, each from the cell's corner at
    /// offset, and lays a ground along each line; reverse runs it against dir.
    /// </summary>
    void Surfaces(LevelBuilder lb, List<Vector2> edges, Vector2 offset, Vector2 dir, bool reverse, float wobble, int light, Dictionary<Vector2, Vector2> corners)
    {
        Vector2 across = new Vector2(dir.y, dir.x);
        List<Vector2> starts = new List<Vector2>();
        foreach (Vector2 c in edges)
            starts.Add(c + offset);
        starts.Sort((a, b) => Vector2.Dot(a, across) != Vector2.Dot(b, across) ? Vector2.Dot(a, across).CompareTo(Vector2.Dot(b, across)) : Vector2.Dot(a, dir).CompareTo(Vector2.Dot(b, dir)));
        for (int i = 0; i < starts.Count; )
        {
            Vector2 from = starts[i];
            Vector2 to = from + dir;
            i++;
            while (i < starts.Count && starts[i] == to)
            {
                to += dir;
                i++;
            }
            Vector2 a = Corner(from, wobble, corners);
            Vector2 b = Corner(to, wobble, corners);
            // The open side is on the right of the way the surface runs.
            Vector2 normal = reverse ? new Vector2(dir.y, -dir.x) : new Vector2(-dir.y, dir.x);
            if (reverse)
                lb.CreateGround(a, b, normal.y * light > 0);
            else
                lb.CreateGround(b, a, normal.y * light > 0);
        }
    }

    Vector2 Corner(Vector2 p, float wobble, Dictionary<Vector2, Vector2> corners)
    {
        if (!corners.ContainsKey(p))
            corners[p] = p * CELL + Random.insideUnitCircle * wobble * 0.3f;
        return corners[p];
    }

    static Vector2 Centre(Vector2 c)
    {
        return new Vector2(c.x + 0.5f, c.y + 0.5f) * CELL;
    }

    List<Vector2> Centres(List<Vector2> list)
    {
        List<Vector2> centres = new List<Vector2>();
        foreach (Vector2 c in list)
            centres.Add(Centre(c));
        return centres;
    }
}
