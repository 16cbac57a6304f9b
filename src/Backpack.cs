using UnityEngine;

/// <summary>
/// The backpack the player carries; Type names each kind and mType is this one's.
/// </summary>
public class Backpack : MonoBehaviour
{
    public enum Type { nothing, ball, normal, invincibility, fastShot, ankh, explosion }

    public Type mType = Type.normal;
    public CarryItem item;

    void Awake()
    {
        item = GetComponent<CarryItem>();
    }

    void Start()
    {
        item.OnBeforePickup += BeforeWorn;
        item.OnPickup += Worn;
        item.OnDrop += TakenOff;
        item.OnHurtDrop += TakenOff;
    }

    // A backpack already carried is swapped for this one only with the reload press.
    void BeforeWorn()
    {
        if (item.player.HASBACKPACK)
            item.player.SwapOrRefuse(item, item.player.backpack.item);
    }

    void Worn()
    {
        item.player.backpack = this;
        item.player.sfx.BackpackPickup(mType);
    }

    void TakenOff()
    {
        item.player.LoseBackpack();
        item.player.sfx.BackpackDrop();
    }
}
