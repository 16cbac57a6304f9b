using UnityEngine;

/// <summary>
/// A speech bubble over a speaker that shows a face (type), or another sprite (subject), and goes
/// away after a second and a half. With no speaker it stays where it was put.
/// </summary>
public class SpeechSubjectBubble : MonoBehaviour
{
    public enum SpeechBubbleType { love, happy, uface, sad, xface, maybelove, dface, question, pface, dotface, add, dots }

    public SpeechBubbleType type;
    public SCON speaker;
    public SCON subject;
    public int side = 1;

    SpriteRenderer ren;

    void Awake()
    {
        ren = gameObject.AddComponent<SpriteRenderer>();
        Destroy(gameObject, 1.5f);
    }

    public void Setup(SCON speaker, SCON subject, SpeechBubbleType type, int side)
    {
        this.speaker = speaker;
        this.subject = subject;
        this.type = type;
        this.side = side;

        if (subject != null)
        {
            ren.sprite = subject.GetComponent<SpriteRenderer>().sprite;
        }
        else
        {
            ren.sprite = Resources.Load<Sprite>("speechbubble_" + type);
        }
        transform.position += new Vector3(0.5f * side, 1f, 0f);
    }

    void Update()
    {
        if (speaker != null)
        {
            transform.position = speaker.transform.position + new Vector3(0.5f * side, 1f, 0f);
        }
    }
}
