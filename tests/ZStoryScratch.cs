using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZStoryScratch
{
    readonly ITestOutputHelper o;
    public ZStoryScratch(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Dbg()
    {
        Runner r = new Runner(TestSetup.NewDataDir());
        r.Load("GunTutorial");
        r.Step(60 * 7 + 30);
        r.Step(2, KeyCode.RightArrow);
        GameControls.MovePlayer(new Vector2(28f, 1f));
        r.Step(30);
        foreach (SellAltar a in Object.FindObjectsOfType<SellAltar>()) o.WriteLine("altar " + a.transform.position + " " + a.ITEMTYPE + " cost " + a.cost);
        foreach (EnemyBrain e in Object.FindObjectsOfType<EnemyBrain>()) o.WriteLine("enemy " + e.transform.position);
        StateSaver.inst.runecount = 6;
        foreach (SellAltar a in Object.FindObjectsOfType<SellAltar>())
        {
            GameControls.MovePlayer(a.transform.position + Vector3.up * 0.5f);
            r.Step(10);
            r.Step(1, KeyCode.C);
            r.Step(30);
            o.WriteLine("gun " + GameControls.player.HASGUN + " bp " + GameControls.player.HASBACKPACK);
        }
        GameControls.MovePlayer(new Vector2(55f, 6f));
        r.Step(30);
        r.Step(1, KeyCode.X);
        r.Step(30);
        foreach (string l in r.Trace) if (!l.Contains("twinkle") && !l.Contains("text Canvas") && !l.Contains("ScoreCanvas")&& !l.Contains("player at")) o.WriteLine(l);
    }
}
