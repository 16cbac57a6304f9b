using UnityEngine;

/// <summary>
/// One link of a lightning trail, from where it came alive (its position) to its end, which
/// follows the start of the next link (its child) while that one lives. A link lives 0.3 seconds
/// and can then come alive again; once its bullet is gone (onyourown) it removes itself instead.
/// </summary>
public class LightningSegment : MonoBehaviour
{
    public bool onyourown;

    SpriteRenderer ren;
    LightningSegment child;
    Vector2 end;
    float life;

    public bool ALIVE
    {
        get
        {
            return life > 0f;
        }
    }

    /// <summary>
    /// Where the next link joins this one.
    /// </summary>
    public Vector2 CONNECTIONPOINT
    {
        get
        {
            return end;
        }
    }

    void Awake()
    {
        ren = gameObject.AddComponent<SpriteRenderer>();
        ren.enabled = false;
    }

    public void ComeAlive(Vector3 pos)
    {
        transform.position = pos;
        end = pos;
        child = null;
        life = 0.3f;
        ren.enabled = true;
    }

    public void SetEnd(Vector3 pos)
    {
        end = pos;
    }

    public void SetChild(LightningSegment seg)
    {
        child = seg;
    }

    public void SetColor(Color c)
    {
        ren.color = c;
    }

    void Update()
    {
        if (ALIVE)
        {
            if (child != null && child.ALIVE)
            {
                end = child.transform.position;
            }
            life -= Time.deltaTime;
            ren.enabled = ALIVE;
        }
        else if (onyourown)
        {
            Destroy(gameObject);
        }
    }
}
