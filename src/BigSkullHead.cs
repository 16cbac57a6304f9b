/*
 * Sets up a heavy head that, while not worn, grabs the player once they come within 2 units,
 * dropping their head, backpack and gun first, and pulls the camera 3 units above itself while it
 * passes the on-screen test. The static instance lets other code ask whether it is worn and
 * whether it counts as small. The first pickup freezes the player and starts a 7 second countdown.
 * Each drop also starts one. When a countdown ends, the head eases toward its stored scale target
 * and plays a sound once.
 */
using UnityEngine;

public class BigSkullHead : MonoBehaviour
{
    //VARS
    PlayerHead head;
    GameObject col;
    CameraBrain cam;

    bool picked;
    float timer;

    float scale;
    bool small = true;

    static BigSkullHead inst;

    /// <summary>
    /// Both static properties read the most recently started instance and assume one exists.
    /// </summary>
    public static bool ONPLAYER { get { return inst.head.item.ONPLAYER;  } }

    public static bool SMALL { get { return inst.small;  } }

    //STARTUP
    void Start()
    {
        inst = this;

        cam = FindObjectOfType<CameraBrain>();

        head = GetComponent<PlayerHead>();
        head.SetAnimation(6);
        head.SetLife(0);
        head.SetSpriteOffset(0f, 0f);

        col = GetComponentInChildren<PolygonCollider2D>().gameObject;

        name = "bigskullhead";

        head.item.OnPickup += OnPicked;
        head.item.OnDrop += OnDropped;

        scale = 1f;

        timer = -1f;
    }

    //MAIN LOOP
    void Update()
    {
        if (!head.item.ONPLAYER)
        {
            Vector2 pp = GameControls.player.POSITION;
            Vector2 me = transform.position;

            Vector2 dif = pp - me;

            if (dif.magnitude < 2f)
            {
                if (GameControls.player.HASHEAD)
                {
                    GameControls.player.head.item.Drop();
                }
                if (GameControls.player.HASBACKPACK)
                {
                    GameControls.player.backpack.item.Drop();
                }
                if (GameControls.player.HASGUN)
                {
                    GameControls.player.gun.item.Drop();
                }

                head.item.Pickup(GameControls.player, 3f);
            }

            if (CAM.ONSCREEN(transform.position, Vector2.one * -2f))
            {
                Vector2 camPos = transform.position;

                camPos.y += 3f;

                cam.HighjackCamera(camPos);
            }
            

            head.SetSpriteOffset(0f, 0f);
        }

        if (head.item.ONPLAYER)
        {
            // The offset scales with the sprite: at scale 1 it is (1.7, 0.5); at scale 0.15 it is
            // (0.17, 0.075).
            head.SetSpriteOffset(1.8f * head.scon.Scale.y - 0.1f, 0.5f * head.scon.Scale.x);
        }

        col.transform.localScale = head.scon.Scale;

        // The collider copies sprite scale, rotation and first sprite position. An upward rotation
        // vector gives Atan2 of 90 degrees, minus 90, so zero rotation.
        col.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(head.scon.ROTATION.y, head.scon.ROTATION.x) * Mathf.Rad2Deg - 90);

        col.transform.localPosition = head.scon.SpritePosition(0);

        if (picked)
        {
            if (timer > 0f)
            {
                timer -= Time.deltaTime;

                small = false;
            }
            else
            {
                // Below 0.8 scale the pickup distance becomes 1, otherwise 3.
                head.item.pickupDistanceTarget  = head.item.pickupDistance = head.scon.scale.x < 0.8f ? 1f : 3f;

                head.scon.SetScaleTarget(scale, scale);

                // small is false only while a countdown was running, so the sound plays once per
                // countdown end.
                if (!small)
                {
                    head.item.sfx.BigSkullShrink();
                }

                small = true;
            }
        }
    }

    //PICK UP THE HEAD
    void OnPicked()
    {
        // picked is never cleared, so the player freeze and the 0.15 target apply only to the
        // first pickup.
        if (!picked)
        {
            scale = 0.15f;

            DebugControls.controllingSally = true;

            Player p = GameControls.player;

            p.plat.moving = false;
            p.scon.LoadAnimation("idle", true);
            p.plat.VELOCITY = Vector2.zero;

            timer = 7f;

            head.item.sfx.BigSkullPickup();

            picked = true;
        }
    }

    //DROP THE HEAD
    void OnDropped()
    {
        // Dropping restores a full-size target, applied only after the new 7 second countdown runs
        // out.
        scale = 1f;

        head.SetSpriteOffset(0f, 0f);

        timer = 7f;
    }
}
