/*
 * A spent casing that builds its physics, sound and flicker components in Awake, so SetDir can set
 * a velocity right after creation; it plays a bounce sound only when it strikes a surface faster
 * than 3.
 */
using UnityEngine;

public class BulletShell : MonoBehaviour
{
    SCON scon;
    PhysicsObject phys;
    SoundEffectsBank sfx;
    FlickeringColor flicker;

    void Awake()
    {
        phys = gameObject.AddComponent<PhysicsObject>();
        sfx = gameObject.AddComponent<SoundEffectsBank>();
        flicker = gameObject.AddComponent<FlickeringColor>();
    }
    void Start()
    {
        scon = GetComponentInChildren<SCON>();

        phys.SetRadius(0.05f);
        phys.setAirRotation = true;

        flicker.myColor = FlickeringColor.GameColors.BULLET;
        flicker.sat = flicker.exp = 0.4f;

        phys.Activate();
        phys.OnHitSurface += Bounce;
    }

    void Bounce()
    {
        if (phys.VELOCITY.magnitude > 3)
        {
            sfx.BulletShellBounce();
        }
    }

    public void SetDir(float dir)
    {
        // With dir 1 this gives about (-6, 8), up and to the left, plus up to 2 units of random
        // scatter.
        phys.VELOCITY = Random.insideUnitCircle*2 + new Vector2(-6 * dir, 8);
    }
}
