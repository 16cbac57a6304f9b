using UnityEngine;

/// <summary>
/// Stands the object's sprite up on the surface its body rests on: the sprite's up turns toward
/// that surface's normal. Does nothing while isactive is off.
/// </summary>
public class GetCollisionRotation : MonoBehaviour
{
    public bool isactive = true;

    PlatformerBrain plat;
    SCON scon;

    void Start()
    {
        plat = GetComponent<PlatformerBrain>();
        scon = GetComponentInChildren<SCON>();
    }

    void Update()
    {
        if (isactive && plat.lastSurface)
        {
            scon.SetRotationTarget(plat.lastSurface.normal, 0.2f);
        }
    }
}
