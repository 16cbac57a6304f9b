using UnityEngine;

/// <summary>
/// A timer counted by hand: each Count() adds one frame's time, and it is DONE once LENGTH has
/// passed. Stop() makes it DONE at once; Reset() starts it again.
/// </summary>
public class Cooldown
{
    float length;
    float timer;
    bool unscaled;

    public Cooldown(float length, bool unscaled = false)
    {
        this.length = length;
        this.unscaled = unscaled;
        timer = 0;
    }

    public float LENGTH
    {
        get { return length; }
        set { length = value; }
    }

    public bool DONE
    {
        get { return timer >= length; }
    }

    /// <summary>
    /// How far it has run, 0 just after a reset and 1 once done.
    /// </summary>
    public float VAL
    {
        get
        {
            if (length <= 0)
                return 1;
            return Mathf.Clamp01(timer / length);
        }
    }

    public void Count()
    {
        if (DONE)
            return;
        timer += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
    }

    public void Stop()
    {
        timer = length;
    }

    /// <summary>
    /// Starts it again: with left seconds to go when that is 0 or more, with all of LENGTH at -1.
    /// </summary>
    public void Reset(float left = -1)
    {
        timer = left >= 0 ? length - left : 0;
    }
}
