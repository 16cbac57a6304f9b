// The generated levels' scenes, one under each level script's name (and under the names the files
// load them by: "CaveSpecial" is CaveSecret, "RobotLands" is RobotLandsTest): the common level
// scene (Level) whose level object holds the level kit beside the script (LevelChunks,
// LevelBuilder, DressingSpawner, LevelGenHelper, RoomDecorator), the dressing's prefabs (blank
// art: each enemy kind is a plain enemy under its own name), Hellven's water and EditorTile's
// tile. Loaded by name outside a run (DIFFICULTY 0), a level plays at difficulty 1. A host-side
// tracer writes, once the level is built, its size, ground, doors and what was put where; the
// player's tracer (MotionTracer) follows.
using System;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterLevelScripts()
    {
        LevelScene("Cave", typeof(Cave));
        LevelScene("CaveIntro", typeof(CaveIntro));
        LevelScene("CaveSecret", typeof(CaveSecret));
        LevelScene("CaveSpecial", typeof(CaveSecret));
        LevelScene("ChickenLegsIntro", typeof(ChickenLegsIntro));
        LevelScene("CinematicLevel", typeof(CinematicLevel));
        LevelScene("Corridor", typeof(Corridor));
        LevelScene("DevLevel", typeof(DevLevel));
        LevelScene("DownWorld", typeof(DownWorld));
        LevelScene("DownWorldCorridor", typeof(DownWorldCorridor));
        LevelScene("DownWorldIntro", typeof(DownWorldIntro));
        LevelScene("DownWorldSpecial", typeof(DownWorldSpecial));
        LevelScene("EditorTile", typeof(EditorTile));
        LevelScene("FloorIsLava", typeof(FloorIsLava));
        LevelScene("GhostLevel", typeof(GhostLevel));
        LevelScene("Hellven", typeof(Hellven));
        LevelScene("RobotLandsTest", typeof(RobotLandsTest));
        LevelScene("RobotLands", typeof(RobotLandsTest));
        LevelScene("SallysButtRoom", typeof(SallysButtRoom));
    }

    static void LevelScene(string name, Type script)
    {
        Engine.RegisterScene(name, () => GeneratedLevel(script));
    }

    // The common level scene with the level kit and the script on its level object.
    public static GameObject GeneratedLevel(Type script)
    {
        // Loaded by name outside a run, a level plays as its world's first.
        if (CurrentLevelCounter.DIFFICULTY == 0)
            CurrentLevelCounter.DIFFICULTY = 1;
        GameObject level = Level(typeof(LevelChunks), typeof(LevelBuilder), typeof(DressingSpawner),
            typeof(LevelGenHelper), typeof(RoomDecorator), script);
        LevelKit(level);
        if (script == typeof(Hellven))
        {
            GameObject water = Obj("Water", null, typeof(WaterBody));
            water.transform.position = new Vector3(60f, 20f, 0f);
            water.transform.localScale = new Vector3(280f, 240f, 1f);
            level.GetComponent<Hellven>().water = water.GetComponent<WaterBody>();
        }
        if (script == typeof(EditorTile))
        {
            Obj("Sprite", level.transform, typeof(SpriteRenderer));
        }
        Obj("LevelTracer", null, typeof(LevelTracer));
        Obj("Tracer", null, typeof(MotionTracer));
        return level;
    }

    // The dressing's prefabs.
    // The level object's dressing prefabs, the item spawner and the room decorator's altars.
    static void LevelKit(GameObject level)
    {
        Dress(level.GetComponent<DressingSpawner>());
        ItemSpawner();
        RoomDecorator rd = level.GetComponent<RoomDecorator>();
        rd.headTomb = PreAltar("headtomb");
        rd.gunAltar = PreAltar("gunaltar");
        rd.backPackRack = PreAltar("backpackrack");
    }

    static void Dress(DressingSpawner d)
    {
        d.door = DoorPrefab();
        DressLoot(d);
        d.flowerball = FlowerBallPrefab();
        d.explosion = ExplosionPrefab();
        d.goblin = EnemyKind("goblin", true);
        d.mole = EnemyKind("mole", true);
        d.devilball = EnemyKind("devilball", true);
        d.devilrunner = EnemyKind("devilrunner", true);
        d.ballerbot = EnemyKind("ballerbot", true);
        d.robotwalker = EnemyKind("robotwalker", true);
        d.bat = EnemyKind("bat", false);
        d.dropper = EnemyKind("dropper", false);
        d.ghost = EnemyKind("ghost", false);
        d.bigCloud = EnemyKind("bigCloud", false);
        d.bitefly = EnemyKind("bitefly", false);
        d.boxbot = EnemyKind("boxbot", false);
        d.fatbug = EnemyKind("fatbug", false);
        d.fish = EnemyKind("fish", false);
        d.slug = EnemyKind("slug", false);
        d.wallcanon = EnemyKind("wallcanon", false);
        d.shootingturret = EnemyKind("shootingturret", false);
        d.critter = Blank("critter", typeof(CritterBehaviour));
        d.fakePlatform = FakePlatform();
    }

    // An enemy kind: the plain enemy's parts (EnemyPrefab) under the kind's name; flying and wall
    // kinds have no gravity.
    static GameObject EnemyKind(string name, bool walks)
    {
        GameObject e;
        if (Prefabs.TryGetValue(name, out e)) return e;
        e = Prefab(name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(LifeShit),
            typeof(PhysicsObject), typeof(EnemyBrain));
        e.layer = EnemyLayer;
        e.GetComponent<CircleCollider2D>().radius = 0.4f;
        e.GetComponent<Rigidbody2D>().gravityScale = walks ? 3f : 0f;
        GameObject sprite = Obj("Sprite", e.transform, typeof(SpriteRenderer), typeof(SCON));
        sprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
        return e;
    }

    // A prefab of a blank sprite and the given parts.
    static GameObject Blank(string name, params Type[] parts)
    {
        GameObject g;
        if (Prefabs.TryGetValue(name, out g)) return g;
        g = Prefab(name, typeof(SpriteRenderer));
        foreach (Type t in parts) g.AddComponent(t);
        g.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(name);
        return g;
    }

    // A platform in the air: a short piece of ground on the surface layer.
    static GameObject FakePlatform()
    {
        GameObject g;
        if (Prefabs.TryGetValue("fakePlatform", out g)) return g;
        g = Blank("fakePlatform", typeof(BoxCollider2D), typeof(SurfaceBrain));
        g.layer = SurfaceLayer;
        g.GetComponent<BoxCollider2D>().size = new Vector2(2f, 0.5f);
        return g;
    }

    // Traces, once the level is built, its size and ground, its doors and what was put where.
    class LevelTracer : MonoBehaviour
    {
        bool done;

        void LateUpdate()
        {
            if (done) return;
            done = true;
            LevelChunks lc = FindObjectOfType<LevelChunks>();
            int ground = FindObjectsOfType<SurfaceVisuals>().Length;
            Engine.Trace("level " + Engine.ActiveScene + ": cells " + lc.LevelLeft + ".." + lc.LevelRight + " by "
                + lc.LevelFloor + ".." + lc.LevelCeiling + ", " + ground + " pieces of ground, "
                + lc.GroundPositions().Count + " ground, " + lc.WallPositions().Count + " wall and "
                + lc.AirPositions().Count + " air cells");
            foreach (GameObject go in Engine.Roots(false))
            {
                if (!go.name.EndsWith("(Clone)")) continue;
                WorldSnakeDoorway door = go.GetComponent<WorldSnakeDoorway>();
                string what = door == null ? "" : door.isbutt ? " (entry)" : " (exit to " + door.leveltoload + ")";
                Engine.Trace(go.name + what + " at " + At(go.transform.position));
            }
        }

        static string At(Vector2 p)
        {
            return p.x.ToString("0.0") + " " + p.y.ToString("0.0");
        }
    }
}
