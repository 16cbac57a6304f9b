using UnityEngine;

/// <summary>
/// A boss of the cave boss level: an enemy (enemy) whose life the level watches, crying out when
/// it is hurt and when it dies.
/// </summary>
[RequireComponent(typeof(EnemyBrain))]
public class CaveBoss : MonoBehaviour {

    public EnemyBrain enemy;

    SoundEffectsBank sfx;

    void Awake () {
        enemy = GetComponent<EnemyBrain>();
    }

    void Start () {
        sfx = gameObject.AddComponent<SoundEffectsBank>();
        enemy.life.OnHurt += sfx.CaveBossHurt;
        enemy.life.OnDeath += sfx.CaveBossDeath;
    }
}
