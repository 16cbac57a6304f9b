/*
 * Sets the Gun up as an automatic grenade launcher named "rocketgun", with ammo from GValues; it
 * fires slow grenades with strong player recoil, a muzzle flare and controller rumble.
 */
using UnityEngine;

public class GrenadeGun : MonoBehaviour
{
    Gun gun;

    void Start()
    {
        gun = GetComponent<Gun>();

        gun.scon.AddAnimation("idle", 18, 6, true);

        gun.OnShoot += Shoot;
        gun.AutomaticFire();

        gun.SetSpread(0.025f);
        gun.SetAmmo(GValues.Get(GValues.INTVALUE.rocketAmmo));
        gun.SetShootCD(0.3f);

        gameObject.name = "rocketgun";
    }

    void Update()
    {
        // Points the sprite forward on the facing side, tilted upward by 0.3.
        gun.scon.SetRotationTarget(new Vector2(1 * gun.item.lookdir, 0.3f), 0.2f);
        
    }

    void Shoot()
    {
        gun.SpawnBullet(1, 5, "grenade");
        gun.MuzzleFlare();
        gun.PushPlayer(5);
        gun.PushBack(0.5f);

        gun.item.sfx.RifleShoot();
        PlayerControls.Rumble(0.15f, 0.7f);
    }
}
