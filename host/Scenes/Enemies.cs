// The prefab "Enemy": a plain enemy: body, round collider on EnemyLayer, life (one hit),
// PhysicsObject, EnemyBrain and a child sprite with a blank picture.
// Scene "enemies": the plain ground with the player (and its DeathEffect), the run's StateSaver
// (with the colour scheme and its ComboCounter), the item spawner, a dressing spawner with the loot (a
// fifth kill drops a rune), a rifle at the player's feet, three runes behind it, eight plain
// enemies in a row to the player's right (woken by the EnemyOffscreenManager once on screen) and
// the HUD's streak skull. A host-side tracer writes its kills, combo, score and runes, the time
// scale and black and white whenever one changes, each ComboTierSkull, and the run's stats once the
// player has died.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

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
        // The ground holds the run's tracker, with its combo and the colour scheme.
        Ground();
        Player player = Object.FindObjectOfType<Player>();
        if (player.GetComponent<DeathEffect>() == null)
            player.gameObject.AddComponent<DeathEffect>();
        // The rifle's unlock goes through the item spawner.
        ItemSpawner();
        DressLoot(Obj("Dressing", null, typeof(DressingSpawner)).GetComponent<DressingSpawner>());
        // A loose item is thrown off forward at its start: the rifle starts a unit behind the player.
        Object.Instantiate(Prefabs["rifle"]).transform.position = new Vector3(-1f, 0.3f, 0f);

        for (int i = 0; i < 8; i++)
        {
            GameObject e = Object.Instantiate(EnemyPrefab());
            e.name = "Enemy" + i;
            e.transform.position = new Vector3(3f + i * 0.8f, 0.4f, 0f);
        }
        Obj("EnemyOffscreenManager", null, typeof(EnemyOffscreenManager));

        // Runes to pick up behind the rifle: a kill scores only with runes.
        for (int i = 0; i < 3; i++)
            Object.Instantiate(PreRune()).transform.position = new Vector3(-4f - i, 0.3f, 0f);

        GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        GameObject skull = Obj("StreakSkull", canvas.transform, typeof(RectTransform), typeof(HUDStreakSkull));
        Obj("Text", skull.transform, typeof(RectTransform), typeof(Text));

        Obj("StatsTracer", null, typeof(StatsTracer));
    }

    // Traces kills, combo, score, runes, the time scale and black and white whenever one changes,
    // each ComboTierSkull made, and the run's stats (StateSaver.STATSSTRING) once the player has died.
    class StatsTracer : MonoBehaviour
    {
        string last;
        bool dead;
        HashSet<ComboTierSkull> skulls = new HashSet<ComboTierSkull>();

        void LateUpdate()
        {
            StateSaver s = StateSaver.inst;
            string line = "kills " + s.killcount + "/" + s.enemycount + ", combo " + StateSaver.COMBO.CURRENT
                + " tier " + StateSaver.COMBO.TIER + ", score " + StateSaver.SCORE_INT + ", runes "
                + StateSaver.RUNECOUNT + ", timeScale " + Time.timeScale.ToString("0.0")
                + (LevelSettings.SETTINGS.blackAndWhite ? ", black and white" : "");
            if (line != last)
                Engine.Trace(line);
            last = line;
            foreach (ComboTierSkull c in FindObjectsOfType<ComboTierSkull>())
                if (skulls.Add(c))
                    Engine.Trace("ComboTierSkull made at combo tier " + StateSaver.COMBO.TIER);
            if (!dead && GameControls.player.life.DEAD)
                Engine.Trace(StateSaver.STATSSTRING.Trim().Replace("\n", "; "));
            dead = GameControls.player.life.DEAD;
        }
    }
}
