using UnityEngine;

/// <summary>
/// Makes its object an enemy: where it is, its life and sprite, and the skull its death shows. It
/// counts itself among the run's enemies at Start; its death counts a kill, which feeds the combo
/// and the score, and removes it.
/// </summary>
public class EnemyBrain : MonoBehaviour
{
    public enum SkullType { basic, robot, big }

    public SkullType skulltype;
    public int points = 1;
    public LifeShit life;
    public SCON scon;

    Rigidbody2D body;
    Collider2D col;

    public Vector2 POSITION
    {
        get { return transform.position; }
    }

    /// <summary>
    /// The middle of its collider, where shots aim.
    /// </summary>
    public Vector2 BODYCENTER
    {
        get
        {
            if (col == null)
                return POSITION;
            return POSITION + col.offset;
        }
    }

    void Awake()
    {
        life = GetComponent<LifeShit>();
        scon = GetComponentInChildren<SCON>();
        body = GetComponent<Rigidbody2D>();
        col = GetComponent<Collider2D>();
    }

    void Start()
    {
        life.OnDeath += OnDeath;
        StateSaver.AddEnemy();
    }

    /// <summary>
    /// One hit away from the player; called by name (Invoke) when a boss falls.
    /// </summary>
    public void Hurt()
    {
        Vector2 dir = (POSITION - (Vector2)GameControls.player.transform.position).normalized;
        life.Hurt(dir);
    }

    public void Push(Vector2 force)
    {
        if (body != null)
            body.velocity += force;
    }

    public float DistanceToPlayer()
    {
        return (POSITION - (Vector2)GameControls.player.transform.position).magnitude;
    }

    void OnDeath()
    {
        StateSaver.AddKill(gameObject, points);
        Destroy(gameObject);
    }
}
