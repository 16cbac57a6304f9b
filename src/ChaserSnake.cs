using UnityEngine;

/// <summary>
/// A snake of the down world's boss level. It waits until the level starts the chase, then goes
/// for the player, keeping height above them while stayAbove holds (the level releases it at the
/// bottom of the fall); a touch hurts the player. It is gone once its life dies.
/// </summary>
[RequireComponent(typeof(LifeShit))]
public class ChaserSnake : MonoBehaviour {

    public bool chaseStarted;
    public bool stayAbove = true;
    public float speed = 8f, height = 6f;

    LifeShit life;
    CircleCollider2D body;
    Vector2 velocity;

    void Start () {
        life = GetComponent<LifeShit>();
        body = GetComponent<CircleCollider2D>();
        life.OnDeath += OnDeath;
    }

    void Update () {
        if (!chaseStarted)
            return;
        Vector2 pos = transform.position;
        Vector2 target = GameControls.player.POSITION;
        if (stayAbove)
            target.y += height;
        velocity = Vector2.Lerp(velocity, (target - pos).normalized * speed, 2f * Time.deltaTime);
        transform.position = pos + velocity * Time.deltaTime;
        if (GameControls.OnPlayer(gameObject, body.radius))
            GameControls.player.Hurt(velocity.normalized);
    }

    void OnDeath () {
        Destroy(gameObject);
    }
}
