// The loot's prefabs: "ammo", "heart" and "rune" (a Loot that flies to the player's gun, head or
// rune count), "chest" (pops when landed on and drops a heart), "merchant" (the spirit merchant, who
// eats carried gear and tells and takes the altars' prices), "altar" (a SellAltar holding an item on
// its carry point), and the fairies "CarryFairy" and "GunFairy"; ItemSpawner() makes the
// PlayerItemSpawner with the guns, heads, backpacks and fairies it hands out, DressLoot() gives a
// DressingSpawner the loot prefabs. Scene "loot": the plain ground with the player, an altar with a
// shotgun, three runes, an ammo drop, a head, a chest and the merchant in a row to the right; a
// host-side tracer writes the runes, loot collected, the chest popping, the altars' sales, the
// merchant's bubbles and the fairies.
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
            typeof(FlickeringColor), typeof(LightCreator), typeof(Loot));
        g.GetComponent<CircleCollider2D>().radius = 0.2f;
        g.GetComponent<FlickeringColor>().myColor = FlickeringColor.GameColors.COLLECTIBLE;
        foreach (Type t in kind) g.AddComponent(t);
        LootSprite(g, name);
        return g;
    }

    static SCON LootSprite(GameObject prefab, string picture)
    {
        GameObject s = Obj("Sprite", prefab.transform, typeof(SpriteRenderer), typeof(SCON));
        s.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(picture);
        SCON scon = s.GetComponent<SCON>();
        scon.flicker = prefab.GetComponent<FlickeringColor>();
        return scon;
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

    // The chest sits on the ground as an enemy that cannot die, on the enemies' layer for shots.
    public static GameObject PreChest()
    {
        GameObject g;
        if (Prefabs.TryGetValue("chest", out g)) return g;
        g = Prefab("chest", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(LifeShit), typeof(FlickeringColor),
            typeof(PlatformerBrain), typeof(EnemyBrain), typeof(LightCreator), typeof(FlickerFader), typeof(Chest));
        g.layer = EnemyLayer;
        g.GetComponent<CircleCollider2D>().radius = 0.4f;
        g.GetComponent<FlickeringColor>().myColor = FlickeringColor.GameColors.COLLECTIBLE;
        LootSprite(g, "chestsprites");
        return g;
    }

    // The spirit merchant: an enemy body that shots hurt but do not kill (it leaves after its 4th).
    public static GameObject PreMerchant()
    {
        GameObject g;
        if (Prefabs.TryGetValue("merchant", out g)) return g;
        g = Prefab("merchant", typeof(CircleCollider2D), typeof(LifeShit), typeof(FlickeringColor),
            typeof(PhysicsObject), typeof(EnemyBrain), typeof(SpiritMerchant));
        g.layer = EnemyLayer;
        g.GetComponent<CircleCollider2D>().radius = 0.5f;
        LifeShit life = g.GetComponent<LifeShit>();
        life.SetHealth(99);
        life.health = 99;
        LootSprite(g, "merchant");
        return g;
    }

    // An altar: its item is held at the carry point above it.
    public static GameObject PreAltar(string name = "altar")
    {
        GameObject g;
        if (Prefabs.TryGetValue(name, out g)) return g;
        g = Prefab(name, typeof(FlickeringColor), typeof(SellAltar));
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
        g = Prefab(name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(FlickeringColor),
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

    // The item spawner of a scene, its locked lists in the order its unlock flags name them.
    public static PlayerItemSpawner ItemSpawner()
    {
        PlayerItemSpawner items = Obj("PlayerItemSpawner", null, typeof(PlayerItemSpawner)).GetComponent<PlayerItemSpawner>();
        GunPrefabs();
        for (int i = 0; i < 6; i++)
            items.lockedguns.Add(Prefabs[GunNames[i]]);
        // TODO heads and backpacks
        items.fairies.Add(FairyPrefab("CarryFairy", typeof(CarryFairy)));
        items.fairies.Add(FairyPrefab("GunFairy", typeof(GunFairy)));
        return items;
    }
}
