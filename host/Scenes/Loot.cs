// The loot's prefabs: "ammo", "heart" and "rune" (a Loot that flies to the player's gun, head or
// rune count), "chest" (pops when landed on and drops a heart), "merchant" (the spirit merchant, who
// eats carried gear and tells and takes the altars' prices), "altar" (a SellAltar holding an item on
// its carry point), the heads and backpacks, and the fairies "CarryFairy" and "GunFairy";
// ItemSpawner() makes the PlayerItemSpawner with the guns, heads, backpacks and fairies it hands
// out, DressLoot() gives a DressingSpawner the loot prefabs. Scene "loot": the plain ground with the
// player and the skull head at its feet, then an altar with a shotgun, three runes, an ammo drop, a
// chest and the merchant in a row to the right; a host-side tracer writes the runes and the gear
// carried, loot appearing and collected, the chest popping, the altar's sale, the speech bubbles,
// the fairies and the merchant leaving.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    // A loose loot body: physics, a light, its flicker on the child sprite, Loot and its kind.
    static GameObject LootPrefab(string name, params Type[] kind)
    {
        GameObject g;
        if (Prefabs.TryGetValue(name, out g)) return g;
        g = Prefab(name, typeof(CircleCollider2D), typeof(PhysicsObject), typeof(WaterPhysicsObject),
            typeof(LightCreator), typeof(Loot));
        g.GetComponent<CircleCollider2D>().radius = 0.2f;
        foreach (Type t in kind) g.AddComponent(t);
        LootSprite(g, name);
        return g;
    }

    // The child sprite of a prefab, coloured by its flicker in the collectibles' colour.
    static void LootSprite(GameObject prefab, string picture)
    {
        GameObject s = Obj("Sprite", prefab.transform, typeof(SpriteRenderer), typeof(SCON), typeof(FlickeringColor));
        s.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(picture);
        s.GetComponent<SCON>().flicker = s.GetComponent<FlickeringColor>();
        s.GetComponent<FlickeringColor>().myColor = FlickeringColor.GameColors.COLLECTIBLE;
    }

    public static GameObject PreAmmo() { return LootPrefab("ammo", typeof(AmmoDrop)); }
    public static GameObject PreHeart() { return LootPrefab("heart", typeof(HeartDrop)); }

    // A rune is a glyph: Glyph makes its own sprite.
    public static GameObject PreRune()
    {
        GameObject g;
        if (Prefabs.TryGetValue("rune", out g)) return g;
        g = Prefab("rune", typeof(CircleCollider2D), typeof(PhysicsObject), typeof(WaterPhysicsObject),
            typeof(LightCreator), typeof(Loot), typeof(Glyph), typeof(CoinDrop));
        g.GetComponent<CircleCollider2D>().radius = 0.2f;
        return g;
    }

    // The chest sits on the ground as a harmless enemy that cannot die, on the enemies' layer for shots.
    public static GameObject PreChest()
    {
        GameObject g;
        if (Prefabs.TryGetValue("chest", out g)) return g;
        g = Prefab("chest", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(LifeShit),
            typeof(PlatformerBrain), typeof(EnemyBrain), typeof(LightCreator), typeof(FlickerFader), typeof(Chest));
        g.layer = EnemyLayer;
        g.GetComponent<CircleCollider2D>().radius = 0.4f;
        g.GetComponent<EnemyBrain>().harmless = true;
        LootSprite(g, "chestsprites");
        return g;
    }

    // The spirit merchant: a harmless enemy body that shots hurt but do not kill (it leaves after its 4th).
    public static GameObject PreMerchant()
    {
        GameObject g;
        if (Prefabs.TryGetValue("merchant", out g)) return g;
        g = Prefab("merchant", typeof(CircleCollider2D), typeof(LifeShit),
            typeof(PhysicsObject), typeof(EnemyBrain), typeof(SpiritMerchant));
        g.layer = EnemyLayer;
        g.GetComponent<CircleCollider2D>().radius = 0.5f;
        g.GetComponent<EnemyBrain>().harmless = true;
        LifeShit life = g.GetComponent<LifeShit>();
        life.SetHealth(99);
        life.health = 99;
        LootSprite(g, "merchant");
        return g;
    }

    // An altar: a body that settles on the ground where it is set down; its item is held at the
    // carry point above it.
    public static GameObject PreAltar(string name = "altar")
    {
        GameObject g;
        if (Prefabs.TryGetValue(name, out g)) return g;
        g = Prefab(name, typeof(CircleCollider2D), typeof(PhysicsObject), typeof(SellAltar));
        g.GetComponent<CircleCollider2D>().radius = 0.5f;
        GameObject carry = Obj("Carry", g.transform);
        carry.transform.localPosition = new Vector3(0f, 1.2f, 0f);
        g.GetComponent<SellAltar>().carryTrans = carry.transform;
        LootSprite(g, name);
        return g;
    }

    // A fairy floats (no weight) and passes through the level.
    static GameObject FairyPrefab(string name, Type kind)
    {
        GameObject g;
        if (Prefabs.TryGetValue(name, out g)) return g;
        g = Prefab(name, typeof(Rigidbody2D), typeof(CircleCollider2D),
            typeof(PhysicsObject), typeof(FairyBrain), kind);
        g.GetComponent<Rigidbody2D>().gravityScale = 0f;
        g.GetComponent<CircleCollider2D>().radius = 0.2f;
        g.GetComponent<CircleCollider2D>().isTrigger = true;
        LootSprite(g, name);
        return g;
    }

    public static void DressLoot(DressingSpawner d)
    {
        d.ammo = PreAmmo();
        d.heart = PreHeart();
        d.rune = PreRune();
        d.chest = PreChest();
        d.merchant = PreMerchant();
    }

    // The heads in the item spawner's order (its flags teddyhead, the skull that is always there,
    // brickhead, gunhead, flamehead, antface, shithead); the heads without a script of their own
    // have their kind set here.
    static readonly string[] HeadNames = { "teddyhead", "skullhead", "brickhead", "gunhead", "ghosthead", "anthead", "shithead" };
    static readonly Type[] HeadScripts = { null, typeof(SkullHead), typeof(BrickHead), typeof(GunHead), typeof(GhostHead), typeof(AntHead), null };
    static readonly PlayerHead.HeadType[] HeadTypes = { PlayerHead.HeadType.teddy, PlayerHead.HeadType.regular,
        PlayerHead.HeadType.brick, PlayerHead.HeadType.gun, PlayerHead.HeadType.ghost, PlayerHead.HeadType.ant, PlayerHead.HeadType.shit };
    // The backpacks in its order (backpack, lilchick, sharkfin, godbox, ball, ankh).
    static readonly string[] BackpackNames = { "backpack", "lilchick", "sharkfin", "godbox", "ball", "ankh" };
    static readonly Backpack.Type[] BackpackTypes = { Backpack.Type.normal, Backpack.Type.explosion, Backpack.Type.fastShot,
        Backpack.Type.invincibility, Backpack.Type.ball, Backpack.Type.ankh };

    // A loose carried item (head or backpack) with its parts.
    static GameObject GearPrefab(string name, params Type[] parts)
    {
        GameObject g;
        if (Prefabs.TryGetValue(name, out g)) return g;
        g = Prefab(name, typeof(PhysicsObject), typeof(CarryItem), typeof(LightCreator));
        foreach (Type t in parts) if (t != null) g.AddComponent(t);
        Sprite(g, name);
        return g;
    }

    public static GameObject PreHead(int i)
    {
        GameObject g = GearPrefab(HeadNames[i], typeof(LifeShit), typeof(PlayerHead), HeadScripts[i]);
        g.GetComponent<PlayerHead>().mType = HeadTypes[i];
        // The gun head fires the guns' bullet.
        if (g.GetComponent<GunHead>() != null)
        {
            GunPrefabs();
            g.GetComponent<GunHead>().bullet_prefab = Prefabs["bullet"];
        }
        return g;
    }

    public static GameObject PreBackpack(int i)
    {
        GameObject g = GearPrefab(BackpackNames[i], typeof(Backpack));
        g.GetComponent<Backpack>().mType = BackpackTypes[i];
        return g;
    }

    // The item spawner of a scene, its locked lists in the order its unlock flags name them.
    public static PlayerItemSpawner ItemSpawner()
    {
        PlayerItemSpawner items = Obj("PlayerItemSpawner", null, typeof(PlayerItemSpawner)).GetComponent<PlayerItemSpawner>();
        GunPrefabs();
        for (int i = 0; i < 6; i++)
            items.lockedguns.Add(Prefabs[GunNames[i]]);
        for (int i = 0; i < HeadNames.Length; i++)
            items.lockedheads.Add(PreHead(i));
        for (int i = 0; i < BackpackNames.Length; i++)
            items.lockedbackpacks.Add(PreBackpack(i));
        items.fairies.Add(FairyPrefab("CarryFairy", typeof(CarryFairy)));
        items.fairies.Add(FairyPrefab("GunFairy", typeof(GunFairy)));
        return items;
    }

    // Scene "loot": the player starts with the skull head (it lies at the feet), then to the right
    // an altar with a shotgun (x 4), three runes in the air (7 to 9), an ammo drop (12), a chest
    // (15) and the merchant (20).
    static void LootScene()
    {
        Ground();
        ItemSpawner();
        DressLoot(Obj("DressingSpawner", null, typeof(DressingSpawner)).GetComponent<DressingSpawner>());
        GameObject prompt = Obj("InputPrompt", null, typeof(InputPrompt));
        Obj("Button", prompt.transform, typeof(SpriteRenderer), typeof(SCON));

        // A loose item is thrown off forward at its start, so the head starts a unit behind.
        Place(PreHead(1), -1f, 0.3f);
        // The altar parks its item at its Awake, which runs after the item's.
        GameObject shotgun = Place(Prefabs["shotgun"], 4f, 1.2f);
        Place(PreAltar(), 4f, 0f).GetComponent<SellAltar>().subject = shotgun;
        for (int i = 0; i < 3; i++)
            Place(PreRune(), 7f + i, 0.6f).GetComponent<Loot>().staysInPlace = true;
        Place(PreAmmo(), 12f, 0.6f).GetComponent<Loot>().staysInPlace = true;
        Place(PreChest(), 15f, 0.4f);
        Place(PreMerchant(), 20f, 0.5f);
        Obj("LootTracer", null, typeof(LootTracer));
    }

    static GameObject Place(GameObject prefab, float x, float y)
    {
        GameObject g = UnityEngine.Object.Instantiate(prefab);
        g.transform.position = new Vector3(x, y, 0f);
        return g;
    }

    // Traces the runes, the gear the player carries, the gun's ammo and the head's life when they
    // change; loot appearing after the start and collected; a chest popping; an altar's sale; the
    // speech bubbles (the merchant's sad one is a refusal); the fairies; the merchant leaving.
    class LootTracer : MonoBehaviour
    {
        string last = "";
        HashSet<UnityEngine.Object> seen = new HashSet<UnityEngine.Object>();
        SpiritMerchant merchant;

        void Start()
        {
            foreach (Loot l in FindObjectsOfType<Loot>()) seen.Add(l);
            merchant = FindObjectOfType<SpiritMerchant>();
        }

        void LateUpdate()
        {
            Player p = GameControls.player;
            string now = "runes " + StateSaver.RUNECOUNT
                + ", head " + (p.HASHEAD ? p.head.name + " life " + p.head.life.health + "/" + p.head.life.MAXHEALTH : "none")
                + ", gun " + (p.HASGUN ? p.gun.name + " ammo " + p.gun.AMMO + "/" + p.gun.MAXAMMO : "none")
                + ", backpack " + (p.HASBACKPACK ? p.backpack.name : "none");
            if (now != last) Engine.Trace(last = now);
            foreach (Loot l in FindObjectsOfType<Loot>())
            {
                if (seen.Add(l)) Engine.Trace(l.name + " appears at " + V2(l.transform.position));
                if (l.pickedup && seen.Add(l.gameObject)) Engine.Trace(l.name + " collected");
            }
            foreach (Chest c in FindObjectsOfType<Chest>())
                if (c.GetComponent<EnemyBrain>() == null && seen.Add(c)) Engine.Trace("chest at " + V2(c.transform.position) + " popped");
            foreach (SellAltar a in FindObjectsOfType<SellAltar>())
                if (a.itemBought && seen.Add(a)) Engine.Trace("altar at " + V2(a.transform.position) + " sold its " + a.ITEMTYPE + " for " + a.cost + " runes");
            foreach (SpeechSubjectBubble b in FindObjectsOfType<SpeechSubjectBubble>())
                if (b.speaker != null && seen.Add(b)) Engine.Trace(b.speaker.transform.parent.name + " shows a " + b.type + " bubble");
            foreach (CarryFairy f in FindObjectsOfType<CarryFairy>())
                if (seen.Add(f)) Engine.Trace("a fairy appears at " + V2(f.transform.position));
            if (merchant == null && !ReferenceEquals(merchant, null))
            {
                Engine.Trace("the merchant is gone");
                merchant = null;
            }
        }
    }
}
