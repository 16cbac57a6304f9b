/*
 * Replays a finished combo tier as a series of explosions at an enemy's position and colour. Setup
 * stores the count as the combo tier minus one. After 0.5 seconds, and then every 0.25 seconds,
 * Update spawns three small explosions and a combo sound and decrements the count, destroying the
 * object once the count reaches zero. For example, tier 3 gives bursts at 0.5 and 0.75 seconds;
 * tier 1 still gives one burst, because the check comes after the decrement.
 */
using UnityEngine;

public class ComboTierSkull : MonoBehaviour
{
    private const float delay = 0.5f;

    private float delaytimer;
    private int value;
    private Vector2 pos;
    private Color color;
    SoundEffectsBank sfx;
    private void Start()
    {
        sfx = gameObject.AddComponent<SoundEffectsBank>();
    }
    private void Update()
    {
        delaytimer -= Time.deltaTime;
        if (delaytimer < 0)
        {
            for (int x = 0; x < 3; x++)
                DPrtcls.Spawn(DPrtcls.Type.smallexplosion, pos, color, Vector2.zero);
            sfx.ComboPoints();
            delaytimer = 0.25f;
            value -= 1;
            if (value <= 0)
                Destroy(gameObject);
        }
    }
    public void Setup(EnemyBrain e)
    {
        pos = e.POSITION;
        color = e.scon.GetColor(0);
        value = StateSaver.COMBO.TIER - 1;
        delaytimer = delay;
    }
}
