using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each run is a new start: Language reads its saved choice again and Rewired has its default keys,
// as in a new process. English and the qwerty keys are put back afterwards for the other tests.
public class OptionsTests : IDisposable
{
    static Runner Start(string dir, string scene = "menu")
    {
        Runner r = new Runner(dir);
        typeof(Language).TypeInitializer.Invoke(null, null);
        PlayerControls.rewire.controllers.maps.LoadMap(Rewired.ControllerType.Keyboard, 0, 0, 0);
        r.Load(scene);
        r.Step(60);
        return r;
    }

    public void Dispose()
    {
        Language.SwitchLanguage(LanguageCode.EN);
        PlayerControls.rewire.controllers.maps.LoadMap(Rewired.ControllerType.Keyboard, 0, 0, 0);
    }

    static void Press(Runner r, KeyCode key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            r.Step(1, key);
            r.Step(2);
        }
    }

    // Down that many times and confirm, once for each menu on the way (main: 3 is options; options:
    // 2 is audio, 3 is gameplay).
    static void Open(Runner r, params int[] downs)
    {
        foreach (int d in downs)
        {
            Press(r, KeyCode.DownArrow, d);
            Press(r, KeyCode.Return);
        }
    }

    static string Label(Runner r, string button)
    {
        return r.Find("Canvas/MenuMain/" + button + "/Text").GetComponent<Text>().text;
    }

    [Fact]
    public void ChangedOptionsComeBackAtTheNextStart()
    {
        string dir = TestSetup.NewDataDir();
        Runner r = Start(dir);
        Open(r, 3);
        Press(r, KeyCode.Return);
        Open(r, 3);
        Press(r, KeyCode.Return);
        Press(r, KeyCode.Escape);
        Open(r, 2);
        Press(r, KeyCode.LeftArrow);

        r = Start(dir);
        Assert.Equal("> commencer la partie", Label(r, "Main/start game"));
        Assert.False(GameSettings.SETTINGS.screenshake);
        Assert.Equal(0.9f, GameSettings.SETTINGS.master, 3);
    }

    // The options' own labels change at once, the main menu's as it is entered again.
    [Fact]
    public void TheLanguageSwitchRelabelsTheButtons()
    {
        Runner r = Start(TestSetup.NewDataDir());
        Open(r, 3);
        Press(r, KeyCode.Return);
        Assert.Equal("> langue/language : français", Label(r, "Options/language"));
        Assert.Equal("retour", Label(r, "Options/back"));
        Press(r, KeyCode.Escape);
        Assert.Equal("> commencer la partie", Label(r, "Main/start game"));
    }

    // The layout is saved, and the next scene's settings load its keyboard map.
    [Fact]
    public void TheKeyboardLayoutChangesWhichKeyJumps()
    {
        string dir = TestSetup.NewDataDir();
        Runner r = Start(dir);
        Open(r, 3, 3, 1);
        Assert.Equal("> keyboard layout : qwertz", Label(r, "Gameplay/keyboard layout"));

        r = Start(dir, "ground");
        Player p = GameControls.player;
        float y = p.POSITION.y;
        r.Step(10, KeyCode.Z);
        Assert.True(p.plat.GROUNDED);
        r.Step(10, KeyCode.Y);
        Assert.True(p.POSITION.y > y + 1f);
    }

    [Fact]
    public void DeleteSaveRemovesTheHighscoreAndLeavesTheBasicGear()
    {
        Runner r = Start(TestSetup.NewDataDir());
        LeaderboardEntry best = new LeaderboardEntry();
        best.score = 1234;
        StateSaver.SaveHighscore(best);
        PlayerItemSpawner.inst.UnlockEverything();
        Open(r, 3, 3);
        Assert.Equal("delete save", Label(r, "Gameplay/delete save"));
        Open(r, 2);
        Assert.Equal(-1, StateSaver.LocalHighscore());
        Assert.False(ES2.Load<bool>("skullhead"));
        Assert.True(ES2.Load<bool>("rifle"));
        Assert.Equal("> no save found", Label(r, "Gameplay/delete save"));
    }

    // Master at half: the music plays at half, and so does the click of the next step.
    [Fact]
    public void TheVolumesReachTheSoundsAndTheMusic()
    {
        Runner r = Start(TestSetup.NewDataDir());
        Open(r, 3, 2);
        Press(r, KeyCode.LeftArrow, 5);
        StemHandler.Activate(0);
        r.Step(1);
        Assert.Equal(0.5f, r.Find("StemHandler").GetComponent<AudioSource>().volume, 2);
        Assert.Equal(0.5f, r.Find("Canvas/MenuMain/Audio").GetComponent<SFX>().LAST.SOURCE.volume, 2);
    }
}
