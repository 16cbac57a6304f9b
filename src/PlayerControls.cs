using Rewired;
using UnityEngine;

/// <summary>
/// The player's input, read through Rewired's player 0. The component on the player holds its own
/// part: canGetUp lets a wrecked player stand up.
/// </summary>
public class PlayerControls : MonoBehaviour
{
    public static bool allowInput = true;
    public bool canGetUp = true;
    int index;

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

    /// <summary>
    /// Jump held, while input is allowed.
    /// </summary>
    public static bool Jump()
    {
        return allowInput && rewire.GetButton("Jump");
    }

    public static bool JumpOnDown()
    {
        return allowInput && rewire.GetButtonDown("Jump");
    }

    /// <summary>
    /// Shoot held, while input is allowed.
    /// </summary>
    public static bool ShootPressed()
    {
        return allowInput && rewire.GetButton("Shoot");
    }

    /// <summary>
    /// Shakes the player's pads: both motors at strength for time seconds.
    /// </summary>
    public static void Rumble(float time, float strength = 1f)
    {
        rewire.SetVibration(0, strength, time);
        rewire.SetVibration(1, strength, time);
    }

    /// <summary>
    /// Which player this is; StateSaver hands -1 to its one player.
    /// </summary>
    public void SetIndex(int i)
    {
        index = i;
    }
}
