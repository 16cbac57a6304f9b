// The prefabs of the player's part: the player (StateSaver.pre_player), with its body, life,
// controls and sounds, and a child sprite with a blank picture and the player's flickering colour
// (carried items copy it).
using UnityEngine;

public static partial class Scenes
{
    // The layer of the level's surfaces (GameSettings.surfacemask) and the player's own.
    public const int SurfaceLayer = 8;
    public const int PlayerLayer = 9;

    public static GameObject PrePlayer()
    {
        GameObject p;
        if (Prefabs.TryGetValue("Player", out p)) return p;
        p = Prefab("Player", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(LifeShit),
            typeof(SoundEffectsBank), typeof(WaterPhysicsObject), typeof(PlatformerBrain),
            typeof(PlayerControls), typeof(Player), typeof(DeathEffect));
        p.layer = PlayerLayer;
        p.tag = "Player";
        p.transform.position = new Vector3(0f, 0.5f, 0f);
        p.GetComponent<CircleCollider2D>().radius = 0.4f;
        GameObject sprite = Obj("Sprite", p.transform, typeof(SpriteRenderer), typeof(SCON), typeof(FlickeringColor));
        sprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("player");
        sprite.GetComponent<SCON>().flicker = sprite.GetComponent<FlickeringColor>();
        sprite.GetComponent<FlickeringColor>().myColor = FlickeringColor.GameColors.FRIEND;
        return p;
    }
}
