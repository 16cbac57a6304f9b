using UnityEngine;

/// <summary>
/// A rune's glyph: a flickering sprite on a child of its own, lit or dark. A glyph that has not
/// played its sound yet plays the rune's spawn sound on its first frame.
/// </summary>
public class Glyph : MonoBehaviour
{
    public bool showLevelIndex;
    public bool playedSound = true;
    public Loot loot;

    SCON scon;
    FlickeringColor flicker;
    SoundEffectsBank sfx;

    public SCON SCON
    {
        get { return scon; }
    }

    void Awake()
    {
        loot = GetComponent<Loot>();
        GameObject sprite = new GameObject("sprite");
        sprite.transform.SetParent(transform, false);
        scon = sprite.AddComponent<AnimationBrain>().scon;
        flicker = gameObject.AddComponent<FlickeringColor>();
        flicker.myColor = FlickeringColor.GameColors.COLLECTIBLE;
        scon.flicker = flicker;
        sfx = gameObject.AddComponent<SoundEffectsBank>();
    }

    void Update()
    {
        if (!playedSound)
        {
            playedSound = true;
            sfx.RuneSpawn();
        }
    }

    public void MakeLight()
    {
        flicker.exp = 1f;
    }

    public void MakeDark()
    {
        flicker.exp = 0.3f;
    }
}
