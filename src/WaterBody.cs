using UnityEngine;

/// <summary>
/// A body of water: the box of its transform, centred on its position and as large as its scale.
/// </summary>
public class WaterBody : MonoBehaviour
{
    public bool Contains(Vector2 p)
    {
        Vector2 d = p - (Vector2)transform.position;
        Vector2 half = (Vector2)transform.lossyScale * 0.5f;
        return Mathf.Abs(d.x) <= Mathf.Abs(half.x) && Mathf.Abs(d.y) <= Mathf.Abs(half.y);
    }
}
