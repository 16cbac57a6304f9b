using Rewired;

/// <summary>
/// The player's input, read through Rewired's player 0.
/// </summary>
public static class PlayerControls
{
    public static Rewired.Player rewire
    {
        get { return ReInput.players.GetPlayer(0); }
    }

    /// <summary>
    /// True while any action button is held.
    /// </summary>
    public static bool AnyKey()
    {
        Rewired.Player r = rewire;
        return r.GetButton("Jump") || r.GetButton("Shoot") || r.GetButton("Reload")
            || r.GetButton("Confirm") || r.GetButton("Cancel") || r.GetButton("Pause");
    }
}
