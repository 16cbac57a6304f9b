/*
 * Keeps the pools of player gear prefabs (heads, guns, backpacks, fairies) and decides which ones
 * the player may receive, using per-item unlock flags persisted through ES2 under keys spelled
 * like the fields. The first instance registers itself as inst in Awake and, on that and every
 * later level load, rebuilds the unlocked lists from the fixed-order "locked" lists and shuffles
 * them. The static helpers all reach the data through inst, so they need Awake to have run first.
 * Random pickers draw from either list and can skip what the player already wears. Start items are
 * saved as indices into the locked lists and read back the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerItemSpawner : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake; every static member below dereferences it.
    /// </summary>
    public static PlayerItemSpawner inst;

    public static PlayerHead currentHead=null;
    public static Backpack currentBackpack=null;
    public static Gun currentGun=null;
    public static List<CarryFairy> currentFairy;

    /// <summary>
    /// Unlocked subsets rebuilt by LoadUnlockedItems. They hold the same prefab references as the
    /// locked lists but in shuffled order, so their indices don't line up with the locked lists.
    /// </summary>
    public List<GameObject> guns = new List<GameObject>();
    public List<GameObject> heads = new List<GameObject>();
    public List<GameObject> backpacks = new List<GameObject>();
    public List<GameObject> fairies = new List<GameObject>();

    /// <summary>
    /// Full prefab lists whose order matters. LoadUnlockedItems, SetStartItems and the Start*
    /// readers all rely on fixed slots. For example, lockedguns[5] is the gun behind both the
    /// scythe flag and the name "scythe".
    /// </summary>
    public List<GameObject> lockedguns = new List<GameObject>();
    public List<GameObject> lockedheads = new List<GameObject>();
    public List<GameObject> lockedbackpacks = new List<GameObject>();
	
	//HEADS
    public bool skullhead;
    public bool teddyhead;
	public bool gunhead;
	public bool flamehead;
	public bool antface;
	public bool brickhead;
	public bool shithead;

    //GUNS
    public bool rifle=true;
    public bool shotgun;
	public bool lightninggun;
	public bool rocketgun;
	public bool lasergun;
	public bool scythe;
	
	//BACKPACKS
    public bool backpack=true;
    public bool sharkfin;
	public bool godbox;
	public bool lilchick;
    public bool ball;
    public bool ankh;

    /// <summary>
    /// The first instance becomes inst and loads unlocks. A later one removes only this component,
    /// because Destroy(this) targets the component, not its GameObject.
    /// </summary>
    void Awake()
    {
        if (inst == null)
        {
            inst = this;
            LoadUnlocks();
        }
        else
        {
            print("multiple playeritemspawners!!");
            Destroy(this);
        }
    }

    /// <summary>
    /// Unity calls this after each scene load. Reloading here picks up flags saved since the last
    /// build and reshuffles the unlocked lists.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        LoadUnlocks();
    }

    /// <summary>
    /// Saves -1 for all three slots, which the Start* readers treat as having no start item.
    /// </summary>
    public static void ResetStartItems()
    {
        PlayerItemSpawner.SetStartItems(null, null, null);
    }

    /// <summary>
    /// Translates each item into its slot in the matching locked list and saves the three ints. A
    /// null item, or one whose type or name matches no case, stays -1. Guns are compared on their
    /// exact GameObject name, so a gun's name must equal one of the six strings below to be
    /// recorded.
    /// </summary>
    public static void SetStartItems(PlayerHead head, Gun gun, Backpack backpack)
    {
        int head_start = -1;
        int gun_start = -1;
        int backpack_start = -1;

        // Example: a head of type brick gives head_start 2, which StartHead later turns back into
        // lockedheads[2].
        if (head != null)
        {
            if (head.mType == PlayerHead.HeadType.teddy)
                head_start = 0;
            if (head.mType == PlayerHead.HeadType.death)
                head_start = 1;
            if (head.mType == PlayerHead.HeadType.brick)
                head_start = 2;
            if (head.mType == PlayerHead.HeadType.gun)
                head_start = 3;
            if (head.mType == PlayerHead.HeadType.ghost)
                head_start = 4;
            if (head.mType == PlayerHead.HeadType.ant)
                head_start = 5;
            if (head.mType == PlayerHead.HeadType.shit)
                head_start = 6;
        }


        if (gun != null)
        {
            if (gun.name == "rifle")
                gun_start = 0;
            if (gun.name == "shotgun")
                gun_start = 1;
            if (gun.name == "lasergun")
                gun_start = 2;
            if (gun.name == "lightninggun")
                gun_start = 3;
            if (gun.name == "rocketgun")
                gun_start = 4;
            if (gun.name == "scythe")
                gun_start = 5;
        }

        if (backpack != null)
        {
            if (backpack.mType == Backpack.Type.normal)
                backpack_start = 0;
            if (backpack.mType == Backpack.Type.explosion)
                backpack_start = 1;
            if (backpack.mType == Backpack.Type.fastShot)
                backpack_start = 2;
            if (backpack.mType == Backpack.Type.invincibility)
                backpack_start = 3;
            if (backpack.mType == Backpack.Type.ball)
                backpack_start = 4;
            if (backpack.mType == Backpack.Type.ankh)
                backpack_start = 5;
        }

        print("saved start items. Head: " + head_start + ", Gun: " + gun_start + ", Backpack: " + backpack_start);

        ES2.Save(head_start, "starthead");
        ES2.Save(gun_start, "startgun");
        ES2.Save(backpack_start, "startbackpack");
    }

    /// <summary>
    /// Returns the locked-list prefab at the saved index. It returns null when the key is missing,
    /// the index is -1, or the index is past the list's end.
    /// </summary>
    public static GameObject StartHead()
    {
        if (ES2.Exists("starthead"))
        {
            int s = ES2.Load<int>("starthead");
            if (s > -1 && s < inst.lockedheads.Count)
                return inst.lockedheads[s];
        }
        return null;
    }
    /// <summary>
    /// Same lookup as StartHead, against lockedguns.
    /// </summary>
    public static GameObject StartGun()
    {
        if (ES2.Exists("startgun"))
        {
            int s = ES2.Load<int>("startgun");
            if (s > -1 && s < inst.lockedguns.Count)
                return inst.lockedguns[s];
        }
        return null;
    }
    /// <summary>
    /// Same lookup as StartHead, against lockedbackpacks.
    /// </summary>
    public static GameObject StartBackpack()
    {
        if (ES2.Exists("startbackpack"))
        {
            int s = ES2.Load<int>("startbackpack");
            if (s > -1 && s < inst.lockedbackpacks.Count)
                return inst.lockedbackpacks[s];
        }
        return null;
    }

    /// <summary>
    /// LockEverything already saves, so this saves a second time with only rifle and backpack set.
    /// </summary>
    public void UnlockBasics()
    {
        LockEverything();
        rifle = true;
        backpack = true;
        SaveUnlocks();
        print("unlocked basics");
    }

    /// <summary>
    /// Clears and persists every flag. The in-memory unlocked lists keep their contents until
    /// LoadUnlockedItems runs again.
    /// </summary>
    public void LockEverything()
    {
        gunhead = skullhead = brickhead = teddyhead = antface = flamehead = shithead = false;
        backpack = godbox = sharkfin = lilchick = ball = ankh = false;
        rifle = shotgun = lightninggun = lasergun = rocketgun = scythe = false;
        SaveUnlocks();
        print("everything locked");
    }

    /// <summary>
    /// Sets and persists every flag. As with locking, the pools change only on the next
    /// LoadUnlockedItems.
    /// </summary>
    public void UnlockEverything()
    {
        gunhead = skullhead = brickhead = teddyhead = antface = flamehead = shithead = true;
        backpack = godbox = sharkfin = lilchick = ball = ankh = true;
        rifle = shotgun = lightninggun = lasergun = rocketgun = scythe = true;
        print("everything UNLOCKED");
        SaveUnlocks();
    }

    /// <summary>
    /// Starts from a fully locked state, then saves a fixed subset of flags.
    /// </summary>
    public void UnlockShowcaseItems()
    {
        LockEverything();
        skullhead = brickhead = teddyhead = antface = true;
        backpack = sharkfin = lilchick = true;
        rifle = shotgun = lasergun = scythe = true;
        print("Unlocked the things to show at showfloors...");
        SaveUnlocks();
    }

    /// <summary>
    /// With inside set, the position is first passed through GameControls.ClosestInsidePosition
    /// with 0.5f. The prefab is then instantiated there with no rotation.
    /// </summary>
    public static GameObject Spawn(Vector2 pos, GameObject g, bool inside=true)
    {
        Vector2 p = pos;

        if (inside)
            p = GameControls.ClosestInsidePosition(pos, 0.5f);

        return Instantiate(g, p, Quaternion.identity) as GameObject;
    }
    /// <summary>
    /// Only "CarryFairy" (fairies[0]) and "GunFairy" (fairies[1]) map to a prefab, so callers must
    /// pass one of these. The clone is renamed to the type string so its name has no "(Clone)"
    /// suffix.
    /// </summary>
    public static GameObject SpawnFairy(Vector2 pos, string type)
    {
        GameObject toret=null;

        if (type == "CarryFairy")
        {
           toret = Instantiate(inst.fairies[0], pos, Quaternion.identity) as GameObject;
        }
        else if (type == "GunFairy")
        {
            toret = Instantiate(inst.fairies[1], pos, Quaternion.identity) as GameObject;
        }

        toret.name = type;

        return toret;
    }
    /// <summary>
    /// Lays out every gun prefab in a row, one unit apart along x. With three guns at pos (2,0),
    /// they go to (2,0), (3,0) and (4,0), and Spawn may then move each one inside.
    /// </summary>
    public static void AllGuns(Vector2 pos)
    {
        Vector2 p = Vector2.zero;
        foreach (GameObject g in inst.lockedguns)
        {
            PlayerItemSpawner.Spawn(pos+p, g);
            p.x += 1;
        }
    }
    public static void AllHeads(Vector2 pos)
    {
        Vector2 p = Vector2.zero;
        foreach (GameObject g in inst.lockedheads)
        {
            PlayerItemSpawner.Spawn(pos + p, g);
            p.x += 1;
        }
    }
    public static void AllBackpacks(Vector2 pos)
    {
        Vector2 p = Vector2.zero;
        foreach (GameObject g in inst.lockedbackpacks)
        {
            PlayerItemSpawner.Spawn(pos + p, g);
            p.x += 1;
        }
    }

    /// <summary>
    /// When duplicates are barred and the player has a head, unlockedOnly is ignored. The method
    /// returns the first shuffled unlocked head whose type differs from the worn one, skipping the
    /// shit head unless spawnShit is set, or null if none qualify.
    /// </summary>
    public static GameObject RandomHead(bool unlockedOnly =true, bool allowDuplicates=false, bool spawnShit=false)
    {
        if (!allowDuplicates && GameControls.player.HASHEAD)
        {
            // Scramble returns the same list it is given, so this also reorders inst.heads.
            List<GameObject> list = inst.Scramble(inst.heads);

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].GetComponent<PlayerHead>().mType != GameControls.player.head.mType)
                {
                    if (list[i].GetComponent<PlayerHead>().mType != PlayerHead.HeadType.shit || spawnShit)
                        return list[i];
                }
            }

            return null;
        }

        // Without the duplicate check, the result may match the head the player already wears.
        if (unlockedOnly)
        {
            int c = inst.heads.Count;

            // The shit head, unless spawnShit is set, is moved to the last slot and left out. With
            // 5 heads, c is then 4, so indices 0 to 3 can be picked.
            int s = inst.heads.FindIndex(h => h.GetComponent<PlayerHead>().mType == PlayerHead.HeadType.shit);
            if (s >= 0 && !spawnShit)
            {
                // This moves the entry within inst.heads itself, so the new order carries over to
                // later calls.
                inst.heads.Add(inst.heads[s]);
                inst.heads.RemoveAt(s);
                c--;
            }

            return inst.heads[UnityEngine.Random.Range(0, c)];
        }
        else
            return inst.lockedheads[UnityEngine.Random.Range(0, inst.lockedheads.Count - 1)];
    }
    public static GameObject GetHead(int i)
    {
        return inst.heads[i];
    }

    public static GameObject GetLockedHead(int i)
    {
        return inst.lockedheads[i];
    }

    /// <summary>
    /// Returns the first unlocked head that has a SkullHead component. Otherwise it falls back to
    /// heads[0], which varies because heads is shuffled.
    /// </summary>
    public static GameObject GetSkullHead()
    {
        for (int i = 0; i < inst.heads.Count; i++)
        {
            if (inst.heads[i].GetComponent<SkullHead>() != null)
            {
                return inst.heads[i];
            }
        }

        return GetHead(0);
    }

    /// <summary>
    /// A shuffled candidate passes when the held gun's name is one of the six and the candidate
    /// lacks that gun's component. With a shotgun held, any prefab without a Shotgun component is
    /// returned. If the held gun's name matches none of the six, nothing passes and null is
    /// returned.
    /// </summary>
    public static GameObject RandomGun(bool unlockedOnly = true, bool allowDuplicates=false)
    {
        if (!allowDuplicates && GameControls.player.HASGUN)
        {
            List<GameObject> list = inst.Scramble(inst.guns);

            for (int i = 0; i < list.Count; i++)
            {
                if (
                    (GameControls.player.gun.name == "rifle" && list[i].GetComponent<Rifle>() == null) ||
                    (GameControls.player.gun.name == "shotgun" && list[i].GetComponent<Shotgun>() == null) ||
                    (GameControls.player.gun.name == "lightninggun" && list[i].GetComponent<LightningGun>() == null) ||
                    (GameControls.player.gun.name == "lasergun" && list[i].GetComponent<Lasergun>() == null) ||
                    (GameControls.player.gun.name == "rocketgun" && list[i].GetComponent<GrenadeGun>() == null) ||
                    (GameControls.player.gun.name == "scythe" && list[i].GetComponent<Scythe>() == null)
                    )
                    return list[i];
            }
            return null;
        }

        // The integer Random.Range excludes its maximum, so every index from 0 to Count-1 can be
        // drawn.
        if (unlockedOnly)
            return inst.guns[UnityEngine.Random.Range(0, inst.guns.Count)];
        else
            return inst.lockedguns[UnityEngine.Random.Range(0, inst.lockedguns.Count)];
    }
    public static GameObject GetGun(int i)
    {
        return inst.guns[i];
    }

    public static GameObject GetLockedGun(int i)
    {
        return inst.lockedguns[i];
    }

    /// <summary>
    /// On the no-duplicate path, unlockedOnly is ignored. Ankh backpacks are skipped unless
    /// spawnAnkh is set, as is the type already worn. The plain random paths skip neither.
    /// </summary>
    public static GameObject RandomBackpack(bool unlockedOnly=true, bool allowduplicate=false, bool spawnAnkh=false)
    {
        if (!allowduplicate && GameControls.player.HASBACKPACK)
        {
            List<GameObject> list = inst.Scramble(inst.backpacks);

            for (int i = 0; i < list.Count; i++)
            {
                Backpack back = list[i].GetComponent<Backpack>();
                if (spawnAnkh || back.mType != Backpack.Type.ankh)
                {
                    if (GameControls.player.backpack.mType != back.mType)
                        return list[i];
                }
            }

            return null;
        }

        if (unlockedOnly)
            return inst.backpacks[UnityEngine.Random.Range(0, inst.backpacks.Count)];
        else
            return inst.lockedbackpacks[UnityEngine.Random.Range(0, inst.lockedbackpacks.Count)];
    }
    public static GameObject GetBackpack(int i)
    {
        return inst.backpacks[i];
    }

    /// <summary>
    /// Random.Range(0, 0) returns 0, so drawing from an empty backpacks list would index past its
    /// end. This lets callers check first.
    /// </summary>
    public static bool ThereAreBackpacks()
    {
        return inst.backpacks.Count > 0;
    }

    public static GameObject GetLockedBackpack(int i)
    {
        return inst.lockedbackpacks[i];
    }

    public static GameObject RandomFairy()
    {
        return inst.fairies[UnityEngine.Random.Range(0, inst.fairies.Count)];
    }

    public static GameObject GetFairy(int i)
    {
        return inst.fairies[i];
    }
    
    // ES2 save functionality.

    public static void LoadUnlocks()
    {
        // Static entry used by Awake and OnLevelWasLoaded; it requires inst to be set.
        PlayerItemSpawner.inst.LoadUnlockedItems();
    }

    /// <summary>
    /// Clears the three unlocked lists, reloads the flags, refills the lists from fixed locked
    /// slots and shuffles them.
    /// </summary>
    public void LoadUnlockedItems()
    {
        backpacks.Clear();
        heads.Clear();
        guns.Clear();

        LoadValues();

        // Showcasing ignores the flags entirely: heads 0 to 2, guns 0, 1, 2 and 5, and backpack 0.
        if (GameSettings.SHOWCASING)
        {
            heads.Add(lockedheads[0]);
            heads.Add(lockedheads[1]);
            heads.Add(lockedheads[2]);

            guns.Add(lockedguns[0]);
            guns.Add(lockedguns[1]);
            guns.Add(lockedguns[2]);
            guns.Add(lockedguns[5]);

            backpacks.Add(lockedbackpacks[0]);
        }
        else
        {
            // lockedheads[1] is added whatever the flags say, so outside showcasing the head pool
            // is never empty.
            heads.Add(lockedheads[1]);

            //Head-unlocks
            if (teddyhead)
                heads.Add(lockedheads[0]);
            if (brickhead)
                heads.Add(lockedheads[2]);
            if (gunhead)
                heads.Add(lockedheads[3]);
            if (flamehead)
                heads.Add(lockedheads[4]);
            if (antface)
                heads.Add(lockedheads[5]);
            if (shithead)
                heads.Add(lockedheads[6]);

            //Gun-unlocks
            if (rifle)
                guns.Add(lockedguns[0]);
            if (shotgun)
                guns.Add(lockedguns[1]);
            if (lasergun)
                guns.Add(lockedguns[2]);
            if (lightninggun)
                guns.Add(lockedguns[3]);
            if (rocketgun)
                guns.Add(lockedguns[4]);
            if (scythe)
                guns.Add(lockedguns[5]);

            //Backpack-unlocks
            if (backpack)
                backpacks.Add(lockedbackpacks[0]);
            if (lilchick)
                backpacks.Add(lockedbackpacks[1]);
            if (sharkfin)
                backpacks.Add(lockedbackpacks[2]);
            if (godbox)
                backpacks.Add(lockedbackpacks[3]);
            if (ball)
                backpacks.Add(lockedbackpacks[4]);
            if (ankh)
                backpacks.Add(lockedbackpacks[5]);
        }

        // Shuffling makes positional accessors such as GetHead(0) and GetGun(0) return a different
        // item after each load.
        heads = Scramble(heads);
        guns = Scramble(guns);
        backpacks = Scramble(backpacks);

        print("Loaded unlocked items");
    }



    /// <summary>
    /// An in-place Fisher-Yates shuffle that returns the list it was given. With three items, n
    /// becomes 2 and slot 2 swaps with a random slot in 0 to 2. Then n becomes 1 and slot 1 swaps
    /// with slot 0 or itself.
    /// </summary>
    List<GameObject> Scramble(List<GameObject> l)
    {
        int n = l.Count;
        while (n > 1)
        {
            n--;
            // Random.Range with int bounds excludes the maximum, so k covers every slot from 0 to
            // n, the ones not yet placed.
            int k = UnityEngine.Random.Range(0, n + 1);
            GameObject value = l[k];
            l[k] = l[n];
            l[n] = value;
        }

        return l;
    }

    /// <summary>
    /// Keys match the field names; LoadValues reads the same strings, so both must change together.
    /// </summary>
    void SaveUnlocks()
    {
        ES2.Save(skullhead, "skullhead");
        ES2.Save(teddyhead, "teddyhead");
        ES2.Save(gunhead, "gunhead");
        ES2.Save(flamehead, "flamehead");
        ES2.Save(antface, "antface");
        ES2.Save(brickhead, "brickhead");
        ES2.Save(shithead, "shithead");

        ES2.Save(rifle, "rifle");
        ES2.Save(shotgun, "shotgun");
        ES2.Save(lightninggun, "lightninggun");
        ES2.Save(rocketgun, "rocketgun");
        ES2.Save(lasergun, "lasergun");
        ES2.Save(scythe, "scythe");

        ES2.Save(backpack, "backpack");
        ES2.Save(sharkfin, "sharkfin");
        ES2.Save(godbox, "godbox");
        ES2.Save(lilchick, "lilchick");
        ES2.Save(ball, "ball");
        ES2.Save(ankh, "ankh");
    }

    /// <summary>
    /// skullhead is reset to false first. Every other flag keeps its in-memory value when its key
    /// is absent.
    /// </summary>
    void LoadValues()
    {
        skullhead = false;

        if (ES2.Exists("skullhead"))
            skullhead = ES2.Load<bool>("skullhead");
        if (ES2.Exists("teddyhead"))
            teddyhead = ES2.Load<bool>("teddyhead");
        if (ES2.Exists("gunhead"))
            gunhead = ES2.Load<bool>("gunhead");
        if (ES2.Exists("flamehead"))
            flamehead = ES2.Load<bool>("flamehead");
        if (ES2.Exists("antface"))
            antface = ES2.Load<bool>("antface");
        if (ES2.Exists("brickhead"))
            brickhead = ES2.Load<bool>("brickhead");
        if (ES2.Exists("shithead"))
            shithead = ES2.Load<bool>("shithead");

        if (ES2.Exists("rifle"))
            rifle = ES2.Load<bool>("rifle");
        if (ES2.Exists("shotgun"))
            shotgun = ES2.Load<bool>("shotgun");
        if (ES2.Exists("lightninggun"))
            lightninggun = ES2.Load<bool>("lightninggun");
        if (ES2.Exists("rocketgun"))
            rocketgun = ES2.Load<bool>("rocketgun");
        if (ES2.Exists("lasergun"))
            lasergun = ES2.Load<bool>("lasergun");
        if (ES2.Exists("scythe"))
            scythe = ES2.Load<bool>("scythe");

        if (ES2.Exists("backpack"))
            backpack = ES2.Load<bool>("backpack");
        if (ES2.Exists("sharkfin"))
            sharkfin = ES2.Load<bool>("sharkfin");
        if (ES2.Exists("godbox"))
            godbox = ES2.Load<bool>("godbox");
        if (ES2.Exists("lilchick"))
            lilchick = ES2.Load<bool>("lilchick");
        if (ES2.Exists("ball"))
            ball = ES2.Load<bool>("ball");
        if (ES2.Exists("ankh"))
            ankh = ES2.Load<bool>("ankh");
    }


    /// <summary>
    /// Does nothing when CurrentLevelCounter.LevelContains("daily") is true. Otherwise only a flag
    /// still false is set, saved, and marked with the unlock sound and a happy speech bubble. The
    /// pools aren't rebuilt here, so the item enters them on the next LoadUnlockedItems. The flag
    /// comes by ref so callers pass the field itself, as in Unlock(ref inst.scythe, "scythe").
    /// </summary>
    public static void Unlock(ref bool b, string name)
    {
        if (CurrentLevelCounter.LevelContains("daily"))
            return;

        bool originally = b;

        if (!originally)
        {
            b = true;
            print("unlocked " + name);
            PlayerItemSpawner.inst.SaveUnlocks();

            GameControls.player.sfx.UnlockedGear();
            ParticleBank.SPAWN.SpeechBubble(GameControls.player.scon, SpeechSubjectBubble.SpeechBubbleType.happy);
        }
    }

    /// <summary>
    /// Compares names against the unlocked list without regard to case. A name that matches no gun
    /// at all also counts as locked.
    /// </summary>
    public static bool GunIsLocked(string name)
    {
        for (int i = 0; i < PlayerItemSpawner.inst.guns.Count; i++)
        {
            if (PlayerItemSpawner.inst.guns[i].name.ToLower() == name.ToLower())
                return false;
        }

        return true;
    }
    /// <summary>
    /// True when no unlocked backpack has this type, so the answer follows the last
    /// LoadUnlockedItems, not the current flags.
    /// </summary>
    public static bool BackpackIsLocked(Backpack.Type type)
    {
        for (int i = 0; i < PlayerItemSpawner.inst.backpacks.Count; i++)
        {
            if (PlayerItemSpawner.inst.backpacks[i].GetComponent<Backpack>().mType == type)
                return false;
        }

        return true;
    }
    /// <summary>
    /// Same check as BackpackIsLocked, by head type over the unlocked heads.
    /// </summary>
    public static bool HeadIsLocked(PlayerHead.HeadType type)
    {
        for (int i = 0; i < PlayerItemSpawner.inst.heads.Count; i++)
        {
            if (PlayerItemSpawner.inst.heads[i].GetComponent<PlayerHead>().mType == type)
                return false;
        }

        return true;
    }
}
