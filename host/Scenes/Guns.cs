// The guns' prefabs and scene "guns". Each gun is a prefab named as PlayerItemSpawner hands the guns
// out (rifle, shotgun, lasergun, lightninggun, rocketgun, scythe) plus the bouncer: a loose physics
// item (PhysicsObject, CarryItem, a light) with Gun and the gun's own script, and a child sprite with
// its flickering colour. "bullet" is the bullet they all fire (Gun.pre_bullet): Bullet, hitting what
// lies on EnemyLayer, a light and a child sprite; "explosion" is the level's blast. Scene "guns":
// the colour scheme, GameControls, the plain ground with the player, the run's tracker (StateSaver),
// the item spawner, a rifle at the player's feet (the gun NAME in "guns-NAME"), an enemy ahead, the
// input prompt and the level's spawner (for the blasts); a host-side tracer writes the gun the
// player carries, each bullet fired, each blast and each change of an enemy's life.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    public static readonly string[] GunNames = { "rifle", "shotgun", "lasergun", "lightninggun", "rocketgun", "scythe", "bouncer" };
    static readonly System.Type[] GunScripts = { typeof(Rifle), typeof(Shotgun), typeof(Lasergun), typeof(LightningGun), typeof(GrenadeGun), typeof(Scythe), typeof(BouncerGun) };

    static void GunPrefabs()
    {
        if (Prefabs.ContainsKey("bullet")) return;
        GameObject bullet = Prefab("bullet", typeof(Bullet), typeof(LightCreator));
        bullet.GetComponent<Bullet>().enemymask = 1 << EnemyLayer;
        Sprite(bullet, "bullet");

        for (int i = 0; i < GunNames.Length; i++)
        {
            GameObject g = Prefab(GunNames[i], typeof(PhysicsObject), typeof(CarryItem), typeof(LightCreator), typeof(Gun), GunScripts[i]);
            g.GetComponent<Gun>().pre_bullet = bullet;
            Sprite(g, GunNames[i]);
        }
    }

    // The level's explosion (DressingSpawner.explosion, the grenade's blast): a blank picture that
    // lives half a second.
    public static GameObject ExplosionPrefab()
    {
        GameObject e;
        if (Prefabs.TryGetValue("explosion", out e)) return e;
        e = Prefab("explosion", typeof(SpriteRenderer), typeof(Blast));
        e.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("explosion");
        return e;
    }

    class Blast : MonoBehaviour
    {
        void Start()
        {
            Engine.Trace("explosion at " + V2(transform.position));
            Destroy(gameObject, 0.5f);
        }
    }

    // The child sprite of a prefab, coloured by its flicker.
    static void Sprite(GameObject prefab, string picture)
    {
        GameObject s = Obj("Sprite", prefab.transform, typeof(SpriteRenderer), typeof(SCON), typeof(FlickeringColor));
        s.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(picture);
        s.GetComponent<SCON>().flicker = s.GetComponent<FlickeringColor>();
        s.GetComponent<FlickeringColor>().myColor = FlickeringColor.GameColors.BULLET;
    }

    // Scene "guns" has the rifle; "guns-NAME" the gun of that name.
    static void RegisterGuns()
    {
        GunPrefabs();
        Engine.RegisterScene("guns", () => Guns("rifle"));
        foreach (string n in GunNames)
            Engine.RegisterScene("guns-" + n, () => Guns(n));
    }

    static void Guns(string name)
    {
        // The ground's run tracker counts the shots and reloads.
        Ground();

        // The guns' unlocks go through the item spawner: its gun list holds the six guns in its
        // order; the heads' and backpacks' slots stay empty here.
        PlayerItemSpawner items = Obj("PlayerItemSpawner", null, typeof(PlayerItemSpawner)).GetComponent<PlayerItemSpawner>();
        for (int i = 0; i < 6; i++)
            items.lockedguns.Add(Prefabs[GunNames[i]]);
        for (int i = 0; i < 7; i++)
            items.lockedheads.Add(null);
        for (int i = 0; i < 6; i++)
            items.lockedbackpacks.Add(null);

        // A loose item is thrown off forward at its start, so the gun starts a unit behind the
        // player to land at its feet.
        GameObject gun = Object.Instantiate(Prefabs[name]);
        gun.transform.position = new Vector3(-1f, 0.3f, 0f);

        GameObject enemy = Object.Instantiate(EnemyPrefab());
        enemy.name = "Enemy";
        enemy.transform.position = new Vector3(8f, 0.4f, 0f);

        // The reload prompt a refused swap shows (its button sprite a child).
        GameObject prompt = Obj("InputPrompt", null, typeof(InputPrompt));
        Obj("Button", prompt.transform, typeof(SpriteRenderer), typeof(SCON));

        // The grenade's blast comes from the level's spawner.
        Obj("DressingSpawner", null, typeof(DressingSpawner)).GetComponent<DressingSpawner>().explosion = ExplosionPrefab();

        Obj("GunTracer", null, typeof(GunTracer));
    }

    // Traces the gun the player carries when it changes, each bullet fired (its first frame) and
    // each change of an enemy's life.
    class GunTracer : MonoBehaviour
    {
        Gun gun;
        HashSet<Bullet> seen = new HashSet<Bullet>();
        Dictionary<EnemyBrain, int> lives = new Dictionary<EnemyBrain, int>();

        void LateUpdate()
        {
            Player p = GameControls.player;
            if (p != null && p.gun != gun)
            {
                gun = p.gun;
                Engine.Trace(gun == null ? "player has no gun" : "player carries " + gun.name + ", ammo " + gun.AMMO + "/" + gun.MAXAMMO);
            }
            foreach (Bullet b in FindObjectsOfType<Bullet>())
            {
                if (seen.Add(b))
                    Engine.Trace("bullet from " + V2(b.position) + " flying " + V2(b.velocity));
            }
            foreach (EnemyBrain e in FindObjectsOfType<EnemyBrain>())
            {
                int h;
                if (!lives.TryGetValue(e, out h) || h != e.life.health)
                {
                    lives[e] = e.life.health;
                    Engine.Trace(e.name + " life " + e.life.health + "/" + e.life.MAXHEALTH + (e.life.DEAD ? " dead" : ""));
                }
            }
        }
    }

    static string V2(Vector2 v)
    {
        return v.x.ToString("0.00") + " " + v.y.ToString("0.00");
    }
}
