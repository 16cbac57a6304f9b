using UnityEngine;

/// <summary>
/// The plain skull head: the regular head, which PlayerItemSpawner.GetSkullHead looks for among
/// the heads.
/// </summary>
public class SkullHead : MonoBehaviour
{
    PlayerHead head;

    void Start()
    {
        head = GetComponent<PlayerHead>();
        gameObject.name = "skullhead";
        head.mType = PlayerHead.HeadType.regular;
    }
}
