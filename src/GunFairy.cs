using UnityEngine;

public class GunFairy : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // CarryFairy is added at runtime, absent until this Start runs.
        this.gameObject.AddComponent<CarryFairy>();
    }
}
