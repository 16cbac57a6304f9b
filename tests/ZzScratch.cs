using UnityEngine;
using Xunit;
public class ZzScratch
{
    [Fact]
    public void Scratch()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("Cave");
        r.Step(30);
        StateSaver.ResetStats();
        StateSaver.RUNECOUNT = 2;
        GameControls.player.Hurt(Vector2.right);
        r.Step(90);
        GameControls.player.Hurt(Vector2.right);
        r.Step(300);
        System.IO.File.WriteAllLines("/tmp/loot/scratch.txt", r.Trace);
    }
}
