/*
 * Configures a head as the ant type with three life points and, while worn, lets a jump press in
 * midair cancel any downward speed.
 */
using UnityEngine;

public class AntHead : MonoBehaviour
{
    // VARS
    PlayerHead head;

    // STARTUP
    void Start()
    {
        head = GetComponent<PlayerHead>();

        head.SetAnimation(98);
        head.SetLife(3);
        head.scon.SetSpritePositions(new Vector2(0f, 0.16f));

        head.mType = PlayerHead.HeadType.ant;
    }

    // MAIN LOOP
    void Update()
    {
        if (head.item.ONPLAYER)
        {
            Player pp = head.item.player;

            if (PlayerControls.Jump() && !pp.WRECKED && !pp.plat.GROUNDED)
            {
                // Only a negative y is cleared; upward speed and all horizontal speed are kept.
                pp.plat.VELOCITY = pp.plat.VELOCITY.y < 0 ? new Vector2(pp.plat.VELOCITY.x, 0) : pp.plat.VELOCITY;
            }
        }
    }
}
