/*
 * Turns a Bullet into a short beam that stays on its gun and follows the gun's aim every frame.
 * Each Update measures the beam length with two wall raycasts, then follows a timeline on
 * beamtimer. First comes 0.15 seconds of faint charge, then a 0.1 second damage window whose first
 * frame triggers one explosion, recoil and sound, and after that the beam shrinks to zero
 * thickness. Damage reaches targets through Bullet.CheckEnemies, which feeds the Enemy handler,
 * and enemyIds lets each enemy or boss hitbox take damage only once per beam.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserBullet : MonoBehaviour
{
    LightCreator lights;
    Bullet b;
    Vector2 dir;

    float length;
    float lerpz;
    float thickness;
    float thicknesstarget = 0.1f;

    float beamtimer = 0;

    int explosions = 0;

    List<int> enemyIds = new List<int>();

    SurfaceBrain hitSurface;

    void Start()
    {
        lights = GetComponent<LightCreator>();
        
        b = GetComponent<Bullet>();

        b.scon.LoadSprites("white64");
        b.scon.AddAnimation("idle", 0, 1, true);
        // Drawn 10 sorting layers below the player.
        b.scon.SetSortingLayers(GameControls.player.scon.SortingLayer - 10, 1);
        b.scon.flicker.SetAlpha(0.1f);

        b.OnHitSubject += Enemy;

        b.shouldExplode = false;
        
        length = 0.5f;
        dir = b.velocity;
        thickness = 0.05f;
        b.multipleHitter = true;
        b.velocity = dir * 10;
    }
    void Update()
    {
        // Follows the gun's current aim, not the direction the beam was fired in.
        dir = b.gun.ShootDir;
        
        beamtimer += Time.deltaTime;

        b.scon.flicker.alpha = 0.1f; 
        float overCharge = 0.15f;
        float damageTime = 0.1f;
        
        CalcLength();
        
        // Moves the beam and its Bullet position onto the gun every frame, so it travels with the
        // carrier.
        b.position = transform.position = b.gun.transform.position;
        b.scon.SetRotationFully(b.gun.ShootDir);
        if (beamtimer < overCharge + damageTime)
        {
            if (beamtimer > overCharge)
            {
                // Surface particles appear on every other frame of the damage window, and only
                // when a ray hit an object with a SurfaceBrain.
                if (explosions % 2 == 0 && hitSurface != null)
                {
                    DPrtcls.Spawn(DPrtcls.Type.surfaceexplosion, b.position + dir * (length + 0.5f), b.scon, hitSurface.surfacenormal);
                }

                if (explosions == 0)
                {
                    // Only the first damage frame sets off the Bullet explosion, recoil, sound and
                    // flare; the last argument is true when no SurfaceBrain was hit.
                    b.Explode(dir * 3, dir * length, hitSurface == null);
                    b.gun.PushBack(1f);
                    b.gun.PushPlayer(3.5f);
                    b.gun.item.sfx.LaserBulletBoom();
                    b.gun.MuzzleFlare();
                }
                explosions++;

                b.lights.Push(0.01f);
                b.scon.flicker.alpha = 1f;
                b.scon.flicker.UpdateColors();
                // Thickness approaches 4×thicknesstarget, i.e. 0.4, at 24×deltaTime per frame.
                thickness = Mathf.Lerp(thickness, thicknesstarget * 4, 24 * Time.deltaTime);

                Vector2 position = transform.position;
                // Hits are checked along two lines half the current thickness either side of
                // centre, so a wider beam covers more.
                Vector2 radiusSpread = new Vector2(-dir.y, dir.x) * thickness * 0.5f;

                b.CheckEnemies(position + radiusSpread, dir, length);
                b.CheckEnemies(position - radiusSpread, dir, length);
            }
        }
        else
        {
            // After 0.25 seconds the beam thins toward zero and its light dims.
            thickness = Mathf.Lerp(thickness, 0, 24 * Time.deltaTime);
            lights.Dim();
        }

        lights.SetPosition(b.position + dir * length);



        // The sprite stretches to length+0.5 and sits at half the length, spanning from the gun
        // toward the hit point.
        b.scon.SetScaleFully(thickness, length + 0.5f);
        b.scon.SetSpritePositions(new Vector2(0, length * 0.5f));
    }

    void CalcLength()
    {
        Vector2 origin = transform.position;
        float gunOffset = 0.3f;
        // Rays start 0.3 back along the aim, but GetLengthToWall still measures lengths from the
        // gun's position.
        origin -= dir * gunOffset;

        // Cleared each frame so no earlier surface lingers; if both rays hit, the second ray's
        // surface is kept.
        hitSurface = null;
        // The rays run 0.05 either side of the aim line; the shorter result wins and the beam
        // never exceeds 30.
        length = Mathf.Min(
            GetLengthToWall(origin - new Vector2(-dir.y, dir.x) * thicknesstarget * 0.5f, dir),
            GetLengthToWall(origin + new Vector2(-dir.y, dir.x) * thicknesstarget * 0.5f, dir),
            30);
    }

    void Enemy(GameObject s)
    {
        EnemyBrain e = GameControls.EnemyIn(s);
        if (e != null)
        {
            // Both parallel checks and every frame of the window can report the same enemy, so
            // instance ids limit each one to a single hit.
            if (!enemyIds.Contains(e.GetInstanceID()))
            {
                b.EnemyHit(s, true);
                enemyIds.Add(e.GetInstanceID());
                b.interuptEnemyDamage = true;
            }
        }
        else if (s.name == "RobotKingHitbox")
        {
            if (!enemyIds.Contains(s.GetInstanceID()))
            {
                b.EnemyHit(s, true);
                enemyIds.Add(s.GetInstanceID());
                b.interuptEnemyDamage = true;
            }
        }
        else if(s.CompareTag(BigBossHitbox.BOSSTAG))
        {
            if (!enemyIds.Contains(s.GetInstanceID()))
            {
                s.GetComponent<BigBossHitbox>().Hit(b);
                enemyIds.Add(s.GetInstanceID());
            }
        }
        else
        {
            // Other objects with LifeShit are hurt on every report, without the id check.
            LifeShit l = s.GetComponent<LifeShit>();
            if (l != null)
            {
                l.Hurt(dir);
            }
        }
    }

    float GetLengthToWall(Vector2 pos, Vector2 dir)
    {
        // A ray that misses counts as the full 30.
        float l = 30;
        // Rays reach 100, but the result is the distance from the beam's own position to the hit
        // point.
        RaycastHit2D hitInfo = Physics2D.Raycast(pos, dir, 100, (int)GameSettings.SETTINGS.surfacemask);
        if (hitInfo.collider)
        {
            Vector3 hit = hitInfo.point;
            l = (hit - transform.position).magnitude;
            hitSurface = hitInfo.collider.gameObject.GetComponent<SurfaceBrain>();
        }
        return l;
    }
}
