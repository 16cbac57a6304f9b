using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's kill-streak skull: its text shows the running combo, and is empty when none runs.
/// </summary>
public class HUDStreakSkull : MonoBehaviour
{
    Text text;

    void Start()
    {
        text = GetComponentInChildren<Text>();
    }

    void Update()
    {
        if (StateSaver.COMBO != null && StateSaver.COMBO.ISACTIVE)
            text.text = "x" + StateSaver.COMBO.CURRENT;
        else
            text.text = string.Empty;
    }
}
