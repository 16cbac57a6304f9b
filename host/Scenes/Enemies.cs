// The prefab "Enemy": a plain enemy: body, round collider on EnemyLayer, life (one hit),
// PhysicsObject, EnemyBrain and a child sprite with a blank picture.
// Scene "enemies": the plain ground with the player, the colour scheme, eight plain enemies in a
// row to the player's right (woken by the EnemyOffscreenManager once on screen) and spikes to the
// left. A host-side tracer writes the enemies left whenever that changes.
using UnityEngine;

public static partial class Scenes
{
    public const int EnemyLayer = 10;

    public static GameObject EnemyPrefab()
    {
        GameObject e;
        if (Prefabs.TryGetValue("Enemy", out e)) return e;
        e = Prefab("Enemy", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(LifeShit),
            typeof(PhysicsObject), typeof(EnemyBrain));
        e.layer = EnemyLayer;
        e.GetComponent<CircleCollider2D>().radius = 0.4f;
        e.GetComponent<Rigidbody2D>().gravityScale = 3f;
        GameObject sprite = Obj("Sprite", e.transform, typeof(SpriteRenderer), typeof(SCON));
        sprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("enemy");
        return e;
    }

    static void Enemies()
    {
        Obj("ColorScheme", null, typeof(ColorSchemeManager));
        Obj("GameControls", null, typeof(GameControls));
        Ground();

        for (int i = 0; i < 8; i++)
        {
            GameObject e = Object.Instantiate(EnemyPrefab());
            e.name = "Enemy" + i;
            e.transform.position = new Vector3(4f + i * 1.5f, 0.4f, 0f);
        }
        Obj("EnemyOffscreenManager", null, typeof(EnemyOffscreenManager));

        GameObject spikes = Obj("Spikes", null, typeof(Spikes));
        spikes.transform.position = new Vector3(-10f, 0.5f, 0f);

        Obj("StatsTracer", null, typeof(StatsTracer));
    }

    // Spikes: hurt the player who stands within a unit of them, from below, so a wrecked player
    // lands on them again.
    class Spikes : MonoBehaviour
    {
        void Update()
        {
            Player p = GameControls.player;
            if ((p.POSITION - (Vector2)transform.position).magnitude < 1f)
                p.Hurt(Vector2.up);
        }
    }

    // Traces the enemies left whenever that changes.
    class StatsTracer : MonoBehaviour
    {
        string last;

        void LateUpdate()
        {
            string line = "enemies " + Object.FindObjectsOfType<EnemyBrain>().Length;
            if (line != last)
                Engine.Trace(line);
            last = line;
        }
    }
}
