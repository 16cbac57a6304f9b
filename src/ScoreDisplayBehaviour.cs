/*
 * Draws the run's score on the HUD. The shown score counts up toward StateSaver.SCORE_INT and
 * wobbles while counting. Its position follows the HUD offset, and it moves away while the score
 * menu is up. It swells when the combo rises, and its colour shifts by how close the score is to
 * the local highscore.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreDisplayBehaviour : MonoBehaviour
{
    static ScoreDisplayBehaviour inst;
    Text text;
    RectTransform rect;
    RanDir randir;
    int score;
    int combokeeper;
    int highscore;
    float wob;
    float scale,scalebase;
    bool newHighscore;
    float leveltimer;

    public static bool COUNTING
    {
        get
        {
            return StateSaver.inst != null && inst.score < StateSaver.SCORE_INT;
        }
    }
    void Start()
    {
        inst = this;
        text = GetComponent<Text>();
        rect = GetComponent<RectTransform>();
        score = (int)StateSaver.inst.SCORE;
        randir = gameObject.AddComponent<RanDir>();
        randir.unscaledByTime = true;
        scalebase = rect.localScale.x;
        UpdateText();
    }

    void Update()
    {
        leveltimer += Time.deltaTime;
        float unit = Screen.width * 0.02f;
        // unit is 2% of the screen width. With a width of 1000 and HUDPUSH 1: y = -10 - 40 = -50.
        Vector2 addon = new Vector2(0, -unit*0.5f-2*unit*GameSettings.HUDPUSH);
        if(ScoreMenu.ScoreShowing)
        {
            // Moves the text 1000 units up, away from view, while the score menu shows.
            addon.y = 1000;
        }
        rect.anchoredPosition = addon + randir.DIR * wob * 16;
        rect.localRotation = Quaternion.Euler(0,0,wob*randir.DIR.x*20);
        randir.SetSpeed(wob*50);
        if(wob > 0.05f)
        {
            // Decay rate is (1.1 - wob) per unscaled second: slow near 1, faster as it falls, with
            // a floor of 0.05.
            wob -= ( 1.1f -wob) * Time.unscaledDeltaTime;
        }
        else
        {
            wob = 0.05f;
        }
        if(COUNTING)
        {
            // With inst being this component, score grows inside the loop while the re-read bound
            // shrinks. A gap of 25 gives 3 steps and a gap of 100 gives 10, so larger gaps count
            // faster.
            for(int I = 0; I < StateSaver.SCORE_INT - inst.score; I += 10)
            {
                score ++;
            }
            wob = 1;
            UpdateText();
        }
        UpdateColor();

        if(StateSaver.COMBO != null && combokeeper != StateSaver.COMBO.CURRENT)
        {
            if(combokeeper < StateSaver.COMBO.CURRENT)
            {
                scale *= newHighscore ? 1.2f : 1.15f;
            }
            combokeeper = StateSaver.COMBO.CURRENT;
        }
        rect.localScale = Vector3.one * scale;
        scale = Mathf.Lerp(scale, newHighscore ? scalebase * 1.2f : scalebase, 6*Time.unscaledDeltaTime);
    }
    void UpdateText()
    {
        // The text is blank in the DeadLand scene and while the score is 0.
        if(SceneManager.GetActiveScene().name == "DeadLand" || score == 0)
        {
            text.text = string.Empty;
            return;
        }

        text.text = score.ToString();
    }

    void UpdateColor()
    {
        // Text brightness falls by 0.8 for each unit of background colour intensity.
        float colbrightness = 0.9f - COLBOT.ColorIntensity(Camera.main.backgroundColor)* 0.8f;
        float lhigh = StateSaver.LocalHighscore();
        float earnedscore = StateSaver.SCORE_INT;
        float ch = ColorSchemeManager.FRIEND;
        float lerp = 0;
        if(GameControls.ISDAILY)
        {
            if(SteamHandler.DAILYDONE)
            {
                newHighscore = false;
                lerp = 0;
            }
            else
            {
                newHighscore = true;
                lerp = 1;
            }
        }
        else if(lhigh < earnedscore)
        {
            lerp = 1;
            // The highscore sound plays only on the change into the new-highscore state. A best
            // already beaten in the first 0.1 s of the level sets the flag without sound.
            if(!newHighscore && leveltimer > 0.1f)
            {
                GameControls.player.sfx.NewHighscore();
            }
            newHighscore = true;
        }
        else if(lhigh * 0.7f < earnedscore)
        {
            ch = ColorSchemeManager.COLLECTIBLE;
            // Between 70% and 100% of the best, the colour moves toward the collectible colour;
            // with best 1000 and score 800, lerp = 1 - 200/300 = 0.33.
            lerp = 1-((lhigh - earnedscore) / (lhigh * 0.3f));
        }
        else
        {
            lerp = 0;
            newHighscore = false;
        }

        Color col = COLBOT.GENCOLOR(ch, lerp * 0.5f, colbrightness);
        Color bg = Camera.main.backgroundColor;
        col  = COLBOT.BlendColors(col, bg, 0.3f);
        // Fades out with whichever of scene transition or cutscene opacity is higher.
        col.a = 1-Mathf.Max(SceneTransition.OPACITY,CutSceneManager.OPACITY);
        text.color = col;
    }
    
}
