using UnityEngine;

/// <summary>
/// Tells whether its object is in water (INWATER) and standing on ground under water
/// (ONWATERGROUND). With slowInWater a loose PhysicsObject beside it is slowed down while in water.
/// </summary>
public class WaterPhysicsObject : MonoBehaviour
{
    public bool slowInWater = true;

    PhysicsObject phys;
    PlatformerBrain plat;
    bool inwater;

    public bool INWATER
    {
        get { return inwater; }
    }
    public bool ONWATERGROUND
    {
        get
        {
            if (!inwater)
                return false;
            if (plat != null)
                return plat.GROUNDED;
            return phys != null && phys.GROUNDED;
        }
    }

    void Awake()
    {
        phys = GetComponent<PhysicsObject>();
        plat = GetComponent<PlatformerBrain>();
    }

    void FixedUpdate()
    {
        inwater = false;
        foreach (WaterBody w in FindObjectsOfType<WaterBody>())
        {
            if (w.Contains(transform.position))
                inwater = true;
        }
        if (inwater && slowInWater && phys != null && phys.Active)
        {
            // Water slows it toward rest at a rate of 3 per second.
            phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, Vector2.zero, 3 * Time.fixedDeltaTime);
        }
    }
}
