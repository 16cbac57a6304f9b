/*
 * Loads the splash scene: four Space presses step through the logos to the "press any key" screen,
 * and after 200 more frames the menu loads. With no input at all, 2400 frames end on that last
 * screen while the scene is still Splash.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void KeyPressPerLogoThenFadeLoadsMenu()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("splash");
        r.Step(100);
        Assert.True(r.Traced("proudly presents"));
        for (int logo = 0; logo < 4; logo++)
        {
            r.Step(5, KeyCode.Space);
            r.Step(30);
        }
        Assert.True(r.Traced("together with"));
        Assert.True(r.Traced("use gamepad"));
        Assert.True(r.Traced("press any key"));
        Assert.Equal("Splash", r.Scene);
        r.Step(200);
        Assert.Equal("Menu", r.Scene);
    }

    [Fact]
    public void LogosAdvanceOnTheirOwnButStopAtTheLast()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("splash");
        r.Step(60 * 40);
        Assert.True(r.Traced("press any key"));
        Assert.Equal("Splash", r.Scene);
    }
}
