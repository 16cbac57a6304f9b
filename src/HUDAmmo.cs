using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ammo (or, on a head, the life) shown over the player while its gun is carried: the rounds left out of the gun's
/// size, e.g. "19/20", and nothing while the gun lies on the ground. It follows the gun each
/// frame; ResetHUD shows a new size at once.
/// </summary>
public class HUDAmmo : MonoBehaviour
{
    Gun gun;
    PlayerHead head;
    Text text;

    void Awake()
    {
        gun = GetComponent<Gun>();
        head = GetComponent<PlayerHead>();
        GameObject g = new GameObject("ammo");
        g.transform.SetParent(transform, false);
        text = g.AddComponent<Text>();
    }

    void LateUpdate()
    {
        ResetHUD();
    }

    public void ResetHUD()
    {
        if (gun != null)
            text.text = gun.item.ONPLAYER ? gun.AMMO + "/" + gun.MAXAMMO : "";
        else
            text.text = head.item.ONPLAYER ? head.life.health + "/" + head.life.MAXHEALTH : "";
    }
}
