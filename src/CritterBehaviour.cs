using UnityEngine;

/// <summary>
/// A harmless little creature of the level's dressing: a snail creeps up and down its wall, a fly
/// buzzes around where it was put, a little guy paces to and fro on the ground.
/// </summary>
public class CritterBehaviour : MonoBehaviour
{
    public enum CritterType { Snail, Fly, LittleGuy }

    public CritterType type;
    Vector2 home;
    float t;

    void Start()
    {
        home = transform.position;
        // A random phase so critters put together do not move in step.
        t = Random.Range(0f, 10f);
    }

    void Update()
    {
        t += Time.deltaTime;
        Vector2 offset = Vector2.zero;
        if (type == CritterType.Snail)
            offset = Vector2.up * Mathf.Sin(t * 0.2f) * 0.4f;
        if (type == CritterType.Fly)
            offset = new Vector2(Mathf.Cos(t * 3f), Mathf.Sin(t * 5f)) * 0.5f;
        if (type == CritterType.LittleGuy)
            offset = Vector2.right * Mathf.Sin(t * 0.5f);
        transform.position = home + offset;
    }
}
