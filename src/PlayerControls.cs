using Rewired;
using UnityEngine;

/// <summary>
/// The player's input, read through Rewired's player 0.
/// </summary>
public static class PlayerControls
{
    public static bool allowInput = true;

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

    /// <summary>
    /// The stick as x/y, each -1..1 (keyboard: the arrows).
    /// </summary>
    public static Vector2 StickInput(bool checkAllowInput = true)
    {
        if(checkAllowInput && !allowInput)
        {
            return Vector2.zero;
        }
        return new Vector2(rewire.GetAxis("Horizontal"), rewire.GetAxis("Vertical"));
    }

    public static bool ConfirmOnDown()
    {
        return rewire.GetButtonDown("Confirm");
    }

    public static bool CancelOnDown()
    {
        return rewire.GetButtonDown("Cancel");
    }

    public static bool PauseOnDown()
    {
        return rewire.GetButtonDown("Pause");
    }

    /// <summary>
    /// Pressed this frame; with checkAllowInput, only while input is allowed.
    /// </summary>
    public static bool ShootOnDown(bool checkAllowInput = true)
    {
        return (!checkAllowInput || allowInput) && rewire.GetButtonDown("Shoot");
    }

    public static bool ReloadOnDown(bool checkAllowInput = true)
    {
        return (!checkAllowInput || allowInput) && rewire.GetButtonDown("Reload");
    }
}
