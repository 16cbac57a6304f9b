using UnityEngine;

/// <summary>
/// The head the player wears; HeadType names each kind. Its life is the head's own: each hit on
/// the player costs the head a point, and a head out of life breaks. The per-head scripts set the
/// picture (SetAnimation), the life (SetLife) and where the picture sits (SetSpriteOffset).
/// </summary>
public class PlayerHead : MonoBehaviour
{
    public enum HeadType { nothing, gun, shit, teddy, ant, ghost, brick, regular, death }

    public HeadType mType = HeadType.regular;
    public LifeShit life;
    public SCON scon;
    public CarryItem item;
    public HUDAmmo hud;
    int frame;

    void Awake()
    {
        life = GetComponent<LifeShit>();
        if (life == null)
            life = gameObject.AddComponent<LifeShit>();
        scon = GetComponentInChildren<SCON>();
        item = GetComponent<CarryItem>();
        hud = gameObject.AddComponent<HUDAmmo>();
    }

    void Start()
    {
        life.OnDeath += Break;
        item.OnBeforePickup += BeforeWorn;
        item.OnPickup += Worn;
        item.OnDrop += TakenOff;
        item.OnHurtDrop += TakenOff;
    }

    // A head already worn is swapped for this one only with the reload press.
    void BeforeWorn()
    {
        if (item.player.HASHEAD)
            item.player.SwapOrRefuse(item, item.player.head.item);
    }

    void Worn()
    {
        item.player.head = this;
        item.player.sfx.HeadPickup(mType);
    }

    void TakenOff()
    {
        item.player.LoseHead();
        item.player.sfx.HeadDrop(mType);
    }

    void OnDestroy()
    {
        life.OnDeath -= Break;
    }

    /// <summary>
    /// The head's picture is the frame-th of the head sheet.
    /// </summary>
    public void SetAnimation(int f)
    {
        frame = f;
    }

    /// <summary>
    /// A fresh head of n points of life.
    /// </summary>
    public void SetLife(int n)
    {
        life.SetHealth(n);
        life.health = n;
    }

    /// <summary>
    /// Moves the picture up by vert and sideways by horiz.
    /// </summary>
    public void SetSpriteOffset(float vert, float horiz)
    {
        scon.SetSpritePositions(new Vector2(horiz, vert));
    }

    void Break()
    {
        Player p = GameControls.player;
        if (p != null && p.head == this)
            p.LoseHead();
        Destroy(gameObject);
    }
}
