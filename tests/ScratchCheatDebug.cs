using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchCheatDebug
{
    readonly ITestOutputHelper o;
    public ScratchCheatDebug(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void WipeDbg()
    {
        Runner r = new Runner(TestSetup.NewDataDir(), 0, true);
        r.Load("Cave");
        r.Step(30);
        r.Step(1, KeyCode.Tab);
        r.Step(1, KeyCode.Tab, KeyCode.L);
        r.Step(1, KeyCode.Alpha9);
        for (int i = 0; i < 80; i++)
        {
            r.Step();
            o.WriteLine(r.Frame + " " + r.Scene + " hiding " + SceneTransition.GAMEHIDING + " op " + SceneTransition.OPACITY + " ts " + Time.timeScale + " n " + Object.FindObjectsOfType<SceneTransition>().Length);
        }
        foreach (string l in r.Trace) o.WriteLine(l);
    }
}
