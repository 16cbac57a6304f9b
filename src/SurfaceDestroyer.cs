/*
 * DestroyDarkSurfaces destroys every SurfaceVisuals object that is not LIT, along with the object
 * behind its sb reference.
 */
using UnityEngine;

public class SurfaceDestroyer : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void DestroyDarkSurfaces()
    {
        SurfaceVisuals[] surfaces = FindObjectsOfType<SurfaceVisuals>();
        for (int i = 0, l = surfaces.Length; i < l; i++)
        {
            if (!surfaces[i].LIT)
            {
                Destroy(surfaces[i].gameObject);
                Destroy(surfaces[i].sb.gameObject);
            }
        }
    }
}
