using UnityEngine;

/// <summary>
/// A light along a line. Push(amount) flashes it brighter and it eases back over unscaled time,
/// so it still shows while the game is frozen. Nothing is drawn here; the light keeps its state.
/// </summary>
public class LineLight : MonoBehaviour
{
    public float level = 1f;

    float push;

    public void Push(float amount)
    {
        push += amount;
    }

    void Update()
    {
        push = Mathf.Lerp(push, 0f, 6f * Time.unscaledDeltaTime);
    }
}
