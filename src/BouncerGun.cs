/*
 * Sets the attached Gun up as an automatic five-round weapon with a 0.2 second shot gap; each shot
 * spawns a "bouncer" bullet at speed 12.5 that lives 1.5 seconds, and adds recoil to the player
 * and the gun.
 */
using UnityEngine;

public class BouncerGun : MonoBehaviour
{
    Gun gun;

    void Awake()
    {
        gun = GetComponent<Gun>();
        gun.OnShoot += Shoot;
        gun.OnCanShoot += DropShell;
        gun.AutomaticFire();

        gun.SetSpread(0.025f);
        gun.SetAmmo(5);
        gun.SetShootCD(0.2f);

        gameObject.name = "bouncer";
    }

    void Start()
    {
        gun.scon.AddAnimation("idle", 18, 6, true);
    }

    void Shoot()
    {
        gun.SpawnBullet(12.5f, 1.5f, "bouncer");
        gun.PushPlayer(2);
        gun.PushBack(1);
        
        gun.item.sfx.RifleShoot();
    }
    void DropShell()
    {
    }
}
