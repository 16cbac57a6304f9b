/*
 * Lays out the tutorial course: flat ground, a pit, a raised ledge and a long run. It places the
 * gun altar, backpack rack, enemies and exit along it, and takes away the player's gun and
 * backpack. Update then shows input prompts based on where the player stands and what they carry.
 * It also keeps the spawned head on the player until the player counts as having a head.
 */
using System.Collections.Generic;
using UnityEngine;

public class SallyTutorialLevel : MonoBehaviour
{
    RoomDecorator dec;
    DressingSpawner dress;
    LevelBuilder lb;
    Vector2 endofworld;
    GameObject starContainer;


    GameObject skullhead;

    List<Vector2> groundpositions = new List<Vector2>();

    InputTutorialPrompt tut;
    Vector2 gunedge;
    Vector2 gunpos;
    // Use this for initialization
    void Start ()
    {
        dress = FindObjectOfType<DressingSpawner>();
        lb = FindObjectOfType<LevelBuilder>();
        dec = FindObjectOfType<RoomDecorator>();
        tut = FindObjectOfType<InputTutorialPrompt>();


        Vector2 ringone = new Vector2(0, 0);
        Vector2 buttholepos = Vector2.right * 10 + Vector2.up * 2;
        Vector2 homedir = Vector2.right;
        // Walk adds up to 0.1 of random drift to the cursor on each step, so the positions derived
        // below only approximate round numbers. Without drift the pit spans x = 30 to 37 and
        // gunedge is (37, 5).
        Walk(ref ringone, 30, homedir, true);
        Walk(ref ringone, 10, Vector2.down, true);

        Walk(ref ringone, 7, Vector2.right, true);
        Walk(ref ringone, 15, Vector2.up, true);

        gunedge = ringone;

        Walk(ref ringone, 30, Vector2.right, true);

        // gunpos sits 28 units back along the 30-unit ledge run and 2 units up, about (39, 7)
        // without drift.
        gunpos = ringone + Vector2.left * 28 + Vector2.up * 2;

        Walk(ref ringone, 5, Vector2.up, true);

        Vector2 goblinpos = ringone + Vector2.left * 1 + Vector2.down * 2.5f;

        Walk(ref ringone, 50, Vector2.right, true);

        Vector2 backpackpos = ringone + Vector2.left * 48 + Vector2.up * 2;

        Vector2 endofworldpos = ringone + Vector2.left * 15 + Vector2.up * 1;

        dress.SpawnEndDoor(endofworldpos, "afterTutorial", 0.075f, 5);
        dress.SpawnButthole(buttholepos, 0.075f, 5);
        // The altar and the rack get locked item 0, while the head spawned below uses locked head
        // 1.
        dec.SpawnGunAltar(gunpos, PlayerItemSpawner.GetLockedGun(0));
        dec.SpawnBackPackRack(backpackpos, PlayerItemSpawner.GetLockedBackpack(0));
        dress.Spawn(dress.slug, goblinpos, false).GetComponent<EnemyBrain>();
        dress.Spawn(dress.goblin, goblinpos + Vector2.left * 5, false);

        // A gun or backpack the player already carries is removed, so the tutorial's altar and
        // rack are the way to get them.
        Player p = GameControls.player;
        if(p.HASGUN)
        {
            p.LoseGun();
        }
        if(p.HASBACKPACK)
        {
            p.LoseBackpack();
        }
        if(!p.HASHEAD)
        {
            skullhead = dress.Spawn(PlayerItemSpawner.GetLockedHead(1), buttholepos, false);
        }
        
        CameraBrain cambrain = FindObjectOfType<CameraBrain>();
        cambrain.rightBorder = 100;
        // The camera's left edge is the entry's x, which is 10.
        cambrain.leftBorder = buttholepos.x;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // While the player lacks a head, the spawned skull is moved onto the player every frame.
        // Once the player has a head, or the skull is gone, the reference is dropped and the skull
        // is left where it is.
        if(skullhead != null && !GameControls.player.HASHEAD)
        {
            skullhead.transform.position = GameControls.player.POSITION;
        }
        else
        {
            skullhead = null;
        }

        // After 7 seconds stuck in the entry outside a cutscene, the Move prompt shows every
        // frame.
        if(ButtHoleEntry.STUCKINABUTT && !CutSceneManager.CUTSCENE)
        {
            if (inbuttholetimer > 7)
            {
                tut.Move();
            }
            else
            {
                inbuttholetimer += Time.deltaTime;
            }
        }

        Player p = GameControls.player;
        Vector2 ppos = p.POSITION;
        // Jump is prompted while the player is between x = 25 and the ledge wall, around the pit.
        if (ppos.x > 25 && ppos.x < gunedge.x)
        {
            tut.Jump();
        }
        if (p.HASGUN && GameControls.ENEMIESONSCREEN > 0)
        {
            tut.Shoot();
        }
        
        if (p.HASBACKPACK && p.HASGUN && !p.gun.AMMOFULL)
        {
            tut.Reload();
        }

        // Standing within 0.5 units of the altar's x for more than a second brings up the Jump
        // prompt. hadhead latches only when the player has the head while standing there.
        if (!hadhead && Mathf.Abs(ppos.x - gunpos.x) < 0.5f)
        {
            if (jumpforheadtimer < 1f)
            {
                jumpforheadtimer += Time.deltaTime;
            }
            else
            {
                tut.Jump();
            }
            if(p.HASHEAD)
            {
                hadhead = true;
            }
        }
    }

    float jumpforheadtimer;
    float inbuttholetimer;
    bool hadhead;

    void Line(Vector2 start, Vector2 step, bool twinkle = true)
    {
        lb.CreateGround(start + step, start, true);
        Vector2 twinklepos = start + (step * 0.5f) + new Vector2(0, 1);

        if (twinkle)
        {
            groundpositions.Add(twinklepos);
        }

        endofworld = twinklepos;
        if (twinkle)
        {
            if (starContainer == null)
            {
                starContainer = new GameObject("stars");
            }

            if (Random.Range(0, 100) < 50)
            {
                GameObject star = dress.Spawn(dress.twinklestar, twinklepos + new Vector2(0, Random.Range(10f, 25f)), true);
                star.transform.parent = starContainer.transform;
            }

            if (Random.Range(0, 100) < 50)
            {
                GameObject star = dress.Spawn(dress.twinklestar, twinklepos + new Vector2(0, Random.Range(1f, 15f)), true);
                star.transform.parent = starContainer.transform;
            }
            if (Random.Range(0, 100) < 50)
            {
                GameObject star = dress.Spawn(dress.twinklestar, twinklepos + new Vector2(0, Random.Range(1f, 25f)), true);
                star.transform.parent = starContainer.transform;
            }
        }
    }

    /// <summary>
    /// Normalizes dir, then draws each segment exactly one unit along it. The cursor, however,
    /// moves by dir plus a jitter inside a 0.1-radius circle, so the course drifts slightly with
    /// each step.
    /// </summary>
    void Walk(ref Vector2 start, int n, Vector2 dir, bool twinkle = true)
    {
        dir.Normalize();
        for (int i = 0; i < n; i++)
        {
            Line(start, dir, twinkle);
            start += (dir + Random.insideUnitCircle*0.1f);
        }
    }
}
