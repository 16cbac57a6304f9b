// The boss levels' scenes and the flower balls.
// "CaveBossLevel": the generated level's scene (GeneratedLevel) with CaveBossLevel, its boss prefab
// ("CaveBoss": a big floating enemy of eight hits) and the EnemySpawnBrain it feeds as bosses fall.
// "DownWorldBoss": the same with DownWorldBoss, the scene's three ChaserSnakes waiting above the
// start, out of view (no level code places them: the level finds them), and SnakeBossAmbience. A
// snake's body is a trigger: it hurts by touch and takes shots, but shoves nothing.
// The prefab "flowerball" (FlowerBall on a PhysicsObject, with its lights), which the levels'
// dressing hands out. Scene "flowers": the plain ground with the player and an IntroLevel whose
// flower field holds a row of flower balls.
// Host-side tracers write the bosses and snakes left, the chase and its release, the exits opening
// and closing and the time scale; and the flower balls floating and popping.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    static void RegisterBosses()
    {
        Engine.RegisterScene("CaveBossLevel", CaveBossScene);
        Engine.RegisterScene("DownWorldBoss", DownWorldBossScene);
        Engine.RegisterScene("flowers", Flowers);
    }

    static void CaveBossScene()
    {
        GameObject level = GeneratedLevel(typeof(CaveBossLevel));
        level.GetComponent<CaveBossLevel>().bossprefab = CaveBossPrefab();
        Obj("EnemySpawnBrain", null, typeof(EnemySpawnBrain));
        Obj("BossTracer", null, typeof(BossTracer));
    }

    static void DownWorldBossScene()
    {
        GameObject level = GeneratedLevel(typeof(DownWorldBoss));
        level.GetComponent<DressingSpawner>().flowerball = FlowerBallPrefab();
        for (int i = 0; i < 3; i++)
        {
            GameObject s = Obj("ChaserSnake" + i, null, typeof(Rigidbody2D), typeof(CircleCollider2D),
                typeof(LifeShit), typeof(BigBossHitbox), typeof(ChaserSnake));
            s.layer = EnemyLayer;
            s.transform.position = new Vector3(-6f + i * 6f, 30f + i * 4f, 0f);
            s.GetComponent<Rigidbody2D>().isKinematic = true;
            s.GetComponent<CircleCollider2D>().radius = 0.8f;
            s.GetComponent<CircleCollider2D>().isTrigger = true;
            Health(s.GetComponent<LifeShit>(), 10);
            Obj("Sprite", s.transform, typeof(SpriteRenderer), typeof(SCON));
        }
        Obj("SnakeBossAmbience", null, typeof(SnakeBossAmbience));
        Obj("BossTracer", null, typeof(BossTracer));
    }

    static void Flowers()
    {
        Ground();
        IntroLevel field = Obj("IntroLevel", null, typeof(IntroLevel)).GetComponent<IntroLevel>();
        field.flowerStart = 3f;
        field.flowerEnd = 13f;
        for (int i = 0; i < 5; i++)
            Object.Instantiate(FlowerBallPrefab(), new Vector3(4f + i * 2f, 0.5f, 0f), Quaternion.identity);
        Obj("FlowerTracer", null, typeof(FlowerTracer));
    }

    static GameObject CaveBossPrefab()
    {
        GameObject b;
        if (Prefabs.TryGetValue("CaveBoss", out b)) return b;
        b = Prefab("CaveBoss", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(LifeShit),
            typeof(PhysicsObject), typeof(EnemyBrain), typeof(CaveBoss));
        b.layer = EnemyLayer;
        b.GetComponent<CircleCollider2D>().radius = 1f;
        b.GetComponent<Rigidbody2D>().gravityScale = 0f;
        Health(b.GetComponent<LifeShit>(), 8);
        Obj("Sprite", b.transform, typeof(SpriteRenderer), typeof(SCON)).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("caveboss");
        return b;
    }

    public static GameObject FlowerBallPrefab()
    {
        GameObject f;
        if (Prefabs.TryGetValue("flowerball", out f)) return f;
        f = Prefab("flowerball", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(PhysicsObject),
            typeof(LightCreator), typeof(FlowerBall));
        f.GetComponent<CircleCollider2D>().radius = 0.4f;
        Obj("Sprite", f.transform, typeof(SpriteRenderer), typeof(SCON)).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("flowerball");
        return f;
    }

    static void Health(LifeShit life, int health)
    {
        life.SetHealth(health);
        life.health = health;
    }

    // Every 10 frames the live bosses' and snakes' places and health, when changed. Bosses and snakes left,
    // the snakes chasing and staying above, each exit's state, the time scale.
    class BossTracer : MonoBehaviour
    {
        string last, lastAt;

        void LateUpdate()
        {
            int bosses = 0, snakes = 0, chasing = 0, above = 0;
            string at = "";
            foreach (CaveBoss b in FindObjectsOfType<CaveBoss>())
                if (!b.enemy.life.DEAD)
                {
                    bosses++;
                    at += " " + b.enemy.POSITION.x.ToString("0.0") + " " + b.enemy.POSITION.y.ToString("0.0") + " (" + b.enemy.life.health + "),";
                }
            foreach (ChaserSnake s in FindObjectsOfType<ChaserSnake>())
            {
                snakes++;
                if (s.chaseStarted) chasing++;
                if (s.stayAbove) above++;
                at += " snake " + s.transform.position.x.ToString("0.0") + " " + s.transform.position.y.ToString("0.0") + " (" + s.GetComponent<LifeShit>().health + "),";
            }
            if (Engine.Frame % 10 == 0 && at != lastAt && at != "") Engine.Trace("bosses at" + at.TrimEnd(','));
            if (Engine.Frame % 10 == 0) lastAt = at;
            string exits = "";
            foreach (WorldSnakeDoorway d in FindObjectsOfType<WorldSnakeDoorway>())
                if (!d.isbutt) exits += d.allowEntry ? " open" : " shut";
            string line = "bosses " + bosses + ", snakes " + snakes + " (" + chasing + " chasing, " + above
                + " staying above), exit" + exits + ", time x" + Time.timeScale.ToString("0.###");
            if (line != last) Engine.Trace(line);
            last = line;
        }
    }

    // Each flower ball starting to float and popping, and the player's upward speed at the pop.
    class FlowerTracer : MonoBehaviour
    {
        static readonly FieldInfo Floating = typeof(FlowerBall).GetField("floating", BindingFlags.NonPublic | BindingFlags.Instance);
        Dictionary<FlowerBall, bool> was = new Dictionary<FlowerBall, bool>();

        void LateUpdate()
        {
            foreach (FlowerBall b in FindObjectsOfType<FlowerBall>())
            {
                bool now = (bool)Floating.GetValue(b), before;
                Vector2 at = b.transform.position;
                if (was.TryGetValue(b, out before) && now != before)
                    Engine.Trace("flower ball " + (now ? "floats from " : "pops, back at ") + at.x.ToString("0.0") + " " + at.y.ToString("0.0")
                        + (now ? "" : ", player's speed up " + GameControls.player.plat.VELOCITY.y.ToString("0.0")));
                was[b] = now;
            }
        }
    }
}
