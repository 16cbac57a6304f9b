/*
 * Lets a brick head remember the gun and backpack its wearer carries and, when that player is
 * wrecked but not dead, put the gun, the backpack and the head itself back on them at zero
 * distance.
 */
using UnityEngine;

public class BrickHead : MonoBehaviour
{
    // VARS
    PlayerHead head;

    Gun gun;
    Backpack backpack;

    bool current;

    // STARTUP
    void Start()
    {
        head = GetComponent<PlayerHead>();

        head.SetAnimation(86);
        head.SetLife(GValues.Get(GValues.INTVALUE.brickHealth));
        head.SetSpriteOffset(0.2f, 0f);
    }

    // MAIN LOOP
    void Update()
    {
        if (head.item.ONPLAYER)
        {
            if (head.item.player.HASGUN)
            {
                gun = head.item.player.gun;
            }
            else
            {
                gun = null;
            }

            if (head.item.player.HASBACKPACK)
            {
                backpack = head.item.player.backpack;
            }
            else
            {
                backpack = null;
            }

            // current stays true after the head falls off until that player wears another head, so
            // the restore still fires for the former wearer.
            current = true;
        }
        else if (head.item.player != null && head.item.player.HASHEAD)
        {
            current = false;
        }

        if (current && head.item.player != null)
        {
            if (head.item.player.WRECKED && !head.item.player.life.DEAD)
            {
                PutStuffBackOn();
            }
        }
    }

    // PUT STUFF BACK ON WHEN YOU DIE
    void PutStuffBackOn()
    {
        // Only items not already on the player are picked up, so repeating this every frame while
        // wrecked adds nothing.
        if (gun != null && !gun.item.ONPLAYER)
        {
            gun.item.Pickup(head.item.player, 0f);
        }

        if (backpack != null && !backpack.item.ONPLAYER)
        {
            backpack.item.Pickup(head.item.player, 0f);
        }

        if (!head.item.ONPLAYER)
        {
            head.item.Pickup(head.item.player, 0f);
        }
    }
}
