using UnityEngine;

/// <summary>
/// A boss of the cave boss level: an enemy (enemy) whose life the level watches, crying out when
/// it is hurt and when it dies. Once it notices the player (within reach, out of the entry) it
/// flies at them, halting while a hit stuns it; a touch is its attack and hurts the player. It
/// thuds when it bumps the level.
/// </summary>
[RequireComponent(typeof(EnemyBrain))]
[RequireComponent(typeof(PhysicsObject))]
public class CaveBoss : MonoBehaviour {

    public EnemyBrain enemy;
    public float speed = 2.5f, reach = 5f;

    PhysicsObject phys;
    SoundEffectsBank sfx;
    bool aggro, touching;

    void Awake () {
        enemy = GetComponent<EnemyBrain>();
        phys = GetComponent<PhysicsObject>();
    }

    void Start () {
        sfx = gameObject.AddComponent<SoundEffectsBank>();
        enemy.life.OnHurt += sfx.CaveBossHurt;
        enemy.life.OnDeath += sfx.CaveBossDeath;
        phys.OnHitSurface += sfx.CaveBossWallBump;
    }

    void Update () {
        if (!aggro) {
            if (ButtHoleEntry.STUCKINABUTT || enemy.DistanceToPlayer() > reach)
                return;
            aggro = true;
            sfx.CaveBossAggro();
        }
        if (enemy.life.STUNNED) {
            phys.VELOCITY = Vector2.zero;
            return;
        }
        Vector2 dir = (GameControls.player.POSITION - enemy.POSITION).normalized;
        phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, dir * speed, 2f * Time.deltaTime);
        bool touch = GameControls.OnPlayer(gameObject, 1f);
        if (touch && !touching)
            sfx.CaveBossAttack();
        if (touch)
            GameControls.player.Hurt(dir);
        touching = touch;
    }
}
