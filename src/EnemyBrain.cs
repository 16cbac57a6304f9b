using UnityEngine;

/// <summary>
/// Makes its object an enemy: where it is, its life and sprite, and the skull its death shows. It
/// counts itself among the run's enemies at Start; alive, its touch hurts the player unless it is
/// harmless. Its death counts a kill, which feeds the combo and the score (past the combo's first
/// tier it leaves a ComboTierSkull), and removes it.
/// </summary>
public class EnemyBrain : MonoBehaviour
{
    public enum SkullType { basic, robot, big }

    /// <summary>
    /// Its touch does not hurt: a chest, the merchant.
    /// </summary>
    public bool harmless;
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

    void Update()
    {
        if (!harmless && !life.DEAD && GameControls.OnPlayer(gameObject, 0.5f))
            GameControls.player.Hurt((GameControls.player.POSITION - POSITION).normalized);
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
        if (StateSaver.COMBO.TIER > 1)
            new GameObject("ComboTierSkull").AddComponent<ComboTierSkull>().Setup(this);
        Destroy(gameObject);
    }
}
