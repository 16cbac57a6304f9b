using UnityEngine;

/// <summary>
/// The head the player wears; HeadType names each kind.
/// </summary>
public class PlayerHead : MonoBehaviour
{
    public enum HeadType { nothing, gun, shit, teddy, ant, ghost, brick, regular, death }
}
