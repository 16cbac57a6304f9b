/*
 * Sets the Gun up as an automatic laser named "lasergun", with ammo from GValues, one round per
 * shot and a 0.3 second gap; each shot spawns a "laser" bullet that lives 1 second and rumbles the
 * controller.
 */
using UnityEngine;

public class Lasergun : MonoBehaviour
{
    Gun gun;

    void Awake()
    {
        gun = GetComponent<Gun>();

        gun.scon.AddAnimation("idle", 12, 6, true);

        gun.OnShoot += Shoot;
        gun.OnCanShoot += DropShell;
        gun.SetSpread(0.05f);
        gun.SetAmmo(GValues.Get(GValues.INTVALUE.laserAmmo));
        gun.SetAmmoCost(1);
        gun.SetShootCD(0.3f);
        gun.AutomaticFire();

        gameObject.name = "lasergun";
    }

    void Shoot()
    {
        gun.SpawnBullet(1, 1, "laser");
        gun.item.sfx.LasergunShoot();
        PlayerControls.Rumble(0.15f, 0.7f);
    }
    void DropShell()
    {
    }
}
