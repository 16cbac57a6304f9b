// The heads' scenes "heads-NAME" (anthead, gunhead, brickhead, ghosthead, bigskullhead; "heads" is
// the ant head): the loot scene's run state, the plain ground with the player, the item spawner
// and the input prompt, and the head NAME at the player's feet. The brick head's scene adds a rifle
// and a backpack at the feet; the brick and ghost heads' scenes have an enemy ahead (x 5); in the big
// skull's the skull head lies at the feet and the big skull ahead (x 6). "bigskullhead" is the big
// skull's prefab (no item the spawner hands out). A host-side tracer writes the gear the player
// carries with the head's life, the player wrecked and up again, the player in the air, the loose
// heads (the camera beside the big skull) and each bullet fired.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] HeadScenes = { "anthead", "gunhead", "brickhead", "ghosthead", "bigskullhead" };

    static void RegisterHeads()
    {
        Engine.RegisterScene("heads", () => Heads("anthead"));
        foreach (string n in HeadScenes)
            Engine.RegisterScene("heads-" + n, () => Heads(n));
    }

    // The big skull: a head of its own, its collider on a child.
    public static GameObject PreBigSkull()
    {
        GameObject g;
        if (Prefabs.TryGetValue("bigskullhead", out g)) return g;
        g = GearPrefab("bigskullhead", typeof(LifeShit), typeof(PlayerHead), typeof(BigSkullHead));
        Obj("Collider", g.transform, typeof(PolygonCollider2D));
        return g;
    }

    static void Heads(string name)
    {
        Ground();
        ItemSpawner();
        GameObject prompt = Obj("InputPrompt", null, typeof(InputPrompt));
        Obj("Button", prompt.transform, typeof(SpriteRenderer), typeof(SCON));

        if (name == "brickhead" || name == "ghosthead")
            Place(EnemyPrefab(), 5f, 0.4f);
        // A loose item is thrown off forward at its start, so the gear starts a unit behind. The
        // brick head puts the gear back only if the gear's pickup waits have run out before the
        // head's own Update that frame: here the gear is made first, so it updates first.
        if (name == "brickhead")
        {
            Place(Prefabs["rifle"], -1f, 0.3f);
            Place(PreBackpack(0), -1f, 0.3f);
        }
        if (name == "bigskullhead")
        {
            Place(PreHead(1), -1f, 0.3f);
            Place(PreBigSkull(), 6f, 0.3f);
        }
        else
            Place(PreHead(System.Array.IndexOf(HeadNames, name)), -1f, 0.3f);
        Obj("HeadTracer", null, typeof(HeadTracer));
    }

    class HeadTracer : MonoBehaviour
    {
        string last = "";
        bool wrecked;
        HashSet<Bullet> seen = new HashSet<Bullet>();

        void LateUpdate()
        {
            Player p = GameControls.player;
            string now = "head " + (p.HASHEAD ? p.head.name + " life " + p.head.life.health + "/" + p.head.life.MAXHEALTH
                    + (p.head.GetComponent<BigSkullHead>() != null ? " scale " + p.head.scon.scale.x.ToString("0.0") : "") : "none")
                + ", gun " + (p.HASGUN ? p.gun.name : "none")
                + ", backpack " + (p.HASBACKPACK ? p.backpack.name : "none");
            if (now != last) Engine.Trace(last = now);
            if (p.WRECKED != wrecked) Engine.Trace((wrecked = p.WRECKED) ? "player wrecked" : "player up again");
            if (!p.plat.GROUNDED && Engine.Frame % 5 == 0)
                Engine.Trace("player in the air at " + V2(p.POSITION) + " speed " + V2(p.plat.VELOCITY));
            if (Engine.Frame % 30 == 0)
                foreach (PlayerHead h in FindObjectsOfType<PlayerHead>())
                    if (!h.item.ONPLAYER)
                        Engine.Trace(h.name + " loose at " + V2(h.transform.position)
                            + (h.GetComponent<BigSkullHead>() != null ? ", camera at " + V2(Camera.main.transform.position) : ""));
            foreach (Bullet b in FindObjectsOfType<Bullet>())
                if (seen.Add(b)) Engine.Trace("bullet from " + V2(b.position) + " flying " + V2(b.velocity));
        }
    }
}
