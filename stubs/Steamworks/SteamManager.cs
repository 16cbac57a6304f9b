// Plain stand-in of the Steamworks.NET SteamManager script (global namespace): no Steam client runs here, so it is never initialized.
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    public static bool Initialized
    {
        get { return false; }
    }

    // As Steamworks.NET's does before it tries to start Steam: the object outlives scene loads.
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
