using UnityEngine;

/// <summary>
/// Furnishes rooms: a tomb, altar or rack standing on the ground with a head, gun or backpack on
/// it for sale, and the merchant's hangout.
/// </summary>
public class RoomDecorator : MonoBehaviour
{
    public GameObject headTomb, gunAltar, backPackRack;

    /// <summary>
    /// The merchant at pos and, over the width cells after it, a head, a gun and a backpack for
    /// sale (ones not unlocked yet too, unless unlockedOnly).
    /// </summary>
    public void SpawnMerchantHangout(Vector2 pos, int width, bool unlockedOnly = false)
    {
        DressingSpawner dress = DressingSpawner.PLEASE;
        Vector2 across = Vector2.right * width * LevelChunks.CELL;
        dress.Spawn(dress.merchant, pos);
        SpawnHeadTomb(pos + across / 3f, PlayerItemSpawner.RandomHead(unlockedOnly, false));
        SpawnGunAltar(pos + across * 2f / 3f, PlayerItemSpawner.RandomGun(unlockedOnly, false));
        SpawnBackPackRack(pos + across, PlayerItemSpawner.RandomBackpack(unlockedOnly, false));
    }

    public void SpawnHeadTomb(Vector2 pos, GameObject head)
    {
        Furnish(headTomb, pos, head);
    }

    public void SpawnGunAltar(Vector2 pos, GameObject gun)
    {
        Furnish(gunAltar, pos, gun);
    }

    public void SpawnBackPackRack(Vector2 pos, GameObject backpack)
    {
        Furnish(backPackRack, pos, backpack);
    }

    /// <summary>
    /// The altar at pos holding a copy of item; an altar with no item stands empty.
    /// </summary>
    void Furnish(GameObject altar, Vector2 pos, GameObject item)
    {
        DressingSpawner dress = DressingSpawner.PLEASE;
        SellAltar a = dress.Spawn(altar, pos).GetComponent<SellAltar>();
        if (item != null)
            a.SetSubject(dress.Spawn(item, pos + Vector2.up));
    }
}
