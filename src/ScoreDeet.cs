/// <summary>
/// The index of each detail in a score's 64 detail numbers, as StateSaver writes them and the
/// leaderboards read them back: single stats first, then 16 slots each of used heads, guns and
/// backpacks, and the daily seed in the last slot.
/// </summary>
public enum ScoreDeet
{
    HEAD = 0,
    GUN = 1,
    BACK = 2,
    TIME = 3,
    LEVELINDEX = 4,
    KILL = 5,
    ENEMIES = 6,
    RETRY = 7,
    WRECKED = 8,
    SHOTS = 9,
    HEADBOP = 10,
    USEDHEADS = 16,
    USEDGUNS = 32,
    USEDBACK = 48,
    SEED = 63
}
