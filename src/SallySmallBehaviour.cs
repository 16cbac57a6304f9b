/*
 * Moves a small swimming Sally that follows the player. Update puts up a random speech bubble and
 * plays a sound on the frame the player's WRECKED flag turns from true to false. Movement then
 * steers her physics velocity toward a point offset from the player, or toward a ball for a short
 * time after GetBall. It also picks the swim or idle animation, her facing and how often the flap
 * sound plays. Start fills scon, phys and sfx and registers both animations, which Update relies
 * on.
 */
using UnityEngine;

public class SallySmallBehaviour : MonoBehaviour {

    IntroLevel intro;
    public PhysicsObject phys;
    public SCON scon;
    int lookdir;
    SoundEffectsBank sfx;
    float flapsoundtimer;
    float flapsounddelay = 0.25f;
    bool playerRekt;
    Vector2 followPos;
    bool faceplayer;
    CameraBrain cambrain;
    Vector2 ballpos;
    float ballplaytime;
    float flipDelay;

    public bool INSPECTING {
        get { return scon.ANIMNAME == "idle"; }
    }

    void Start() {
        sfx = GetComponent<SoundEffectsBank>();
        if (sfx == null) {
            sfx = gameObject.AddComponent<SoundEffectsBank>();
        }
        intro = FindObjectOfType<IntroLevel>();
        phys = GetComponent<PhysicsObject>();
        scon = GetComponentInChildren<SCON>();
        scon.AddAnimation("swim", 0, 6, true);
        scon.AddAnimation("idle", 6, 6, true);
        scon.SetSpritePositions(new Vector2(-0.9f, 0f));
        lookdir = 1;
    }

    void Update() {
        // True only on the frame WRECKED goes from true to false.
        if (playerRekt != GameControls.player.WRECKED && playerRekt) {
            int j = 0;
            // Integer Random.Range gives 0 to 5, and each value selects one of the six bubble
            // types.
            int i = Random.Range(0, 6);
            SpeechSubjectBubble.SpeechBubbleType type = SpeechSubjectBubble.SpeechBubbleType.xface;

            if (i == j) type = SpeechSubjectBubble.SpeechBubbleType.xface;
            j++;
            if (i == j) type = SpeechSubjectBubble.SpeechBubbleType.dface;
            j++;
            if (i == j) type = SpeechSubjectBubble.SpeechBubbleType.pface;
            j++;
            if (i == j) type = SpeechSubjectBubble.SpeechBubbleType.dotface;
            j++;
            if (i == j) type = SpeechSubjectBubble.SpeechBubbleType.dots;
            j++;
            if (i == j) type = SpeechSubjectBubble.SpeechBubbleType.love;
            j++;
            ParticleBank.SPAWN.SpeechBubble(scon, type);
            sfx.SallySpeak();
        }
        playerRekt = GameControls.player.WRECKED;

        Movement();
    }

    void Movement() {
        float acceleration = 1f;
        Vector2 targetVelocity = Vector2.zero;

        Vector2 followOffset = Vector2.up * 9f + Vector2.right * 5f;
        followOffset.x *= GameControls.player.plat.LOOKDIR;
        Vector2 targ = GameControls.player.POSITION;
        float playerDist = (targ - phys.POSITION).magnitude;

        // move at half of player's vector (when farther away)
        Vector2 lookOffset = (targ - phys.POSITION) * 0.5f;
        if (lookOffset.magnitude > 8)
            lookOffset = lookOffset.normalized * 8;
        Vector2 lookTarget = targ - lookOffset;

        if (cambrain == null) cambrain = FindObjectOfType<CameraBrain>();

        if (intro != null && intro.InFlowerField(targ)) {
            targ.x = intro.FlowerStart();
            followOffset = Vector2.up * 4f;
            print("in flowers yo");
        }

        // fixed point
        followOffset = new Vector2(-16f, 11f);

        Vector2 followTarget = targ + followOffset;
        // The goal point only moves when the new one is more than 2 units from the old one; for
        // example, a 1.5-unit player step leaves it in place, which keeps Sally from jittering.
        if ((followTarget - followPos).magnitude > 2f) {
            followPos = followTarget;
        } else {
            followTarget = followPos;
        }

        Vector2 toTarget = followTarget - phys.POSITION;
        float toMag = toTarget.magnitude;

        Vector2 toPlayer = GameControls.player.POSITION - followTarget;

        RaycastHit2D sightline = Physics2D.Raycast(followTarget, toPlayer.normalized, toPlayer.magnitude, GameSettings.SETTINGS.surfacemask);
      
      
        // With no surface hit between the follow point and the player, the goal uses 0.3 of the
        // offset, roughly (-4.8, 3.3) from the player.
        if (sightline.collider == null) {
            // retreat back a whole step and go there first
            followTarget = targ + followOffset * 0.3f;
            toTarget = followTarget - phys.POSITION;
            toMag = toTarget.magnitude;
        }

        // Speed fraction is a quarter of the distance, capped at 1; for example, 2 units gives
        // 0.5, and 4 or more gives full speed.
        toTarget = toTarget.normalized * Mathf.Min(1f, toMag * 0.25f);

        targetVelocity = toTarget;

        // Measured before any ball chase, so she turns toward the player only when within 1 unit
        // of the goal.
        faceplayer = (toMag < 1f);

        // For half a second after GetBall, a unit vector toward the ball replaces the follow
        // steering.
        if (ballplaytime > 0f) {
            ballplaytime -= Time.deltaTime;
            Vector2 chasetoball = ballpos - phys.POSITION;
            targetVelocity = chasetoball.normalized;
        }

        // Velocity eases toward at most 7 units per second, covering about deltaTime of the gap
        // each frame.
        phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, targetVelocity * 7f, acceleration * Time.deltaTime);

        // Without a ball, she idles once within 0.4 units of the goal, since 0.4 × 0.25 is 0.1.
        if (targetVelocity.magnitude > 0.1f) {
            scon.LoadAnimation("swim");
            if (faceplayer) {
                targetVelocity = GameControls.player.POSITION - phys.POSITION;
                // towards player
            }
            // Rotating the heading 90 degrees gives the rotation target used for her orientation.
            Vector2 rotTarget = new Vector2(-targetVelocity.y, targetVelocity.x);
            scon.SetRotationTarget(rotTarget);
            Flipping(targetVelocity.x);

            flapsoundtimer += Time.deltaTime;
            // Flaps come faster with speed: standing still waits 0.3125 s between sounds, and 4 or
            // more units per second waits 0.125 s.
            float flRatio = 1.25f - Mathf.Clamp01(phys.VELOCITY.magnitude * 0.25f) * 0.75f;

            if (flapsoundtimer > flapsounddelay * flRatio && !GameControls.CINEMATIC) {
                sfx.SallyFlap();
                flapsoundtimer = 0f;
            }
        } else {
            scon.LoadAnimation("idle");
        }
    }

    public void GetBall(Vector2 pos) {
        ballplaytime = 0.5f;
        ballpos = pos;
    }

    void Flipping(float f) {
        flipDelay -= Time.deltaTime;
        // Facing is reconsidered only every 0.5 to 3 seconds, and flips only when horizontal
        // motion opposes the current side.
        if (flipDelay < 0f) {
            flipDelay = Random.Range(0.5f, 3f);
            int pLook = lookdir;
            if (lookdir < 0 && f > 0f) lookdir = 1;
            if (lookdir > 0 && f < 0f) lookdir = -1;
            if (lookdir != pLook) {
                // The new side is set at once on a squashed scale, then eased to full size with
                // the new sign.
                scon.SetScale(1.1f, lookdir * 0.6f);
                scon.SetScaleTarget(1f, lookdir);
            }
        }
    }

    void PlayerBopping() {
        // bop player!!
        if (GameControls.player.plat.VELOCITY.y < 0f && !GameControls.player.plat.GROUNDED) {
            if (GameControls.OnPlayer(gameObject, 1f)) {

                phys.VELOCITY += Vector2.down * 10f;
                ParticleBank.SPAWN.SpeechBubble(scon, SpeechSubjectBubble.SpeechBubbleType.happy);

                GameControls.player.plat.VELOCITY = Vector2.up * 10f;
                GameControls.player.plat.CANDOUBLEJUMP = true;


                DPrtcls.Spawn(DPrtcls.Type.sweat, transform.position, scon, Vector2.up * 0.5f);
            }
        }
    }
}
