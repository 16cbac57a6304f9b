using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A snake's body. The part CreateBody hands back is the head, at the far end; it glides toward
/// POSITIONTARGET. The rest of the body is laid each frame by UpdateBody from the owner's mouth:
/// it leaves the mouth along dir and bends round into the head. Gulp sends a swelling from the
/// mouth down to the head over a second.
/// </summary>
public class TailBodyPart : MonoBehaviour
{
    public Vector3 POSITIONTARGET;

    List<SpriteRenderer> parts = new List<SpriteRenderer>();
    float size;
    bool unscaled;
    // How far the swallowed lump has gone, 0 at the mouth to 1 at the head; below 0 when none.
    float gulp = -1f;

    public enum BodyPartTypes
    {
        DoorSnake
    }

    /// <summary>
    /// A body of count parts of the given size, its head at end, kept under the owner so it goes
    /// with it.
    /// </summary>
    public static TailBodyPart CreateBody(GameObject owner, Vector2 end, BodyPartTypes type, int count, int size)
    {
        GameObject go = new GameObject(type.ToString());
        go.transform.SetParent(owner.transform);
        go.transform.position = end;
        TailBodyPart head = go.AddComponent<TailBodyPart>();
        head.POSITIONTARGET = end;
        head.size = size;
        for (int i = 0; i < count; i++)
        {
            GameObject part = new GameObject("part");
            part.transform.SetParent(go.transform);
            head.parts.Add(part.AddComponent<SpriteRenderer>());
        }
        return head;
    }

    void Update()
    {
        float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
        transform.position = Vector3.Lerp(transform.position, POSITIONTARGET, 4f * dt);
        if (gulp >= 0f)
        {
            gulp += dt;
            if (gulp > 1f)
            {
                gulp = -1f;
            }
        }
    }

    public void SetUnscaledAnimations(bool b)
    {
        unscaled = b;
    }

    /// <summary>
    /// The body is drawn just behind the given layer.
    /// </summary>
    public void SetSortingLayer(int layer)
    {
        foreach (SpriteRenderer part in parts)
        {
            part.sortingOrder = layer - 1;
        }
    }

    public void UpdateBody(Vector2 mouth, Vector2 dir, Color color)
    {
        Vector2 end = transform.position;
        Vector2 bend = mouth + dir * (end - mouth).magnitude * 0.5f;
        for (int i = 0; i < parts.Count; i++)
        {
            float t = (i + 1f) / parts.Count;
            float swell = gulp < 0f ? 0f : Mathf.Max(0f, 1f - Mathf.Abs(t - gulp) * 10f);
            parts[i].transform.position = Vector2.Lerp(Vector2.Lerp(mouth, bend, t), Vector2.Lerp(bend, end, t), t);
            parts[i].transform.localScale = Vector3.one * size * (1f + swell);
            parts[i].color = color;
        }
    }

    public void Gulp()
    {
        gulp = 0f;
    }

    public void Kill()
    {
        Destroy(gameObject);
    }
}
