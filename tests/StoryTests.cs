using UnityEngine;
using Xunit;

public class StoryTests
{
    static Runner Load(string scene, int frames = 30)
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load(scene);
        r.Step(frames);
        return r;
    }

    // Lying wrecked, a jump is only a hop until Sally, swimming by, is happy; then it stands the
    // player up, and upright past x = 50 the next scene loads.
    [Fact]
    public void TheIntroLetsThePlayerUpOnceSallyIsHappyAndWalkingOnLoadsTheNextScene()
    {
        Runner r = Load("IntroDrop", 80);
        Player p = GameControls.player;
        Assert.True(p.WRECKED && p.plat.GROUNDED);
        Assert.True(r.Traced("bubble question from sallyLittle"));
        Assert.False(r.Traced("bubble happy"));
        r.Step(1, KeyCode.Z);
        r.Step(5);
        Assert.True(p.WRECKED);
        Assert.True(r.Traced("bubble happy from sallyLittle"));
        r.Step(60);
        r.Step(1, KeyCode.Z);
        r.Step(5);
        Assert.False(p.WRECKED);
        r.Step(125, KeyCode.RightArrow);
        Assert.Equal("IntroDrop", r.Scene);
        // Onto the raised middle room with a jump and an air jump, and on to the last room.
        r.Step(20, KeyCode.RightArrow, KeyCode.Z);
        r.Step(4, KeyCode.RightArrow);
        r.Step(20, KeyCode.RightArrow, KeyCode.Z);
        r.Step(240, KeyCode.RightArrow);
        Assert.Equal("Intro", r.Scene);
    }

    // Past a run's last level the credits roll their lines up the screen, then the run ends in the
    // menu.
    [Fact]
    public void TheCreditsRollThenTheRunEndsInTheMenu()
    {
        Runner r = Load("LevelLoader", 60);
        SceneTransition.To("Credits");
        r.Step(60);
        Assert.Equal("Credits", r.Scene);
        Assert.NotNull(Object.FindObjectOfType<Player>());
        r.Step(1620);
        Assert.True(r.Traced("rolls off the top: thanks for playing"));
        Assert.Equal("Menu", r.Scene);
        Assert.Null(Object.FindObjectOfType<Player>());
    }

    // The caption shows at once and stays its three seconds, then shrinks away and is gone.
    [Fact]
    public void ACaptionFromSayShowsAndGoesAfterItsTime()
    {
        Runner r = Load("SkullSally");
        SpeakingBrain.Say("hello there", GameControls.player.scon);
        r.Step(1);
        Assert.True(r.Traced("SpeechCanvas/hello the...: hello there"));
        r.Step(60 * 2);
        GameObject caption = r.Find("SpeechCanvas/hello the...");
        Assert.NotNull(caption);
        Assert.True(caption.transform.localScale.x > 0.9f);
        r.Step(60);
        Assert.NotNull(r.Find("SpeechCanvas/hello the..."));
        r.Step(30);
        Assert.Null(r.Find("SpeechCanvas/hello the..."));
    }

    // The third empty-handed talk in range raises the head's maximum by one and fills it; the
    // first two do not.
    [Fact]
    public void TalkingToSallyThreeTimesRaisesTheHeadsHealth()
    {
        Runner r = Load("CaveSally");
        r.Step(2, KeyCode.RightArrow);
        // Set down on the hill, 10 units before Sally, with a head to walk into.
        GameControls.MovePlayer(new Vector2(22f, 12f));
        PlayerItemSpawner.Spawn(GameControls.player.POSITION, PlayerItemSpawner.GetLockedHead(1), false);
        r.Step(60);
        for (int i = 0; i < 120 && !GameControls.player.HASHEAD; i++)
            r.Step(1, KeyCode.RightArrow);
        r.Step(30);
        LifeShit life = GameControls.player.head.life;
        int max = life.MAXHEALTH;
        life.health = 1;
        for (int talk = 0; talk < 2; talk++)
        {
            r.Step(1, KeyCode.X);
            r.Step(20);
        }
        Assert.Equal(max, life.MAXHEALTH);
        Assert.Equal(1, life.health);
        r.Step(1, KeyCode.X);
        r.Step(20);
        Assert.Equal(max + 1, life.MAXHEALTH);
        Assert.Equal(max + 1, life.health);
        Assert.True(r.Traced("bubble"));
        Assert.True(r.Traced("Sally's face"));
    }

    // Reload by Sally with the ball backpack on swaps it for her ball: the backpack is gone.
    [Fact]
    public void ReloadBySallyWithTheBallBackpackSwapsItForTheBall()
    {
        Runner r = Load("CaveSally");
        r.Step(2, KeyCode.RightArrow);
        GameControls.MovePlayer(new Vector2(22f, 12f));
        GameObject ball = PlayerItemSpawner.Spawn(GameControls.player.POSITION, PlayerItemSpawner.GetLockedBackpack(4), false);
        r.Step(60);
        for (int i = 0; i < 120 && !GameControls.player.HASBACKPACK; i++)
            r.Step(1, KeyCode.RightArrow);
        r.Step(30);
        r.Step(1, KeyCode.C);
        r.Step(2);
        Assert.False(GameControls.player.HASBACKPACK);
        Assert.NotNull(r.Find("sallyball(Clone)"));
        Assert.True(ball == null);
    }

    // Move after seven seconds held in the entry; jump in the pit before the wall; shoot once armed
    // with enemies in view; reload with a backpack and the gun no longer full.
    [Fact]
    public void TheTutorialShowsEachPromptWhenItsRuleSays()
    {
        Runner r = Load("GunTutorial", 60 * 6 + 30);
        Assert.False(r.Traced("tutorial prompt movement"));
        r.Step(60);
        Assert.True(r.Traced("tutorial prompt movement"));

        r.Step(2, KeyCode.RightArrow);
        GameControls.MovePlayer(new Vector2(20f, 1f));
        r.Step(60);
        Assert.False(r.Traced("tutorial prompt jump"));
        GameControls.MovePlayer(new Vector2(28f, 1f));
        r.Step(10);
        Assert.True(r.Traced("tutorial prompt jump"));
        Assert.True(r.Traced("input prompt A"));

        // Runes to buy the gun and the backpack at their altars.
        StateSaver.inst.runecount = 6;
        foreach (SellAltar a in Object.FindObjectsOfType<SellAltar>())
        {
            GameControls.MovePlayer(a.transform.position + Vector3.up * 0.5f);
            r.Step(10);
            r.Step(1, KeyCode.C);
            r.Step(30);
        }
        Assert.True(GameControls.player.HASGUN && GameControls.player.HASBACKPACK);
        Assert.True(r.Traced("tutorial prompt shoot"));
        Assert.True(r.Traced("input prompt X"));
        Assert.False(r.Traced("tutorial prompt reload"));
        r.Step(1, KeyCode.X);
        r.Step(10);
        Assert.True(r.Traced("tutorial prompt reload"));
    }
}
