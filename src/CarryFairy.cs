/*
 * Sends a companion to fetch the player's head, gun or backpack item when it lies away from the
 * player, and carries it back. A coroutine running every 0.3 to 0.6 seconds chooses what to fetch,
 * checking head, then gun, then backpack. It gives the item up if the player already holds an item
 * of that kind. Each frame, Update steers the FairyBrain on the same object: idle when nothing is
 * being fetched, toward the item while approaching, and above the player once carrying. The head,
 * gun and backpack references are cached from the player only while nothing is being fetched.
 */
using UnityEngine;
using System.Collections;

public class CarryFairy : MonoBehaviour {
    FairyBrain brain;
    Gun gun;
    Backpack backpack;
    PlayerHead head;
    CarryItem fetchSubject;
    bool carries;
    private bool ISFETCHING
    {
        get { return fetchSubject != null; }
    }
    private Player player
    {
        get { return GameControls.player; }
    }
	// Use this for initialization
	void Start ()
    {
        brain = GetComponent<FairyBrain>();
        StartCoroutine(CheckFetchSubject());
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The brain wanders near the player by itself only while no item is being fetched.
        brain.ISIDLE = !ISFETCHING;
        if(ISFETCHING && !GameControls.player.WRECKED)
        {
            // Cleared first so that an item which has reached the player leaves with onAltar
            // false. It is set back to true further down for as long as the fetch goes on. That
            // keeps the coroutine from choosing it again.
            fetchSubject.onAltar = false;
            if (fetchSubject.ONPLAYER)
            {
                fetchSubject = null;
            }
            else
            {
                if (!carries)
                {
                    brain.PositionTarget = fetchSubject.POSITION;
                }
                else
                {
                    brain.PositionTarget = player.POSITION + Vector2.up;
                    // While carried, the item is pinned half a unit below the companion and its
                    // velocity is zeroed every frame. Its collider becomes a trigger so it passes
                    // through geometry on the way.
                    fetchSubject.physics.BODY.position = brain.Position + Vector2.down * 0.5f;
                    fetchSubject.physics.BODY.velocity = Vector2.zero;
                    fetchSubject.physics.COLLIDER.isTrigger = true;
                }
                fetchSubject.onAltar = true;
                Vector2 dif = brain.PositionTarget - brain.Position;
                float magnitude = dif.magnitude;
                // The switch to carrying is latched and only reset in the else branch. It happens
                // on reaching the item within 0.5 units, or when CAM.ONSCREEN reports neither the
                // companion nor the item, so that off-view fetches do not stall.
                if (magnitude < 0.5f || (!CAM.ONSCREEN(brain.Position, Vector2.one) && !CAM.ONSCREEN(fetchSubject.POSITION, Vector2.one)))
                    carries = true;
            }
        }
        else
        {
            carries = false;
            if (player.HASHEAD)
                head = player.head;
            if (player.HASGUN)
                gun = player.gun;
            if (player.HASBACKPACK)
                backpack = player.backpack;
        }
	}
    IEnumerator CheckFetchSubject()
    {
        while(true)
        {
            if(!ISFETCHING)
            {
                // Items already on the player, or marked onAltar, are skipped, so a claimed item
                // is never chosen twice.
                if(head != null && !head.item.ONPLAYER && !head.item.onAltar)
                {
                    fetchSubject = head.item;
                }
                else if(gun != null && !gun.item.ONPLAYER && !gun.item.onAltar)
                {
                    fetchSubject = gun.item;
                }
                else if(backpack != null && !backpack.item.ONPLAYER && !backpack.item.onAltar)
                {
                    fetchSubject = backpack.item;
                }
            }
            else
            {
                bool drop = false;
                // The GetComponent checks run on the CarryItem's own object to learn which kind of
                // item it is. A match with what the player now holds means fetching would be
                // pointless.
                if(player.HASHEAD && fetchSubject.GetComponent<PlayerHead>() != null)
                {
                    drop = true;
                }
                if (player.HASGUN && fetchSubject.GetComponent<Gun>() != null)
                {
                    drop = true;
                }
                if (player.HASBACKPACK && fetchSubject.GetComponent<Backpack>() != null)
                {
                    drop = true;
                }
                if(drop)
                {
                    // Releasing undoes the carry state: the collider is solid again and the
                    // position is passed through GameControls.ClosestInsidePosition before the
                    // item is let go.
                    fetchSubject.onAltar = false;
                    fetchSubject.physics.COLLIDER.isTrigger = false;
                    fetchSubject.physics.POSITION = GameControls.ClosestInsidePosition(fetchSubject.physics.POSITION, 0.25f);
                    fetchSubject = null;
                }
            }
            yield return new WaitForSeconds(Random.Range(0.3f, 0.6f));
        }
    }
}
