using UnityEngine;

/// <summary>
/// Removes its object once it is off screen, 2 units past the edge.
/// </summary>
public class DieOffscreen : MonoBehaviour
{
    void Update()
    {
        if (!CAM.ONSCREEN(transform.position, 2f, 2f))
            Destroy(gameObject);
    }
}
