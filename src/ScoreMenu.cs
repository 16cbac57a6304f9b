/*
 * Drives the death and score screen as a per-frame state machine in Update. OnDeath, hooked to
 * menu activation, marks the player dead and starts a 1.5 second delay. After the delay, a
 * continue offer runs in which runes are paid into a skull; it is skipped when there are no runes
 * or on a daily run. Leftover runes are then counted into the score, and finally the score is
 * uploaded and the buttons are relabelled for the run type. The static inst lets static members
 * reach the most recently started instance, and Retry, QuickRestart and Die leave the screen by
 * clearing playerdead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Start; NEWGAME dereferences it without a null check, so it needs a started instance.
    /// </summary>
    static ScoreMenu inst;
    public Button continuebtn, exitbtn, scorebtn, statementbtn, restartbtn;
    public bool lastscore;
    public bool showedContinue;
    public bool dailyrun;
    public bool sallylevel;
    Menu menu;
    LogoContainer logo;
    List<Glyph> glyphs = new List<Glyph>();
    List<RanDir> grd = new List<RanDir>();
    /// <summary>
    /// Counts down from 1.5 after OnDeath; a negative value means the intro delay is over.
    /// </summary>
    public float deathtimer;
    public bool playerdead;
    public bool uploadedScore;
    int runes;
    string playtime, score;
    bool newhighscore;
    bool addedRuneScore;
    RectTransform rect;
    bool firstdaily;
    float runescoredelay;
    /// <summary>
    /// Number of retry glyphs paid during the current continue offer; it also indexes the next
    /// glyph to light.
    /// </summary>
    int runespayed;
    ContinueSkull continueSkull;
    bool loadedLevel;

    public static void NEWGAME()
    {
        inst.uploadedScore = false;
    }
    public static bool ScoreShowing
    {
        get
        {
            if (inst == null)
                return false;
            // True only once the death delay has elapsed and the continue stage is finished.
            return inst.playerdead && inst.deathtimer < 0f && inst.showedContinue;
        }
    }
    public static bool ThisIsScoreMenu(Menu m)
    {
        if (inst == null) return false;
        if (m.gameObject.GetInstanceID() == inst.gameObject.GetInstanceID())
            return true;

        return false;
    }

    void Start()
    {
        inst = this;
        rect = GetComponent<RectTransform>();
        menu = GetComponent<Menu>();
        // Fires on every menu activation; OnDeath's playerdead guard ignores repeats.
        menu.OnActivated += OnDeath;

        if (continuebtn != null)
            continuebtn.onPressed.AddListener(Die);
        if (exitbtn != null)
            exitbtn.onPressed.AddListener(Exit);
        if (restartbtn != null)
            restartbtn.onPressed.AddListener(QuickRestart);
    }
    void Update()
    {
        // The stages run in this order: death delay, continue offer, rune counting, then the final
        // score display.
        if (playerdead || lastscore)
        {
            GameControls.god.canpause = false;
            if (deathtimer >= 0f)
            {
                deathtimer -= Time.deltaTime;
                if (deathtimer < 0f)
                {
                    menu.sfx.ScoreScreenDisplay();

                    menu.selectedIndex = 2;

                    // With no runes to spend, the continue offer is skipped entirely.
                    if (StateSaver.RUNECOUNT == 0)
                    {
                        showedContinue = true;
                    }
                }
            }
            else if (!showedContinue && !sallylevel)
            {
                // Cleared so that rune counting runs again after this continue offer.
                addedRuneScore = false;
                ContinueOption();
            }
            else if (!addedRuneScore && !sallylevel)
            {
                // Called each frame until the runes run out, while the score label updates live
                // and the other button texts stay blank.
                CountRuneScore();

                if (scorebtn != null)
                {
                    scorebtn.textKey = "score";
                    scorebtn.SetTextLocalized(" : " + StateSaver.SCORESTRING, true);
                }
                if (statementbtn != null)
                    statementbtn.SetText(string.Empty);
                if (restartbtn != null)
                    restartbtn.SetText(string.Empty);
                if (exitbtn != null)
                    exitbtn.SetText(string.Empty);
                if (continuebtn != null)
                    continuebtn.SetText(string.Empty);
                exitbtn.SetText(" ");
            }
            else
            {
                // Uploads once per death; the flag is cleared when the player is no longer dead
                // and by NEWGAME.
                if (!uploadedScore && !sallylevel)
                {
                    uploadedScore = true;
                    if (dailyrun)
                    {
                        firstdaily = false;
                        // A daily run uploads only when SteamHandler.DAILYDONE is false.
                        if (FirstDaily())
                        {
                            firstdaily = true;
                            SteamHandler.UploadHighscore(true);
                            firstdaily = true; //for credits
                        }
                        else
                            PopupText.Set("Not uploading, haha, you already tried!");
                    }
                    else
                    {
                        SteamHandler.UploadHighscore(false);
                    }
                    // The local highscore is compared after the online upload, and a new best
                    // triggers a sound.
                    newhighscore = StateSaver.CompareAndSaveLocalHighscore(StateSaver.MyScore());
                    if (newhighscore)
                        menu.sfx.NewHighscore();
                }
                if (logo == null)
                {
                    logo = FindObjectOfType<LogoContainer>();
                }
                if (logo != null)
                {
                    logo.y = 1.5f;
                    logo.SetPosition(false);
                }

                menu.LocalizeButtons();

                if (StateSaver.inst != null && scorebtn != null)
                {
                    if (DebugControls.CHEATING)
                    {
                        scorebtn.SetText("###CHEATER###");
                    }
                    else
                    {
                        // A score of "0" drops the "score" label key.
                        if (StateSaver.SCORESTRING == "0")
                        {
                            scorebtn.textKey = string.Empty;
                        }
                        else
                        {
                            scorebtn.textKey = "score";
                        }
                        scorebtn.SetTextLocalized(" : " + StateSaver.SCORESTRING, true);
                    }
                    if (newhighscore)
                    {
                        if (statementbtn != null)
                        {
                            statementbtn.SetText(Language.Get("new highscore"));
                        }
                    }
                }

                // On the last level, the pivot shifts, the extra buttons are removed, and exit
                // becomes the credits button.
                if (lastscore)
                {
                    rect.pivot = new Vector2(0.75f, rect.pivot.y);
                    if (statementbtn != null)
                        Destroy(statementbtn.gameObject);
                    if (restartbtn != null)
                        Destroy(restartbtn.gameObject);
                    if (continuebtn != null)
                        Destroy(continuebtn.gameObject); 

                    menu.selectedIndex = 4;
                    scorebtn.textKey = "final score";
                    scorebtn.SetTextLocalized(" : " + StateSaver.SCORESTRING, true);
                    exitbtn.textKey = "credits";
                    exitbtn.SetTextLocalized();
                }
                if (dailyrun)
                {
                        if (restartbtn != null)
                            Destroy(restartbtn.gameObject);
                        if (continuebtn != null)
                            Destroy(continuebtn.gameObject); 

                    menu.selectedIndex = 4;
                    // The exit label matches Exit: the highscore table after a first daily run,
                    // otherwise the menu.
                    if (!firstdaily)
                        statementbtn.SetText(string.Empty);
                    else
                        statementbtn.SetText(Language.Get("good job"));
                    scorebtn.textKey = "final score";
                    scorebtn.SetTextLocalized(" : " + StateSaver.SCORESTRING, true);
                    if (firstdaily)
                        exitbtn.textKey = "highscore";
                    else
                        exitbtn.textKey = "exit to menu";
                    exitbtn.SetTextLocalized();
                }
                if (sallylevel)
                {
                    menu.selectedIndex = 1;
                }

                if (restartbtn != null)
                    restartbtn.SetTextLocalized(string.Empty, true); 
            }
        }
        else
        {
            uploadedScore = false;
        }
    }

    bool FirstDaily()
    {
        bool first = !SteamHandler.DAILYDONE;

        if (!first)
        {
            print("THI SIS NO TFURST DAULY!!!");
        }
        else
        {
            print("first daily!!!");
        }

        return first;
    }

    void CountRuneScore()
    {
        // Pays one rune per step, with an unscaled pause of 0.01 to 0.2 seconds between steps; 3
        // runes add 300 points over at most about 0.6 seconds.
        if (runescoredelay > 0f)
        {
            runescoredelay -= Time.unscaledDeltaTime;
            return;
        }
        if (StateSaver.RUNECOUNT > 0)
        {
            StateSaver.AddExtraScore(100);
            StateSaver.RUNECOUNT--;
            runescoredelay = Random.Range(0.01f, 0.2f);
            menu.sfx.PickupRune();
            menu.sfx.PlayerTalk(1f);
        }
        else
            addedRuneScore = true;
    }
    public void ContinueOption()
    {
        // Daily runs get no continue offer.
        if (dailyrun)
        {
            showedContinue = true;
            return;
        }
        // Places the skull at the screen centre converted to world space.
        Vector2 skullpos = (Vector2)Camera.main.ScreenToWorldPoint(new Vector2(Screen.width * 1f, Screen.height * 1) * 0.5f);
        if (continueSkull == null)
        {
            continueSkull = new GameObject("continue_skull").AddComponent<ContinueSkull>();
            continueSkull.transform.position = skullpos;            
        }
        if (!continueSkull.DECIDED)
        {
            GameControls.ShowInputPromptJump(skullpos, false);
        }
        if (glyphs.Count == 0)
        {
            CreateDisplayRunes();
        }
        // The glyphs form rows of 6, spaced 1 unit apart, starting 2.5 units left of and 1.5 units
        // below the skull. For example, glyph 7 lands at column 1, row 1, which is waymid plus (1,
        // -1).
        int xs = glyphs.Count;
        float diam = 1f; float by = 2.5f;
        Vector2 waymid = skullpos + Vector2.left * diam * by;
        waymid += Vector2.down * 1.5f;

        for (int i = 0; i < xs; i++)
        {
            float wigglepower = 0.1f;
            if (continueSkull.DECIDED)
            {
                glyphs[i].SCON.SetScaleTarget(0f, 0f, -1);
            }
            else if (runespayed > i)
            {
                // Paid glyphs are lit, enlarged to 1.25 and wiggle at half amplitude.
                glyphs[i].MakeLight();
                glyphs[i].transform.localScale = Vector3.one * 1.25f;
                grd[i].SetSpeed(3f);
                wigglepower = 0.05f;
            }
            else
            {
                glyphs[i].MakeDark();
                glyphs[i].transform.localScale = Vector3.one;
            }

            int l = i % 6;
            int h = Mathf.FloorToInt(i / 6);

            glyphs[i].transform.position = waymid + Vector2.right * diam *l
                + Vector2.down * diam * h + grd[i].Dir(1f, 2f) * wigglepower;
        }

        if (!continueSkull.DECIDED)
        {
            // Shoot or pause adds 3 to the skull's count, and jump pays a rune.
            if (PlayerControls.ShootOnDown(false) || PlayerControls.PauseOnDown())
            {
                continueSkull.CountUp(3);
            }
            if (PlayerControls.JumpOnDown())
            {
                PayRune(); 
            }
        }

        // loadedLevel is only ever set, so Retry runs at most once for this instance.
        if (!loadedLevel)
        {
            if (continueSkull.DIE)
            {
                showedContinue = true;
                menu.selectedIndex = 2;
            }
            if (continueSkull.CONTINUE)
            {
                Retry();
                loadedLevel = true;
            }
        }
    }
    void CreateDisplayRunes()
    {
        // Creates RETRYCOST glyphs in a row to the right of the menu; ContinueOption then
        // repositions them every frame.
        for (int i = 0; i < StateSaver.RETRYCOST; i++)
        {
            GameObject runeicon = new GameObject("glyph");
            Glyph glyph = runeicon.AddComponent<Glyph>();
            glyphs.Add(glyph);
            runeicon.transform.position = transform.position + Vector3.right * i;
            glyphs[i].MakeDark();
            RanDir randir = runeicon.AddComponent<RanDir>();
            grd.Add(randir);
            grd[i].SetSpeed(10f);
        }
    }

    public void PayRune()
    {
        if (StateSaver.RUNECOUNT > 0)
        {
            if (StateSaver.RUNECOUNT == 0)
                return;
            // Sends five pairs of particles from the next unpaid glyph before counting the
            // payment.
            for (int i = 0; i < 5; i++)
            {
                DPrtcls.Spawn(DPrtcls.Type.magicswirl, glyphs[runespayed].transform.position,
                    COLBOT.GENCOLOR(0.65f, 0.7f, 1f + Random.Range(-0.05f, 0f), 0.7f), Random.insideUnitCircle.normalized);
                DPrtcls.Spawn(DPrtcls.Type.blood, glyphs[runespayed].transform.position,
                    COLBOT.GENCOLOR(0.65f, 0.7f, 1f + Random.Range(-0.05f, 0f), 0.7f), Random.insideUnitCircle.normalized);
            }
            runespayed++;
            StateSaver.RUNECOUNT--;
            continueSkull.PayRune();
            // Once the full retry cost is paid, the skull's Bar is called.
            if (runespayed >= StateSaver.RETRYCOST)
            {
                continueSkull.Bar();
            }
        }
        else
            continueSkull.CountUp(1);
    }

    public void OnDeath()
    {
        if (playerdead)
            return;
        deathtimer = 1.5f;
        playerdead = true;
        // Captures the rune count, playtime and score at the moment of death.
        runes = StateSaver.inst.runecount;
        menu.selectedIndex = 3;
        menu.FindButtons(1.5f);
        playtime = StateSaver.inst.PLAYTIME;
        score = StateSaver.inst.SCORE.ToString();
        showedContinue = false;
    }

    public void SetActive()
    {
        // Pauses the game but then clears the paused flag, and closes every Menu before switching
        // to this one.
        GameControls.god.PauseGame();
        GameControls.god.gameispaused = false;
        Menu[] menus = FindObjectsOfType<Menu>();
        foreach (Menu m in menus) //close all stray menues
        {
            m.active = false;
        }

        menu.SwitchMenu(menu);
        menu.selectedIndex = 3;
    }

    public void Retry()
    {
        // Stores the quickstart flag through ES2 before restoring state and reloading the current
        // world.
        ES2.Save(true, "quickstart");
        StateSaver.Retry();
        CurrentLevelCounter.RetryWorld(CurrentLevelCounter.LEVELNAME);
        StemHandler.PlayerBackAlive();
        StemHandler.RealignStems(1);
        playerdead = false;
        SteamHandler.SetAchievement("retry");
        showedContinue = false;
    }

    void Exit()
    {
        // Each exit target matches the label set in Update.
        if (lastscore)
            SceneTransition.To("Credits");
        else if (dailyrun && firstdaily)
            SceneManager.LoadScene("Highscore"); 
        else
            MenuFunctions.EXITTOMENU();
    }

    void Die()
    {
        CurrentLevelCounter.GoToDeath();
        playerdead = false;
    }

    public void QuickRestart()
    {
        // The sally and showcase branches restart without touching playerdead or showedContinue;
        // only the final branch clears them.
        if (sallylevel)
        {
            CurrentLevelCounter.LoadSpecialLevel("GunTutorial");
        }
        else if (GameSettings.SHOWCASING)
        {
            CurrentLevelCounter.StartNewGame(GameSettings.ShowcaseLevel(), true);
            StemHandler.PlayerBackAlive();
        }
        else
        {
            StateSaver.ResetStats();
            if (CurrentLevelCounter.IsLevel("deadland"))
                CurrentLevelCounter.LoadSpecialLevel("DeadLand");
            else if (CurrentLevelCounter.IsLevel("introsally") || CurrentLevelCounter.IsLevel("meetingsally"))
            {
                CurrentLevelCounter.LoadSpecialLevel("IntroSally");
            }
            else
            {
                // Before a fresh start, the player's head is refilled to max health and the gun to
                // max ammo.
                Player p = GameControls.player;
                if (p.HASHEAD)
                    p.head.life.health = p.head.life.MAXHEALTH;
                if (p.HASGUN)
                    p.gun.AMMO = p.gun.MAXAMMO;
                ES2.Save(true, "quickstart");
                CurrentLevelCounter.StartNewGame("none", false);
                StemHandler.PlayerBackAlive();
            }
            playerdead = false;
            showedContinue = false;
        }
    }
}
