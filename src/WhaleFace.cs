using UnityEngine;

/// <summary>
/// Sally's face: LoadEmotion shows the emotion set in emotions, and between Talk and StopTalking
/// her mouth moves. Each emotion has two frames of the sheet, in the order of SallyEmotions: the
/// face still, then the mouth open.
/// </summary>
public class WhaleFace : MonoBehaviour
{
    public enum SallyEmotions { tiredSad, tiredNeutral, surprised, tiredSurprised, happy, idle, happySurprised, lipBiting, EMOTION_LIMIT }

    public SallyEmotions emotions = SallyEmotions.idle;
    public FlickeringColor flicker;

    SCON scon;
    bool talking;

    void Awake()
    {
        scon = GetComponentInChildren<SCON>();
        if (flicker == null)
            flicker = GetComponentInChildren<FlickeringColor>();
        // EMOTION_LIMIT has frames too: the robot levels show it as one of the tired faces.
        for (int i = 0; i <= (int)SallyEmotions.EMOTION_LIMIT; i++)
        {
            scon.AddAnimation(((SallyEmotions)i).ToString(), i * 2, 1);
            scon.AddAnimation(((SallyEmotions)i) + "talk", i * 2, 2);
        }
        LoadEmotion();
    }

    /// <summary>
    /// Shows one of the emotions below EMOTION_LIMIT, chosen at random.
    /// </summary>
    public void RandomEmotion()
    {
        emotions = (SallyEmotions)Random.Range(0, (int)SallyEmotions.EMOTION_LIMIT);
        LoadEmotion();
    }

    public void LoadEmotion()
    {
        scon.LoadAnimation(emotions + (talking ? "talk" : ""));
    }

    public void Talk()
    {
        talking = true;
        LoadEmotion();
    }

    public void StopTalking()
    {
        talking = false;
        LoadEmotion();
    }
}
