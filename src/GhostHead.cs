/*
 * Configures the ghost head: two life, a small sprite offset, a fixed name and ghost type.
 */
using UnityEngine;

public class GhostHead : MonoBehaviour
{
    PlayerHead head;

    void Start()
    {
        head = GetComponent<PlayerHead>();

        head.SetAnimation(128);
        head.SetLife(2);
        head.SetSpriteOffset(0.1f, 0);
        gameObject.name = "ghosthead";
        head.mType = PlayerHead.HeadType.ghost;
    }
}
