using UnityEngine;

/// <summary>
/// A direction inside the unit circle that wanders at random: DIR drifts toward a random point and
/// a new point is picked once it is near.
/// </summary>
public class RanDir : MonoBehaviour
{
    public bool unscaledByTime;
    public Vector2 DIR;

    float speed = 4f;
    Vector2 target;

    void Update()
    {
        float dt = unscaledByTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if ((target - DIR).magnitude < 0.1f)
            target = Random.insideUnitCircle;
        DIR = Vector2.Lerp(DIR, target, speed * dt);
    }

    public void SetSpeed(float s)
    {
        speed = s;
    }

    /// <summary>
    /// DIR scaled by x across and y up (by x both ways when y is left out).
    /// </summary>
    public Vector2 Dir(float x, float y)
    {
        return new Vector2(DIR.x * x, DIR.y * y);
    }

    public Vector2 Dir(float x)
    {
        return DIR * x;
    }
}
