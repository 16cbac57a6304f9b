using UnityEngine;

/// <summary>
/// The look of a piece of ground (sb): bright where the level's light falls on it (LIT), dark
/// where it does not.
/// </summary>
public class SurfaceVisuals : MonoBehaviour
{
    public SurfaceBrain sb;
    public bool LIT;

    void Start()
    {
        GetComponent<SpriteRenderer>().color = LIT ? Color.white : new Color(0.3f, 0.3f, 0.3f, 1f);
    }
}
