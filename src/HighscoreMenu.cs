/*
 * Runs the leaderboard screen. Start picks the global or daily board and asks the LeaderboardBrain
 * to find it. Update then polls the brain's flags each frame: once the board is found it requests
 * entries, once entries arrive the GenerateEntries coroutine lays them out row by row, and on
 * failure or an empty result it shows a message. Every label is a HighscoreText kept in texts, and
 * DeleteTexts marks the old ones removing before new ones appear. Columns are placed in units of
 * 64 canvas-scaled pixels from a row origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using ES2Types;

public class HighscoreMenu : MonoBehaviour {
    public Button lbNameButton;
    public Button sortSwitchButton;
    public GameObject highscoreTextPrefab;
    Canvas canvas;

    private LeaderboardHandler.HighscoreType highscoretype = LeaderboardHandler.HighscoreType.arounduser;
    public string lbname = "global_highscore";
    LeaderboardBrain brain;

    /// <summary>
    /// generatedTexts allows one layout per download, and cantload allows one message per download.
    /// downloadingLB means a board lookup is pending, so a download starts once HASLEADERBOARD is
    /// true.
    /// </summary>
    bool generatedTexts = false;
    bool cantload;
    bool startLoading;
    bool downloadingLB;

    /// <summary>
    /// Messages are centred 128 canvas-scaled pixels below the top of the screen.
    /// </summary>
    Vector2 messagePos { get { return new Vector2(Screen.width * 0.5f, Screen.height + canvas.scaleFactor * -128); } }
    string sortingTextKey = "your score";
    
    List<HighscoreText> texts = new List<HighscoreText>();
    void Start() {
        // A brain held by StateSaver is reused when there is one; otherwise a fresh one is added
        // here.
        if(StateSaver.LBBRAIN!=null) {
            brain = StateSaver.LBBRAIN;
        } else {
            brain = gameObject.AddComponent<LeaderboardBrain>();
        }
        LevelSettings.RandomTileSet();

        canvas = FindObjectOfType<Canvas>();
        if (sortSwitchButton != null) sortSwitchButton.onPressed.AddListener(SwitchSortMode);
        if (lbNameButton != null) lbNameButton.onPressed.AddListener(SwitchLeaderboard);

        // With no StateSaver instance, or any leaderboardToLoad other than 0, the daily board is
        // opened.
        if (StateSaver.inst != null && StateSaver.inst.leaderboardToLoad == 0) {
            lbname = "global_highscore";
            brain.FindGlobalLeaderboard();
        } else {
            lbname = "daily_highscore";
            brain.FindDailyLeaderboard();
        }
        highscoretype = LeaderboardHandler.HighscoreType.arounduser;
        downloadingLB = true;

        SteamHandler.DontCheckDaily();

        HUDStreakSkull[] streakSkulls = FindObjectsOfType<HUDStreakSkull>();
        for (int i = 0; i < streakSkulls.Length; i++) {
            Destroy(streakSkulls[i].gameObject);
        }
        ScoreDisplayBehaviour scoreDisplay = FindObjectOfType<ScoreDisplayBehaviour>();
        if (scoreDisplay != null) {
            Destroy(scoreDisplay.gameObject);
        }
    }

    void Update() {
        if (PlayerControls.PauseOnDown()) {
            GameControls.god.LoadMainMenu("Menu");
        }
        CAM.SET(Vector2.zero);
        SteamHandler.DontCheckDaily();

        // A download is requested once the board exists but has neither entries nor a load
        // failure, and only once because startLoading is set.
        if (!startLoading && !brain.HASENTRIES && !brain.CANTLOADENTRIES && brain.HASLEADERBOARD) {
            SetLeaderboardSorting(highscoretype);
            startLoading = true;
        }
        if (LeaderboardHandler.CANTLOADENTRIES && !cantload) {
            cantload = true;
            DeleteTexts();
            Text(messagePos, 0, Language.Get("something wrong"), true);
        }
        // The rows start at 45% of the screen width, 32 scaled pixels below the top.
        if(brain.HASENTRIES && !generatedTexts) {
            generatedTexts = true;
            Vector2 startrow = new Vector2(Screen.width * 0.45f, Screen.height + canvas.scaleFactor * -32);
            StartCoroutine(GenerateEntries(brain.ENTRIES, startrow));
        }
        if(brain.CANTLOADENTRIES && !cantload) {
            cantload = true;
            DeleteTexts();
            Text(messagePos, 0, Language.Get("something wrong"), true);
        }
        // An empty board gets the same single-message handling as a failed load.
        if (brain.NOENTRIES && !cantload) {
            cantload = true;
            DeleteTexts();
            Text(messagePos, 0, Language.Get("no entries"), true);
        }
        // This picks up boards found after Start or after SwitchLeaderboard and downloads them
        // with the current sort mode.
        if (downloadingLB && brain.HASLEADERBOARD) {
            SetLeaderboardSorting(highscoretype);
            downloadingLB = false;
        }

        // UI stuff
        lbNameButton.SetText((lbname=="global_highscore"? "All time" : "Daily"));
        sortSwitchButton.SetText(Language.Get("displaying") + " : " + Language.Get(sortingTextKey));
    }

    IEnumerator GenerateEntries(List<LeaderboardEntry> entries, Vector2 pos) {
        DeleteTexts();
        // The layout waits for the end of a frame after clearing the old texts before it builds
        // the header.
        yield return new WaitForEndOfFrame();
        bool isDaily = lbname.Contains("daily_highscore");
        string conskull = "continueskull";
        if (isDaily) {
            conskull = string.Empty;
        }
        // The header passes "continueskull", which Text turns into a skull icon; daily boards have
        // no retries column, so it is left blank.
        Row(pos, "#", Language.Get("name"), Language.Get("score"), Language.Get("time"), conskull,string.Empty,false, true);
        pos.y += canvas.scaleFactor * -64f;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        foreach (var entry in entries) {
            // The loop stops as soon as the brain no longer reports entries or reports a failure.
            if (brain.HASENTRIES && !brain.CANTLOADENTRIES) {
                string retr = entry.retries+string.Empty;
                if (isDaily) {
                    retr = string.Empty;
                }

                var lastgearpos = Row(pos, entry.rank + string.Empty, entry.name, string.Empty + entry.score, GameControls.FormatTime(entry.time), retr, string.Empty, entry.myScore);

                lastgearpos = Gear(pos, lastgearpos, entry.usedHeads, entry.usedGuns, entry.usedBackpacks, entry.levelindex, entry.myScore);
                if (!isDaily) {
                    BossIcon(pos, lastgearpos, entry.levelindex, entry.myScore);
                }

                // Rows are 38 scaled pixels apart, and one row is added per frame.
                pos.y += canvas.scaleFactor * -38f;
                yield return new WaitForEndOfFrame();
            } else break;
        }
    }

    /// <summary>
    /// The old texts are flagged removing rather than destroyed here, and the list is replaced so
    /// later clears skip them.
    /// </summary>
    void DeleteTexts() {
        foreach (var t in texts) {
            t.removing = true;
        }
        texts = new List<HighscoreText>();
    }

    /// <summary>
    /// This clears the screen, shows "loading", requests entries for the chosen scope and sets the
    /// label key and background tile set for that scope.
    /// </summary>
    void SetLeaderboardSorting(LeaderboardHandler.HighscoreType type) {
        generatedTexts = false;
        highscoretype = type;

        DeleteTexts();
        Vector2 loadingmessagepos = new Vector2(Screen.width * 0.5f, Screen.height + canvas.scaleFactor * -64);
        Text(loadingmessagepos, 0, Language.Get("loading"),true);
        if (type == LeaderboardHandler.HighscoreType.arounduser)
            brain.DownloadEntries(ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser);
        if (type == LeaderboardHandler.HighscoreType.friends)
            brain.DownloadEntries(ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends);
        if (type == LeaderboardHandler.HighscoreType.@global)
            brain.DownloadEntries(ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal);
        // cantload is reset so a failure or empty result from this request can show its message.
        cantload = false;

        if (highscoretype == LeaderboardHandler.HighscoreType.arounduser) {
            sortingTextKey = "your score";
            LevelSettings.SetTileSet(LevelSettings.TileSet.Paint);//paintset
        }
        if (highscoretype == LeaderboardHandler.HighscoreType.friends) {
            sortingTextKey = "friendlist";
            LevelSettings.SetTileSet(LevelSettings.TileSet.Cryst);//blueset
        }
        if (highscoretype == LeaderboardHandler.HighscoreType.@global) {
            sortingTextKey = "toplist";
            LevelSettings.SetTileSet(LevelSettings.TileSet.Bones);//greyset
        }

    }

    /// <summary>
    /// This cycles around user → friends → global → around user.
    /// </summary>
    void SwitchSortMode() {
        if (highscoretype == LeaderboardHandler.HighscoreType.arounduser)
            highscoretype = LeaderboardHandler.HighscoreType.friends;
        else if (highscoretype == LeaderboardHandler.HighscoreType.friends)
            highscoretype = LeaderboardHandler.HighscoreType.@global;
        else if (highscoretype == LeaderboardHandler.HighscoreType.@global)
            highscoretype = LeaderboardHandler.HighscoreType.arounduser;
        SetLeaderboardSorting(highscoretype);
    }

    /// <summary>
    /// Switching boards only starts the lookup; Update requests the entries once HASLEADERBOARD is
    /// true.
    /// </summary>
    void SwitchLeaderboard() {
        if(lbname=="global_highscore") {
            lbname = "daily_highscore";
            brain.FindDailyLeaderboard();
        } else {
            lbname = "global_highscore";
            brain.FindGlobalLeaderboard();
        }
        downloadingLB = true;
    }

    /// <summary>
    /// The columns sit at rank -5, name -4, score 0, time 1.5 and retries 3. The extra column sits
    /// at 3, or at 3.65 when retries holds a real value, and that offset is returned.
    /// </summary>
    float Row(Vector2 pos, string rank, string name, string score, string time, string retries,string extra = "", bool myscore = false, bool toprow = false) {
        float offset = -5;
        Text(pos, offset, rank, false, myscore, toprow);
        offset += 1;
        Text(pos, offset, name, false, myscore, toprow);
        offset += 4;
        Text(pos, offset, score, false, myscore, toprow);
        offset += 1.5f;
        Text(pos, offset, time, false, myscore, toprow);
        offset += 1.5f;
        Text(pos, offset, retries, false, myscore, toprow);
        if(retries!=string.Empty && retries!="continueskull") {
            offset += 0.65f;
        }
        Text(pos, offset, extra, false, myscore, toprow);
        return offset;
    }
    /// <summary>
    /// 666 marks an empty slot, and each array is read at indices 0 to 15. Only icons actually
    /// drawn advance the offset by 0.6, and a trailing gap follows. For example, offset 3 with two
    /// icons returns 3 + 0.25 + 1.2 + 0.6 = 5.05.
    /// </summary>
    float Gear(Vector2 pos,float offset,int[] heads,int[] guns,int[] backpacks, int index, bool myscore = false) {
        float myoffset = 0.25f;
        float iconOffset = 0.6f;
        for (int i = 0; i < 16; i++) {
            if (heads[i] != 666) {
                bool troo = GearIcon(pos, offset + myoffset, 0, heads[i],myscore);
                if (troo) {
                    myoffset += iconOffset;
                }
            }
        }
        for (int i = 0; i < 16; i++) {
            if (guns[i] != 666) {
                bool troo = GearIcon(pos, offset + myoffset, 1, guns[i],myscore);
                if (troo) {
                    myoffset += iconOffset;
                }
            }
        }
        for (int i = 0; i < 16; i++) {
            if (backpacks[i] != 666) {
                bool troo = GearIcon(pos, offset + myoffset, 2, backpacks[i],myscore);
                if (troo) {
                    myoffset += iconOffset;
                }
            }
        }
        myoffset += iconOffset;
        return offset + myoffset;
    }

    /// <summary>
    /// offset is converted to pixels as offset * 64 * scaleFactor. Header cells and other players'
    /// rows get saturation 0, and the player's own rows get 0.7.
    /// </summary>
    HighscoreText Text(Vector2 pos,float offset,string text, bool centered = false, bool myscore = false, bool toprow = false) {
        GameObject go = Instantiate(highscoreTextPrefab);
        go.transform.SetParent(canvas.transform);
        go.transform.localScale = go.transform.localScale * canvas.scaleFactor;
        HighscoreText ht = go.GetComponent<HighscoreText>();
        if (myscore) {
            ht.MakeMyScore();
        }

        ht.flicker.sat = toprow || !myscore ? 0 : 0.7f;
        pos = pos + Vector2.right * offset * canvas.scaleFactor * 64;
        // The text "continueskull" is replaced by a skull icon, and the label itself is left
        // empty.
        if(text=="continueskull") {
            ContinueSkull(pos);
            text = string.Empty;
        }
        ht.Setup(pos, text);
        if (toprow) {
            ht.SetToprow();
        }
        if (centered) {
            ht.Center();
        }

        texts.Add(ht);
        return ht;
    }
    /// <summary>
    /// The icon sits at offset -0.4. Level indices below 200 give no icon and the object is
    /// destroyed; 200+, 300+, 400+ and 500+ pick frames 0, 6, 12 and 18.
    /// </summary>
    void BossIcon(Vector2 pos, float offset, int levelindex, bool myscore) {
        var ht = Text(pos, -0.4f, string.Empty);

        int no = 666;
        if (levelindex >= 200) no = 0;
        if (levelindex >= 300) no = 6;
        if (levelindex >= 400) no = 12;
        if (levelindex >= 500) no = 18;

        if (no == 666) {
            Destroy(ht.gameObject);
        } else {
            ht.SetupAnimation("leaderboardicons", no, 6, 1, true);
            if (myscore)
                ht.MakeMyScore();
        }
    }
    bool GearIcon(Vector2 pos,float offset,int typeindex,int imageindex,bool myscore) {
        // Weapon id 0 draws nothing and returns false before any object is made, so it takes no
        // space.
        if (imageindex == 0 && typeindex == 1)
            return false;

        HighscoreText ht = Text(pos,offset,string.Empty);
        string type = "player";
        int index = 666;
        // Head ids 0 to 6 map to frames, and any other id stays 666, so its object is destroyed
        // and false is returned.
        if (typeindex == 0) {
            if (imageindex == 0) index = 80;
            if (imageindex == 1) index = 110;
            if (imageindex == 2) index = 86;
            if (imageindex == 3) index = 116;
            if (imageindex == 4) index = 128;
            if (imageindex == 5) index = 98;
            if (imageindex == 6) index = 122;
        }
        if (typeindex == 1) {
            type = "weapons";
            if (imageindex == 1) index = 0;
            if (imageindex == 2) index = 6;
            if (imageindex == 3) index = 12;
            if (imageindex == 4) index = 18;
            if (imageindex == 5) index = 24;
            if (imageindex == 6) index = 30;
        }
        if (typeindex == 2) {
            // Backpack ids are taken mod 6, so id 7 uses the frame for id 1; a negative id gives a
            // negative remainder and is dropped.
            imageindex = imageindex % 6;
            if (imageindex == 0) index = 154;//default
            if (imageindex == 1) index = 178;//bag
            if (imageindex == 2) index = 160;//jet
            if (imageindex == 3) index = 172;// pro
            if (imageindex == 4) index = 184;//camo
            if (imageindex == 5) index = 166;//dope
        }
        if (index == 666) {
            Destroy(ht.gameObject);
            return false;
        }
        ht.SetupAnimation(type, index, 6);
        if (myscore) {
            ht.MakeMyScore();
        }
        return true;
    }
    /// <summary>
    /// The skull is nudged 0.25 to the right and starts at frame 20 of the continueskull sheet.
    /// </summary>
    void ContinueSkull(Vector2 pos) {
        var cs = Text(pos + Vector2.right * 0.25f, 0, string.Empty);
        cs.SetupAnimation("continueskull", 20, 6, 0.5f, false);
    }
}
