/*
 * Loads the "loot" scene and spawns prefabs next to the player to check pickups, the chest, an
 * altar sale, gear unlocks that carry over to the next run, and the spirit merchant. At
 * instantiates a prefab by name and, when the prefab has a Loot component, sets staysInPlace on
 * it. Press holds a key for 3 frames and then idles for 10, so each call counts as one press. The
 * unlock test passes the same data directory to two Loot calls, so the second run reads what the
 * first one saved.
 */
using UnityEngine;
using Xunit;

public class LootTests
{
    // The loot scene after the player has put on the skull head lying at its feet.
    static Runner Loot(string dir = null)
    {
        // Null means a fresh data directory, while a given one reuses its saves.
        Runner r = new Runner(dir ?? TestSetup.NewDataDir());
        r.Load("loot");
        r.Step(40);
        return r;
    }

    static GameObject At(string prefab, Vector2 pos, bool staysInPlace = true)
    {
        GameObject g = Object.Instantiate(Scenes.Prefabs[prefab]);
        g.transform.position = pos;
        Loot l = g.GetComponent<Loot>();
        // Only objects that have a Loot component get the flag, and it defaults to true.
        if (l != null) l.staysInPlace = staysInPlace;
        return g;
    }

    static void Press(Runner r, KeyCode key)
    {
        r.Step(3, key);
        r.Step(10);
    }

    [Fact]
    public void AmmoHeartAndRuneReachThePlayerAndDoWhatTheySay()
    {
        Runner r = Loot();
        Player p = GameControls.player;
        // A rifle to the player's left is picked up during the next 40 frames, so there is a gun
        // for the ammo to fill.
        At("rifle", p.POSITION + Vector2.left);
        r.Step(40);
        // Ammo 2, a head with 3 life and health 1. Afterwards ammo must be at MAXAMMO, health at 2
        // (so a heart gives one point) and the rune count at 1.
        p.gun.AMMO = 2;
        p.head.SetLife(3);
        p.head.life.health = 1;
        foreach (string loot in new[] { "ammo", "heart", "rune" })
            At(loot, p.POSITION + Vector2.up * 0.5f);
        r.Step(60);
        Assert.Equal(p.gun.MAXAMMO, p.gun.AMMO);
        Assert.Equal(2, p.head.life.health);
        Assert.Equal(1, StateSaver.RUNECOUNT);
    }

    [Fact]
    public void AHeartOrAmmoStaysWhenThePlayerHasNoHeadOrGunForIt()
    {
        Runner r = Loot();
        Player p = GameControls.player;
        GameObject head = p.head.gameObject;
        // The head is dropped and then destroyed, which leaves the player headless.
        p.head.item.Drop();
        Object.Destroy(head);
        r.Step(10);
        GameObject heart = At("heart", p.POSITION + Vector2.up * 0.5f);
        GameObject ammo = At("ammo", p.POSITION + Vector2.up * 0.5f);
        r.Step(60);
        Assert.False(p.HASHEAD);
        // After 60 frames neither item has been taken, since there is no head for the heart and no
        // gun for the ammo.
        Assert.True(heart != null && ammo != null);
    }

    [Fact]
    public void AChestPopsWhenLandedOnAndDropsAHeart()
    {
        Runner r = Loot();
        Player p = GameControls.player;
        Chest chest = r.Find<Chest>();
        p.head.SetLife(3);
        p.head.life.health = 1;
        // Walking into it from the side does not open it.
        GameControls.MovePlayer(new Vector2(14f, 0.4f));
        r.Step(30, KeyCode.RightArrow);
        Assert.NotNull(chest.GetComponent<EnemyBrain>());
        // Set at (15, 3), the player falls onto the chest. The heart it drops takes health from 1
        // to 2.
        GameControls.MovePlayer(new Vector2(15f, 3f));
        r.Step(60);
        Assert.Null(chest.GetComponent<EnemyBrain>());
        Assert.True(r.Traced("heart(Clone) appears"));
        Assert.Equal(2, p.head.life.health);
    }

    [Fact]
    public void AnAltarIsRefusedOneRuneShortAndSellsForItsWholePrice()
    {
        Runner r = Loot();
        Player p = GameControls.player;
        SellAltar altar = r.Find<SellAltar>();
        GameControls.MovePlayer(new Vector2(4f, 0.4f));
        r.Step(10);
        // One rune short: the sale is refused, the count stays at cost − 1, and the merchant shows
        // a sad bubble.
        StateSaver.RUNECOUNT = altar.cost - 1;
        Press(r, KeyCode.C);
        Assert.False(altar.itemBought);
        Assert.Equal(altar.cost - 1, StateSaver.RUNECOUNT);
        Assert.True(r.Traced("merchant(Clone) shows a sad bubble"));
        // With exactly the cost in hand, the purchase leaves 0 runes, so the whole price is taken.
        // The gun becomes the shotgun.
        StateSaver.RUNECOUNT = altar.cost;
        Press(r, KeyCode.C);
        Assert.True(altar.itemBought);
        Assert.Equal(0, StateSaver.RUNECOUNT);
        Assert.Equal("shotgun", p.gun.name);
    }

    [Fact]
    public void GearPickedUpTheFirstTimeIsUnlockedAndStaysUnlockedInTheNextRun()
    {
        string dir = TestSetup.NewDataDir();
        Runner r = Loot(dir);
        // In a fresh data directory the shotgun starts out locked.
        Assert.True(PlayerItemSpawner.GunIsLocked("shotgun"));
        At("shotgun", GameControls.player.POSITION + Vector2.left);
        r.Step(40);
        Assert.Equal("shotgun", GameControls.player.gun.name);
        Assert.True(r.Traced("unlocked shotgun"));

        // A second load with the same directory stands in for the next run: the shotgun is
        // unlocked and the lasergun is still locked.
        Loot(dir);
        Assert.True(PlayerItemSpawner.inst.shotgun);
        Assert.False(PlayerItemSpawner.GunIsLocked("shotgun"));
        Assert.True(PlayerItemSpawner.GunIsLocked("lasergun"));
    }

    [Fact]
    public void TheSpiritMerchantEatsTheGearOnePressEachAndLeavesAFairyForEach()
    {
        Runner r = Loot();
        Player p = GameControls.player;
        At("rifle", p.POSITION + Vector2.left);
        r.Step(40);
        // At (19, 0.4), next to the merchant. The first press takes the head and leaves the gun,
        // and the second press takes the gun.
        GameControls.MovePlayer(new Vector2(19f, 0.4f));
        r.Step(20);
        Press(r, KeyCode.C);
        Assert.False(p.HASHEAD);
        Assert.True(p.HASGUN);
        Press(r, KeyCode.C);
        Assert.False(p.HASGUN);
        r.Step(100);
        Assert.Null(r.Find<SpiritMerchant>());
        // Once the merchant is gone there is one fairy for each of the two items it ate.
        Assert.Equal(2, Object.FindObjectsOfType<CarryFairy>().Length);
    }

    [Fact]
    public void ShotFourTimesTheMerchantLeavesWithoutFairies()
    {
        Runner r = Loot();
        GameControls.MovePlayer(new Vector2(19f, 0.4f));
        r.Step(20);
        Press(r, KeyCode.C);
        LifeShit life = r.Find<SpiritMerchant>().GetComponent<LifeShit>();
        // Four Hurt calls, 12 frames apart, remove the merchant. Even 100 frames later no fairy
        // has appeared.
        for (int i = 0; i < 4; i++)
        {
            life.Hurt(Vector2.right);
            r.Step(12);
        }
        Assert.Null(r.Find<SpiritMerchant>());
        r.Step(100);
        Assert.Empty(Object.FindObjectsOfType<CarryFairy>());
    }
}
