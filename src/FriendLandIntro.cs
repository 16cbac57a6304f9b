/*
 * Runs the opening scenes with the small companion. It shows input prompts when the player idles
 * or stands under the skull, holds the player or camera still while a cutscene is showing, and
 * makes the companion answer with speech bubbles. Update drives everything: its sally, skull and
 * tree chain does one lookup or reaction per frame. The companion is found first, the head on a
 * later frame, and only then does head-pickup talk begin. Scenes without a DeathTreeBase react to
 * rising rune counts from StateSaver instead.
 */
using UnityEngine;

public class FriendLandIntro : MonoBehaviour
{
    SallySmallBehaviour sally;
    Player p;
    PlayerHead skull;
    bool pickedUpHead;

    float talkAboutHeadTimer;

    SoundEffectsBank sallysfx;

    public bool carryPlayer = true;

    public Vector2 cameraStartpos;

    int runecount;

    DeathTreeBase tree;

    bool hadhead;

    bool atTree;

    CameraBrain cambrain;

    bool pickedUpPlayer;

    Vector2 playerstartpos;

	// Use this for initialization
	void Start ()
    {
        p = GameControls.player;
        // The first tree reminder comes 3 seconds after the player reaches the tree, and later
        // ones come 3 to 6 seconds apart.
        talkAboutHeadTimer = 3f;
        tree = FindObjectOfType<DeathTreeBase>();

        StemHandler.Ambience(true);
        DPrtcls.NoSpawnDelay();

        cambrain = FindObjectOfType<CameraBrain>();

    }

    bool moved;
    float nomovetimer;
    InputTutorialPrompt tut;

    bool hadskull;
    float noskulltimer;

    Vector2 skullpos;

    void Update()
    {
        // After 3 seconds without moving, outside cinematics, the Move prompt shows every frame
        // until the player's platformer reports movement. The frame that first finds the prompt
        // does not show it.
        if (!moved && !GameControls.player.WRECKED && !GameControls.CINEMATIC)
        {
            if (nomovetimer < 3)
            {
                nomovetimer += Time.deltaTime;
            }
            else
            {
                if (tut == null)
                {
                    tut = FindObjectOfType<InputTutorialPrompt>();
                }
                else
                {
                    tut.Move();
                }
                
                if (GameControls.player.plat.moving)
                {
                    moved = true;
                }
            }
        }
        if (!hadskull && skull != null)
        {
            if(GameControls.player.HASHEAD)
            {
                hadskull = true;
            }
            // skullpos is refreshed only while the player is away, so it freezes once the player
            // stands within 0.5 units of it in x. After a second there, the Jump prompt shows
            // until the player has the head.
            if (Mathf.Abs(skullpos.x - GameControls.player.POSITION.x) < 0.5f)
            {
                if (noskulltimer < 1f)
                {
                    noskulltimer += Time.deltaTime;
                }
                else
                {
                    if (tut == null) tut = FindObjectOfType<InputTutorialPrompt>();
                    tut.Jump();
                }
            }
            else
            {
                skullpos = skull.transform.position;
            }
        }

        if (carryPlayer)
        {
            // While the cutscene is showing, the player is pinned with zero velocity at the
            // position from the first such frame; pickedUpPlayer keeps that first position from
            // being replaced.
            if (!CutSceneManager.HIDDEN)
            {
                Player p = GameControls.player;
                if (!pickedUpPlayer) playerstartpos = p.POSITION;
                p.POSITION = playerstartpos;
                p.plat.VELOCITY = Vector2.zero;
                pickedUpPlayer = true;
            }
            // When the player is wrecked, the camera brain is switched off and the camera is
            // parked at (-10, 5, -10).
            cambrain.activated = !GameControls.player.WRECKED;
            CAM.inst.activated = cambrain.activated;
            if (!cambrain.activated)
            {
                Vector3 newpos = new Vector3(-10, 5, -10);
                Camera.main.transform.position = newpos;
                CAM.SET(newpos);
            }
        }
        else
        {
            cambrain.activated = CutSceneManager.HIDDEN;
            CAM.inst.activated = cambrain.activated;
            if (!CutSceneManager.HIDDEN)
            {
                Vector3 newpos = new Vector3(-10, 3, -10);
                Camera.main.transform.position = newpos;
                CAM.SET(newpos);
                GameControls.player.scon.LoadAnimation("idle", true);
            }
        }
        if (sally == null)
        {
            sally = FindObjectOfType<SallySmallBehaviour>();
            // The first run needs a SallySmallBehaviour in the scene. A sound bank is added to it
            // so its lines can play.
            sallysfx = sally.gameObject.AddComponent<SoundEffectsBank>();
        }
        else if (skull == null && tree != null)
        {
            skull = FindObjectOfType<PlayerHead>();
        }
        else if (tree != null)
        {
            if(!pickedUpHead)
            {
                if(p.HASHEAD)
                {
                    pickedUpHead = true;
                    ParticleBank.SPAWN.SpeechBubble(sally.scon, SpeechSubjectBubble.SpeechBubbleType.happy);
                    sallysfx.SallySpeak(2f);

                }
                else if(atTree)
                {
                    // The countdown pauses while debug controls drive the companion.
                    if (!DebugControls.controllingSally)
                    {
                        talkAboutHeadTimer -= Time.deltaTime;
                    }

                    if (talkAboutHeadTimer < 0)
                    {
                        talkAboutHeadTimer = Random.Range(3f, 6f);

                        ParticleBank.SPAWN.SpeechBubble(sally.scon, skull.scon, true);
                        sallysfx.SallySpeak(1.5f);
                    }
                }
            }
        }
        else if (StateSaver.inst != null && StateSaver.inst.runecount > runecount)
        {

            // Reacts once for each rise in StateSaver's runecount, counting from 0, with an even
            // chance of either face bubble.
            runecount = StateSaver.inst.runecount;

            if (Random.Range(0, 100) < 50)
            {
                ParticleBank.SPAWN.SpeechBubble(sally.scon, SpeechSubjectBubble.SpeechBubbleType.dface);

            }
            else
            {
                ParticleBank.SPAWN.SpeechBubble(sally.scon, SpeechSubjectBubble.SpeechBubbleType.pface);
            }
            sallysfx.SallySpeak(1.5f);
        }

        if (!DebugControls.controllingSally)
        {
            if (PlayerControls.ShootOnDown() || PlayerControls.ReloadOnDown())
            {
                PlayerTalking();
            }
        }

        if(tree != null)
        {
            if (!GameControls.player.HASHEAD)
            {
                // Until the player first has the head, the camera is pulled to a point 4 units
                // left of and 5 above the tree whenever the tree is on screen. hadhead latches, so
                // this stops for good once the head is picked up.
                if (!hadhead && CAM.ONSCREEN(tree.transform.position))
                {
                    if (cambrain == null)
                    {
                        cambrain = FindObjectOfType<CameraBrain>();
                    }

                    cambrain.HighjackCamera(tree.POSITION + Vector2.up * 5 + Vector2.left * 4);
                    atTree = true;
                }
            }
            else
            {
                hadhead = true;
                atTree = false;
            }
        }

    }

    /// <summary>
    /// The player's bubble is a question until the head pickup has been seen, and happy after that.
    /// pickedUpHead is only set in scenes that have a tree.
    /// </summary>
    void PlayerTalking()
    {
        p.sfx.PlayerTalk();
        if (!pickedUpHead)
        {
            ParticleBank.SPAWN.SpeechBubble(p.scon, SpeechSubjectBubble.SpeechBubbleType.question);
        }
        else
        {
            ParticleBank.SPAWN.SpeechBubble(p.scon, SpeechSubjectBubble.SpeechBubbleType.happy);
        }
    }
}
