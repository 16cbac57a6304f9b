// The level scenes' common part, Level: the camera with CAM and CameraBrain, GameControls, the
// settings, the pause menu (back resumes, exit to menu leaves the run) and the popup line on the
// interface canvas, the StateSaver that makes and keeps the player, and the level object that
// holds the level's script. Also the door snake that levels spawn for their exit and their entry
// butthole, the scene "LevelLoader" (the main menu's start button: a new game), and a plain level
// for the run's levels that no script builds: a floor with the entry at its left and the exit at
// its right.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // Of the levels the run loads, those that no level script builds are plain: the fourth world's
    // and limbo, where a death leads.
    static void RegisterLevels()
    {
        Engine.RegisterScene("LevelLoader", LevelLoader);
        Engine.RegisterScene("FartWorld", PlainLevel);
        Engine.RegisterScene("LimboMerchant", PlainLevel);
    }

    // Every level scene's objects; the level object, holding script, is handed back.
    public static GameObject Level(params Type[] script)
    {
        MainCamera(typeof(Camera), typeof(CAM), typeof(CameraBrain));

        GameObject settings = Obj("Settings", null, typeof(GameSettings), typeof(LevelSettings));
        settings.GetComponent<GameSettings>().surfacemask = 1 << SurfaceLayer;
        GameControls god = Obj("GameControls", null, typeof(GameControls)).GetComponent<GameControls>();

        GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        Menu pause = MenuObj("Pause", canvas.transform);
        // Active from the start, as a menu that pauses its scene is: it listens for Cancel.
        pause.active = true;
        MenuButton(pause, "back").onPressed.AddListener(god.ResumeGame);
        MenuButton(pause, "exit to menu").onPressed.AddListener(MenuFunctions.EXITTOMENU);
        Obj("Popup", canvas.transform, typeof(RectTransform), typeof(Text), typeof(PopupText));

        // Kept with the run: its colour scheme and its combo go on from level to level.
        GameObject saver = Obj("StateSaver", null, typeof(ColorSchemeManager), typeof(ComboCounter), typeof(StateSaver));
        saver.GetComponent<StateSaver>().pre_player = PrePlayer();
        Obj("FlowTracer", null, typeof(FlowTracer));
        ScoreParts();
        // The input prompt bubble (its button sprite a child) that the level's scripts show.
        GameObject prompt = Obj("InputPrompt", null, typeof(InputPrompt));
        Obj("Button", prompt.transform, typeof(SpriteRenderer), typeof(SCON));
        CheatParts();
        return Obj("Level", null, script);
    }

    // Scene "LevelLoader": its StateSaver makes the player (afresh after a wipe), then a new game.
    static void LevelLoader()
    {
        Level();
        UnityEngine.Object.FindObjectOfType<GameControls>().newGameOnStart = true;
    }

    // A level that no script builds: a floor 40 long, the entry and the exit 30 apart.
    static void PlainLevel()
    {
        Level();
        GameObject floor = Obj("Floor", null, typeof(BoxCollider2D), typeof(SurfaceBrain));
        floor.layer = SurfaceLayer;
        floor.transform.position = new Vector3(15f, -2f, 0f);
        floor.GetComponent<BoxCollider2D>().size = new Vector2(40f, 4f);
        Door(new Vector2(0f, 2f), null);
        Door(new Vector2(30f, 0.5f), "none");
        Obj("Tracer", null, typeof(MotionTracer));
    }

    // A door snake from the prefab: an exit loading level, or without one an entry butthole.
    static WorldSnakeDoorway Door(Vector2 pos, string level)
    {
        GameObject d = UnityEngine.Object.Instantiate(DoorPrefab());
        d.transform.position = pos;
        WorldSnakeDoorway door = d.GetComponent<WorldSnakeDoorway>();
        door.leveltoload = level;
        if (level == null) door.TurnIntoButt();
        return door;
    }

    // The door snake that levels spawn (DressingSpawner.SpawnEndDoor and SpawnButthole).
    public static GameObject DoorPrefab()
    {
        GameObject d;
        if (Prefabs.TryGetValue("WorldSnakeDoorway", out d)) return d;
        d = Prefab("WorldSnakeDoorway", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(LifeShit),
            typeof(PlatformerBrain), typeof(GetCollisionRotation), typeof(WorldSnakeDoorway));
        GameObject sprite = Obj("Sprite", d.transform, typeof(SpriteRenderer), typeof(SCON));
        sprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bigsprites2");
        return d;
    }

    // Traces the run's moments that leave no text: the player held in and dropping from the
    // entry, a cinematic starting, the player swallowed (its scale gone to zero there), and the
    // player wrecked, up again or dead (with the enemy beside it).
    class FlowTracer : MonoBehaviour
    {
        bool stuck, cinematic, swallowed, wrecked, dead;

        void LateUpdate()
        {
            Player p = GameControls.player;
            if (p == null) return;
            Vector2 at = p.POSITION;
            string where = " at " + at.x.ToString("0.0") + " " + at.y.ToString("0.0");
            if (ButtHoleEntry.STUCKINABUTT != stuck)
            {
                stuck = ButtHoleEntry.STUCKINABUTT;
                Engine.Trace(stuck ? "player held in the entry" + where : "player drops out of the entry" + where);
            }
            if (GameControls.CINEMATIC && !cinematic)
                Engine.Trace("cinematic starts, player" + where);
            cinematic = GameControls.CINEMATIC;
            if (cinematic && p.transform.localScale.x == 0f && !swallowed)
                Engine.Trace("player swallowed" + where);
            swallowed = cinematic && p.transform.localScale.x == 0f;
            if (p.WRECKED != wrecked || p.life.DEAD != dead)
                Engine.Trace((p.life.DEAD ? "player dead" : p.WRECKED ? "player wrecked" : "player up") + where + Nearest(at));
            wrecked = p.WRECKED;
            dead = p.life.DEAD;
        }

        // The enemy nearest to the player, when one is within 2 units.
        static string Nearest(Vector2 at)
        {
            EnemyBrain near = null;
            foreach (EnemyBrain e in FindObjectsOfType<EnemyBrain>())
                if ((e.POSITION - at).magnitude < 2f && (near == null || (e.POSITION - at).magnitude < (near.POSITION - at).magnitude))
                    near = e;
            return near == null ? "" : ", beside " + near.name;
        }
    }
}
