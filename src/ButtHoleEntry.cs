using UnityEngine;

/// <summary>
/// Where the player enters a level; the camera leans from it toward the exit. From the moment it
/// is made it holds the player inside, unseen (STUCKINABUTT); at the player's first move or jump
/// it drops the player out, whole again.
/// </summary>
public class ButtHoleEntry : MonoBehaviour
{
    public static bool STUCKINABUTT;

    SoundEffectsBank sfx;

    // Made in its door's Start, before the level's first Update, so no exit door ever finds the
    // player where the last level left it.
    void Awake()
    {
        sfx = GetComponent<SoundEffectsBank>();
        STUCKINABUTT = true;
        Hold();
    }

    void Update()
    {
        if (!STUCKINABUTT)
        {
            return;
        }
        Hold();
        if (PlayerControls.StickInput() != Vector2.zero || PlayerControls.JumpOnDown())
        {
            STUCKINABUTT = false;
            Player player = GameControls.player;
            player.transform.localScale = Vector3.one;
            player.plat.circ.isTrigger = false;
            sfx.DoorwayPoop();
        }
    }

    void OnDestroy()
    {
        STUCKINABUTT = false;
    }

    // Just under the mouth of the butt, which hangs from the ceiling.
    void Hold()
    {
        Player player = GameControls.player;
        player.POSITION = (Vector2)transform.position + Vector2.down * 0.5f;
        player.plat.VELOCITY = Vector2.zero;
        player.transform.localScale = Vector3.zero;
    }
}
