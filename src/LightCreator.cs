using UnityEngine;

/// <summary>
/// The light an object gives off. Its brightness eases toward its level each frame: Dim() keeps
/// it dark for that frame, Push(amount) flashes it brighter, Die() fades it out for good and
/// removes it. SetPosition places the light away from its object; isPlayer marks the light of
/// something the player carries. Nothing is drawn here; the light keeps its state.
/// </summary>
public class LightCreator : MonoBehaviour
{
    public float level = 1f;
    public bool isPlayer;

    float brightness;
    float push;
    bool dimmed;
    bool dying;
    Vector2 offset;

    public void Dim()
    {
        dimmed = true;
    }

    public void Push(float amount)
    {
        push += amount;
    }

    public void Die()
    {
        dying = true;
    }

    public void SetPosition(Vector2 pos)
    {
        offset = pos - (Vector2)transform.position;
    }

    void Update()
    {
        float target = dimmed || dying ? 0f : level;
        brightness = Mathf.Lerp(brightness, target + push, 12f * Time.deltaTime);
        push = Mathf.Lerp(push, 0f, 6f * Time.deltaTime);
        dimmed = false;

        if (dying && brightness < 0.01f)
        {
            Destroy(this);
        }
    }
}
