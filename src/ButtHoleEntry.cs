using UnityEngine;

/// <summary>
/// Where the player enters a level; the camera leans from it toward the exit. The player starts
/// held in it (STUCKINABUTT) and drops out at its first move or jump.
/// </summary>
public class ButtHoleEntry : MonoBehaviour
{
    public static bool STUCKINABUTT;

    SoundEffectsBank sfx;

    void Start()
    {
        sfx = GetComponent<SoundEffectsBank>();
        STUCKINABUTT = true;
    }

    void Update()
    {
        if (!STUCKINABUTT)
        {
            return;
        }
        Player player = GameControls.player;
        player.POSITION = transform.position;
        player.plat.VELOCITY = Vector2.zero;
        if (PlayerControls.StickInput() != Vector2.zero || PlayerControls.JumpOnDown())
        {
            STUCKINABUTT = false;
            sfx.DoorwayPoop();
        }
    }

    void OnDestroy()
    {
        STUCKINABUTT = false;
    }
}
