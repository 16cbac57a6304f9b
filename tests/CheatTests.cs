using UnityEngine;
using Xunit;

public class CheatTests
{
    // A level loaded by name (in the editor or not), the player out of the entry and standing.
    static Runner Level(string scene = "Cave", bool editor = false)
    {
        GameControls.godmode = DebugControls.debugGodMode = false;
        Runner r = new Runner(TestSetup.NewDataDir(), 0, editor);
        r.Load(scene);
        r.Step(30);
        r.Step(2, KeyCode.RightArrow);
        r.Step(30);
        return r;
    }

    // One symbol of cheat input: a button tapped, or an arrow held until the keyboard axis passes
    // the stick's threshold, then let go until it falls back.
    static void Enter(Runner r, params KeyCode[] keys)
    {
        foreach (KeyCode k in keys)
        {
            bool arrow = k >= KeyCode.UpArrow && k <= KeyCode.LeftArrow;
            r.Step(arrow ? 16 : 1, k);
            r.Step(arrow ? 12 : 2);
        }
    }

    static void Press(Runner r, KeyCode key)
    {
        r.Step(1, key);
        r.Step(2);
    }

    static void DebuggingOn(Runner r)
    {
        r.Step(1, KeyCode.Tab);
        r.Step(1, KeyCode.Tab, KeyCode.L);
        r.Step(1);
    }

    static int Captions()
    {
        return Object.FindObjectsOfType<SpeakingInstanceBrain>().Length;
    }

    // The player puts on an item spawned at its feet, ready to be taken (as the debug keys spawn them).
    static void PutOn(Runner r, string prefab)
    {
        PlayerItemSpawner.Spawn(GameControls.player.POSITION, Scenes.Prefabs[prefab]).GetComponent<CarryItem>().pickupCD.Stop();
        r.Step(10);
    }

    [Fact]
    public void ACodeMadeWithCreateCodeFiresWhenEnteredAlsoAfterStrayPresses()
    {
        Runner r = Level();
        CheatBrain.CreateCode("FLOATY", "^", "v", "B", "A");
        Enter(r, KeyCode.X, KeyCode.UpArrow, KeyCode.Z);
        Assert.Equal("B^A", CheatBrain.CODE);
        Enter(r, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.X, KeyCode.Z);
        Assert.Equal(1.5f, GameControls.player.plat.weight);
        Assert.Equal("", CheatBrain.CODE);
        Assert.True(r.Traced("CHEAT CODE ACTIVATED:\nFLOATY"));
    }

    [Fact]
    public void InputIsWipedAfterASecondWithoutPresses()
    {
        Runner r = Level();
        CheatBrain.CreateCode("FLOATY", "^", "v", "B", "A");
        Enter(r, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.X);
        r.Step(55);
        Assert.Equal("^vB", CheatBrain.CODE);
        r.Step(10);
        Assert.Equal("", CheatBrain.CODE);
        Enter(r, KeyCode.Z);
        Assert.Equal("A", CheatBrain.CODE);
        Assert.NotEqual(1.5f, GameControls.player.plat.weight);
    }

    // Unkillable: hits do nothing and the player flickers in random colours. The size cheats: the
    // other one brings the player back to normal. Skip level: to the level's last cell.
    [Fact]
    public void UnkillableSizesAndSkipLevelChangeThePlayer()
    {
        Runner r = Level();
        Player p = GameControls.player;
        CheatCodes cheats = r.Find<CheatCodes>();
        cheats.ActivateCode("UNKILLABLE");
        Assert.Equal(FlickeringColor.GameColors.RANDOM, p.scon.FLICKER.myColor);
        p.Hurt(Vector2.right);
        r.Step(90);
        p.Hurt(Vector2.right);
        Assert.False(p.WRECKED || p.life.DEAD);

        cheats.ActivateCode("MINIMINIMINIMINI");
        Assert.Equal(new Vector2(0.7f, 0.55f), p.scon.scalebase);
        cheats.ActivateCode("BIGBIGBIGBIG");
        Assert.Equal(Vector2.one, p.scon.scalebase);
        Assert.True(r.Traced("CHEAT CODE ACTIVATED:\nBACK TO NORMAL!"));
        cheats.ActivateCode("BIGBIGBIGBIG");
        Assert.Equal(new Vector2(1.3f, 1.45f), p.scon.scalebase);
        cheats.ActivateCode("MINIMINIMINIMINI");
        Assert.Equal(Vector2.one, p.scon.scalebase);

        cheats.ActivateCode("SKIP LEVEL");
        Assert.Equal(r.Find<LevelChunks>().LastCellPosition, p.POSITION);
        Assert.Equal(6, Captions());
    }

    // Pajjama mode wants a head, infinite ammo a gun, skip level a generated level (a plain level
    // has none): without them nothing changes and nothing is announced.
    [Fact]
    public void CheatsRefuseWithoutWhatTheyNeedAndWorkWithIt()
    {
        Runner r = Level("FartWorld");
        Player p = GameControls.player;
        CheatCodes cheats = r.Find<CheatCodes>();
        Vector2 at = p.POSITION;
        cheats.ActivateCode("PAJJAMA MODE");
        cheats.ActivateCode("@INFINITE_AMMO");
        cheats.ActivateCode("SKIP LEVEL");
        Assert.False(CheatBrain.PAJJAMAMODE);
        Assert.True(GameSettings.SETTINGS.screenshake);
        Assert.Equal(at, p.POSITION);
        Assert.Equal(0, Captions());

        r = Level();
        p = GameControls.player;
        cheats = r.Find<CheatCodes>();
        cheats.ActivateCode("PAJJAMA MODE");
        cheats.ActivateCode("@INFINITE_AMMO");
        Assert.False(CheatBrain.PAJJAMAMODE);
        Assert.Equal(0, Captions());
        PutOn(r, "skullhead");
        PutOn(r, "rifle");
        cheats.ActivateCode("PAJJAMA MODE");
        cheats.ActivateCode("@INFINITE_AMMO");
        Assert.True(CheatBrain.PAJJAMAMODE);
        Assert.False(GameSettings.SETTINGS.screenshake);
        int ammo = p.gun.AMMO;
        r.Step(20);
        r.Step(1, KeyCode.X);
        r.Step(2);
        Assert.NotNull(r.Find<Bullet>());
        Assert.Equal(ammo, p.gun.AMMO);
        Assert.Equal(2, Captions());
    }

    // Tab and L turn debugging on only in the editor; turned off again, the cheating flag stays and
    // the score shown at death is "###CHEATER###".
    [Fact]
    public void TabAndLTurnDebuggingOnOnlyInTheEditorAndMarkTheRunAsCheating()
    {
        Runner r = Level();
        DebuggingOn(r);
        Press(r, KeyCode.N);
        Assert.False(GameControls.DEBUGGING || DebugControls.CHEATING);
        Assert.Equal(0, StateSaver.inst.killcount);

        r = Level("Cave", true);
        Press(r, KeyCode.L);
        Assert.False(GameControls.DEBUGGING);
        DebuggingOn(r);
        Assert.True(GameControls.DEBUGGING && DebugControls.CHEATING);
        DebuggingOn(r);
        Assert.False(GameControls.DEBUGGING);
        Assert.True(DebugControls.CHEATING);
        GameControls.player.Hurt(Vector2.right);
        r.Step(90);
        GameControls.player.Hurt(Vector2.right);
        for (int i = 0; i < 600 && !ScoreMenu.ScoreShowing; i++)
            r.Step();
        r.Step(5);
        Assert.True(r.Traced("###CHEATER###"));
    }

    // N counts a kill, K hurts the player, B drops a rune (and a heart for a head, ammo for a gun),
    // J toggles god mode, Q pops a speech bubble, 1 and 2 zoom out and in.
    [Fact]
    public void DebugKeysKillHurtDropGoodiesAndToggleGodMode()
    {
        Runner r = Level("Cave", true);
        Player p = GameControls.player;
        DebuggingOn(r);
        Press(r, KeyCode.N);
        Assert.Equal(1, StateSaver.inst.killcount);
        Press(r, KeyCode.K);
        Assert.True(p.WRECKED);
        r.Step(120);
        PutOn(r, "rifle");
        p.gun.AMMO = 0;
        Press(r, KeyCode.B);
        r.Step(60);
        Assert.Equal(1, StateSaver.RUNECOUNT);
        Assert.True(p.gun.AMMO > 0);
        Press(r, KeyCode.J);
        Assert.True(GameControls.godmode && DebugControls.debugGodMode);
        Press(r, KeyCode.J);
        Assert.False(GameControls.godmode || DebugControls.debugGodMode);
        Press(r, KeyCode.Q);
        Assert.NotNull(r.Find<SpeechSubjectBubble>());
        CameraBrain cam = r.Find<CameraBrain>();
        float zoom = cam.ZOOMTARGET;
        r.Step(30, KeyCode.Alpha1);
        Assert.Equal(zoom + 2f, cam.ZOOMTARGET, 1);
        r.Step(30, KeyCode.Alpha2);
        Assert.Equal(zoom, cam.ZOOMTARGET, 1);
    }

    // O swaps the player's gear for a random set; P drops every head, gun and backpack.
    [Fact]
    public void DebugKeysRerollTheGearAndDropEveryItem()
    {
        Runner r = Level("Cave", true);
        Player p = GameControls.player;
        DebuggingOn(r);
        PutOn(r, "skullhead");
        PlayerHead head = p.head;
        Assert.NotNull(head);
        Press(r, KeyCode.O);
        r.Step(10);
        Assert.True(head == null);
        Assert.True(p.HASHEAD && p.HASGUN && p.HASBACKPACK);
        int before = Object.FindObjectsOfType<CarryItem>().Length;
        Press(r, KeyCode.P);
        PlayerItemSpawner items = r.Find<PlayerItemSpawner>();
        Assert.Equal(before + items.lockedheads.Count + items.lockedguns.Count + items.lockedbackpacks.Count, Object.FindObjectsOfType<CarryItem>().Length);
    }

    // E puts the player at the open exit door, R loads the level again, 9 wipes the run and starts
    // a new one.
    [Fact]
    public void DebugKeysSkipToTheDoorRestartAndWipe()
    {
        Runner r = Level("Cave", true);
        DebuggingOn(r);
        WorldSnakeDoorway exit = null;
        foreach (WorldSnakeDoorway d in Object.FindObjectsOfType<WorldSnakeDoorway>())
            if (d.allowEntry && !d.isbutt) exit = d;
        Press(r, KeyCode.E);
        Assert.True(((Vector2)exit.transform.position - GameControls.player.POSITION).magnitude < 1f);
        Assert.True(r.Traced("no doorway found."));

        GameControls god = GameControls.god;
        Press(r, KeyCode.R);
        r.Step(40);
        Assert.Equal("Cave", r.Scene);
        Assert.True(god == null);

        Player p = GameControls.player;
        DebuggingOn(r);
        Press(r, KeyCode.Alpha9);
        r.Step(120);
        Assert.True(p == null);
        Assert.NotNull(GameControls.player);
        Assert.Equal("CaveIntro", r.Scene);
    }
}
