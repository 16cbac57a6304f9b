using UnityEngine;

/// <summary>
/// Gives its object a sprite animator (scon), ready as soon as the brain is added.
/// </summary>
public class AnimationBrain : MonoBehaviour
{
    public SCON scon;

    void Awake()
    {
        scon = gameObject.AddComponent<SCON>();
    }

    /// <summary>
    /// Adds a flickering colour and lets scon take its colours from it.
    /// </summary>
    public FlickeringColor CreateFlicker()
    {
        FlickeringColor f = gameObject.AddComponent<FlickeringColor>();
        scon.flicker = f;
        return f;
    }
}
