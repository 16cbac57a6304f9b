/*
 * Runs the player's death sequence and the ankh revival. When LifeShit's OnDeath fires outside
 * debug god mode, the sequence is armed, a death is recorded, time is frozen, the controller
 * rumbles and child line lights are pushed. While armed and not paused, Update counts unscaled
 * time. After 1 second a held ankh revives the player through AnkhEffect. After 3 seconds the
 * player's circle colliders become triggers so the body drops through the level, with deaddrop
 * then deadfalling animations. Until then the body lies in a dead pose or falls facing its
 * velocity. When death happens without arming, a grounded player is revived by any key instead.
 */
using UnityEngine;

public class DeathEffect : MonoBehaviour {
    Player player;
    LifeShit life;
    LightCreator lights;
    CircleCollider2D[] circ;
    SoundEffectsBank sfx;

    float freezetime;
    float deadlandtimer;
    float droptimer;
    bool activated;

    private void Awake()
    {
        player = GetComponent<Player>();
        life = GetComponent<LifeShit>();
        lights = GetComponent<LightCreator>();
        circ = GetComponents<CircleCollider2D>();
    }
    // Use this for initialization
    void Start()
    {
        life.OnDeath += OnDeath;
        sfx = GetComponent<SoundEffectsBank>();
        Reset();
    }

    void Update()
    {
        if(activated && !GameControls.god.gameispaused)
        {
            // Unscaled time is used because timeScale is 0 at the start of the sequence.
            droptimer += Time.unscaledDeltaTime;
            if (droptimer > 3)
            {
                // Only the first collider is tested; all of them are switched together, so this
                // runs once.
                if(!circ[0].isTrigger)
                {
                    foreach(CircleCollider2D c in circ)
                    {
                        c.isTrigger = true;
                    }
                }
                deadlandtimer += Time.deltaTime;
            }
            if(droptimer > 1 && Player.ANKHED)
            {
                AnkhEffect();
            }
            if(life.DEAD)
            {
                player.plat.canmove = false;
                if(circ[0].isTrigger)
                {
                    player.scon.SetRotationTarget(Vector2.zero, 0.2f);
                    player.scon.SetRotation(Vector2.zero, 180);
                    if(player.scon.ANIMNAME == "dead")
                    {
                        player.scon.LoadAnimation("deaddrop", false);
                        player.scon.LOOPING = false;
                        sfx.PlayerDroplet();
                    }
                    else if(player.scon.ONLASTFRAME)
                    {
                        player.scon.LoadAnimation("deadfalling", true);
                        player.scon.LOOPING = true;
                    }
                } else if(player.plat.GROUNDED && !player.plat.swimming.INWATER || player.plat.swimming.ONWATERGROUND)
                {
                    player.scon.LoadAnimation("dead", true);
                    player.scon.SetRotationFully(player.plat.lastSurface.normal);
                }
                else
                {
                    player.scon.LoadAnimation("deadfalling", true);
                    player.scon.SetRotationFully(-player.plat.VELOCITY);
                }

                // After a 0.1-second freeze in unscaled time, timeScale eases back toward 1 and
                // snaps to exactly 1 once it passes 0.9.
                freezetime -= Time.unscaledDeltaTime;
                if(freezetime < 0)
                {
                    Time.timeScale = Mathf.Lerp(Time.timeScale, 1, 1 * Time.unscaledDeltaTime);
                    if (Time.timeScale > 0.9f)
                        Time.timeScale = 1;
                }
            }
        }
        // This branch is reached when the player is dead without the sequence armed, for example
        // when god mode skipped it.
        if(!activated && player.life.DEAD)
        {
            if (player.plat.GROUNDED)
            {
                if (PlayerControls.AnyKey())
                {
                    player.life.ComeBackToLife(1);
                    player.OnYourFeet();
                }
                player.scon.LoadAnimation("dead", true);
            }
            else
            {
                player.scon.LoadAnimation("deadfalling", true);
            }
        }
    }

    void OnDeath()
    {
        if(!DebugControls.debugGodMode)
        {
            activated = true;
            StateSaver.AddDeath();   
                  
            StemHandler.PlayerDeath();
            LevelSettings.SETTINGS.blackAndWhite = true;
            Time.timeScale = 0;
            LineLight[] ls = GetComponentsInChildren<LineLight>();
            PlayerControls.Rumble(0.6f, 0.7f);
            if(ls!= null)
            {
                foreach(LineLight l in ls)
                {
                    l.Push(0.1f);
                }
            }
        }
    }

    public void Reset()
    {
        droptimer = 0;
        deadlandtimer = 0;
        freezetime = 0.1f;
        activated = false;
    }

    /// <summary>
    /// Revives the player and disarms the sequence, sets the achievement through SteamHandler,
    /// spawns effects 3 units above the player and destroys every ankh-type Backpack in the scene.
    /// FreezeFrame then nearly stops time 0.1 seconds later.
    /// </summary>
    private void AnkhEffect()
    {
        SteamHandler.SetAchievement("ankh");
        player.life.ComeBackToLife(1);
        player.OnYourFeet();
        activated = false;
        player.ankhed = false;
        Invoke("FreezeFrame", 0.1f);
        StemHandler.Nothing(60);
        Vector2 epos = player.POSITION + Vector2.up * 3;
        DPrtcls.Spawn(DPrtcls.Type.ankhused, epos, player.scon);
        DPrtcls.Spawn(DPrtcls.Type.bigexplosion, epos, player.scon);
        DPrtcls.Spawn(3,DPrtcls.Type.smallexplosion, epos, player.scon);
        DPrtcls.Spawn(5,DPrtcls.Type.bigblood, epos, player.scon);
        Backpack[] backs = FindObjectsOfType<Backpack>();
        for(int i=0;i<backs.Length;i++)
        {
            if(backs[i].mType == Backpack.Type.ankh)
            {
                DPrtcls.Spawn(3, DPrtcls.Type.smallexplosion, backs[i].transform.position, player.scon);
                Destroy(backs[i].gameObject);
            }
        }
        player.sfx.BackpackUse(Backpack.Type.ankh);
        Reset();
    }
    void FreezeFrame()
    {
        Time.timeScale = 0.001f;
    }

}
