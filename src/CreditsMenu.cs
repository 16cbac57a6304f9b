using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Credits screen: one CreditsText a line, a second apart from the bottom of the screen, rolled up by
/// their shared time; once the last line is above the screen the run ends and the menu loads.
/// </summary>
public class CreditsMenu : MonoBehaviour {
    public GameObject creditsTextPrefab;
    // Language keys, one a line; a key led by # is a title.
    public string[] lines;
    float time;

    List<CreditsText> texts = new List<CreditsText>();
    void Start() {
        Canvas canvas = FindObjectOfType<Canvas>();
        for (int i = 0; i < lines.Length; i++) {
            GameObject go = Instantiate(creditsTextPrefab);
            go.transform.SetParent(canvas.transform);
            CreditsText ct = go.GetComponent<CreditsText>();
            ct.Setup(i, new Vector2(Screen.width * 0.5f, 0), Language.Get(lines[i].TrimStart('#')), lines[i].StartsWith("#"));
            texts.Add(ct);
        }
    }

    void Update() {
        // Real time, as in the menus: the run may have left the game paused.
        time += Time.unscaledDeltaTime;
        foreach (CreditsText ct in texts) {
            ct.SetTime(time);
        }
        CreditsText last = texts[texts.Count - 1];
        if (!SceneTransition.GAMEHIDING && last.Ypos > Screen.height + last.Height) {
            StateSaver.WipeGame();
            SceneTransition.To("Menu");
        }
    }
}
