/*
 * Drives a physics-moved companion toward PositionTarget. While ISIDLE is set, it picks that
 * target itself, near the player. Otherwise other code, such as CarryFairy, sets the target. The
 * target velocity is twice the offset to the target, capped at 8, and the actual velocity eases
 * toward it at rate 2 per second. For example, a target 3 units away asks for 6, while one 5 units
 * away asks for 10, which is capped to 8. The object survives scene loads, jumps to the player
 * when a level loads, and destroys itself when the player is dead.
 */
using UnityEngine;

public class FairyBrain : MonoBehaviour
{
    public SCON scon;

    float dustTimer = 0;
    Vector2 veltarget;
    Loot loot;
    RanDir idleOffset;
    PhysicsObject phys;
    Vector2 targetpos;
    bool idle;
    public Vector2 PositionTarget
    {
        get { return targetpos; }
        set { targetpos = value; }
    }
    public Vector2 Position
    {
        get { return phys.POSITION; }
    }
    private Player player
    {
        get { return GameControls.player; }
    }
    public bool ISIDLE
    {
        get { return idle; }
        set { idle = value; }
    }
    void Start ()
    {
        phys = GetComponent<PhysicsObject>();
        loot = GetComponent<Loot>();
        scon = GetComponentInChildren<SCON>();
        scon.AddAnimation("idle", 237, 6, true);
        // Kept across scene loads; OnLevelWasLoaded then moves it to the player.
        DontDestroyOnLoad(gameObject);
        idleOffset = gameObject.AddComponent<RanDir>();
    }
    void OnLevelWasLoaded(int level)
    {
        transform.position = player.POSITION;
    }

    // Update is called once per frame
    void Update ()
    {
        dustTimer += Time.deltaTime;
        // Dust is emitted whenever more than 0.01 seconds have built up, so at most once per
        // frame.
        if(dustTimer > 0.01f)
        {
            ParticleBank.SPAWN.FairyDust(scon);
            dustTimer = 0f;
        }
        if(ISIDLE)
        {
            // The idle spot is up and to the left of the player, shifted by a value from RanDir.
            targetpos = player.POSITION + new Vector2(-2, 2) + idleOffset.Dir(2.5f, 1);
        }
        float maxspeed = 8;
        Vector2 epos = targetpos - phys.POSITION;
        veltarget = epos * 2;
        if (veltarget.magnitude > maxspeed)
        {
            veltarget = veltarget.normalized * maxspeed;
        }
        phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, veltarget, 2 * Time.deltaTime);
        scon.SetRotationTarget(phys.VELOCITY, 0.2f);
        if (GameControls.player.life.DEAD)
        {
            Destroy(gameObject);
        }
    }
}
