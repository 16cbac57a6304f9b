using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static Runner NewMenu()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("menu");
        r.Step(30);
        return r;
    }

    // A key held for one frame and let go, so the next press is an edge again.
    static void Press(Runner r, KeyCode key, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            r.Step(1, key);
            r.Step(2);
        }
    }

    static bool Active(Runner r, string menu)
    {
        return r.Find("Canvas/MenuMain/" + menu).GetComponent<Menu>().active;
    }

    static string Label(Runner r, string button)
    {
        return r.Find("Canvas/MenuMain/" + button + "/Text").GetComponent<Text>().text;
    }

    [Fact]
    public void MovingDownAndConfirmingPressesThatButton()
    {
        Runner r = NewMenu();
        Assert.Equal("> start game", Label(r, "Main/start game"));
        Press(r, KeyCode.DownArrow, 3);
        Assert.Equal("> options", Label(r, "Main/options"));
        Assert.Equal("start game", Label(r, "Main/start game"));
        Press(r, KeyCode.Return);
        Assert.True(Active(r, "Options"));
        Assert.False(Active(r, "Main"));
        Assert.Equal("Menu", r.Scene);
    }

    // Up from the first button wraps to the last; the hidden debug entry is passed over until F1
    // shows it.
    [Fact]
    public void SelectionWrapsAndSkipsTheHiddenEntryUntilF1()
    {
        Runner r = NewMenu();
        Press(r, KeyCode.UpArrow);
        Press(r, KeyCode.Return);
        Assert.True(r.Traced("application quits"));
        Press(r, KeyCode.DownArrow, 4);
        Press(r, KeyCode.Return);
        Press(r, KeyCode.UpArrow, 2);
        Assert.Equal("> gameplay", Label(r, "Options/gameplay"));
        Press(r, KeyCode.F1);
        Press(r, KeyCode.Escape);
        Press(r, KeyCode.DownArrow, 3);
        Press(r, KeyCode.Return);
        Press(r, KeyCode.UpArrow, 2);
        Press(r, KeyCode.Return);
        Assert.True(Active(r, "Cheats"));
    }

    // Left/right on the master volume steps it by a tenth and relabels it.
    [Fact]
    public void LeftAndRightChangeTheValue()
    {
        Runner r = NewMenu();
        Press(r, KeyCode.DownArrow, 3);
        Press(r, KeyCode.Return);
        Press(r, KeyCode.DownArrow, 2);
        Press(r, KeyCode.Return);
        Press(r, KeyCode.LeftArrow, 2);
        Assert.Equal(0.8f, GameSettings.SETTINGS.master, 3);
        Assert.Equal("> master volume : 80%", Label(r, "Audio/master volume"));
        Press(r, KeyCode.RightArrow);
        Assert.Equal(0.9f, GameSettings.SETTINGS.master, 3);
        Assert.Equal("> master volume : 90%", Label(r, "Audio/master volume"));
    }

    // A sub-menu's back button (confirmed, or pressed by cancel) returns to the menu it came from.
    [Fact]
    public void BackReturnsToTheMenuItCameFrom()
    {
        Runner r = NewMenu();
        Press(r, KeyCode.DownArrow, 3);
        Press(r, KeyCode.Return);
        Press(r, KeyCode.DownArrow, 2);
        Press(r, KeyCode.Return);
        Assert.True(Active(r, "Audio"));
        Press(r, KeyCode.Escape);
        Assert.True(Active(r, "Options"));
        Assert.False(Active(r, "Audio"));
        Press(r, KeyCode.UpArrow);
        Press(r, KeyCode.Return);
        Assert.True(Active(r, "Main"));
        Assert.False(Active(r, "Options"));
        Assert.True(GameControls.PAUSED);
    }
}
