using UnityEngine;

/// <summary>
/// A hitbox of a big boss, tagged BOSSTAG so that shots and bumps know it: a bullet's Hit hurts
/// the boss's life (on the hitbox or a parent) along the bullet's flight.
/// </summary>
public class BigBossHitbox : MonoBehaviour
{
    public static string BOSSTAG = "BigBossHitbox";

    void Awake()
    {
        gameObject.tag = BOSSTAG;
    }

    public void Hit(Bullet b)
    {
        GetComponentInParent<LifeShit>().Hurt(b.velocity.normalized);
    }
}
