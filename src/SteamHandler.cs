/*
 * Connects the game to Steam through static members backed by one scene instance. OFFLINE is true
 * when no instance exists or offlineonly is set, and each Steam-facing method returns early then.
 * Once a second, on daily or menu levels, Update has LeaderboardBrain fetch the player's
 * daily_highscore entries. It compares their seeds with today's to set DAILYDONE, then pumps Steam
 * callbacks. CheckIfDailyIsDone clears comparedDaily to start that check again.
 */
using UnityEngine;
using Steamworks;

public class SteamHandler : MonoBehaviour {

    private static SteamHandler inst;

    public static bool OFFLINE {
        get {
            // The instance is looked up once and cached; with none in the scene the game counts as
            // offline.
            if (inst == null) {
                inst = FindObjectOfType<SteamHandler>();
                if (inst == null) {
                    return true;
                }
            }
            return inst.offlineonly;
        }
    }

    bool offlineonly = true;

    /// <summary>
    /// These statics read inst directly, so an instance must have been set by Awake or an OFFLINE
    /// lookup first.
    /// </summary>
    public static void DontCheckDaily() {
        inst.comparedDaily = true;
    }
    public static bool LoadedDailyValue() {
        return inst.comparedDaily;
    }


    protected Callback<GameOverlayActivated_t> overlayActivated;
    bool comparedDaily;
    float callbacktimer;
    bool doneDaily = true;
    public static bool DAILYDONE {
        get {
            return inst.doneDaily;
        }
    }

    void Awake() {
        inst = this;
        if (OFFLINE) return;
            if (inst != null) return;
        if (SteamManager.Initialized) {
            print(string.Empty + SteamFriends.GetPersonaName());

            overlayActivated = Callback<GameOverlayActivated_t>.Create(OnOverlayActivated);
        }
    }

    public static void CheckIfDailyIsDone() {
        if (OFFLINE) return;
        inst.comparedDaily = false;
        LeaderboardBrain brain = FindObjectOfType<LeaderboardBrain>();
        if (brain != null) {
            // Clearing HASLEADERBOARD makes Update look up the daily leaderboard again.
            brain.HASLEADERBOARD = false;
            print("checking if daily is done");
        }
    }

    void Update() {
        if (OFFLINE) return;
        // Unscaled time keeps the checks and callbacks running while the game is paused.
        callbacktimer += Time.unscaledDeltaTime;
        if (callbacktimer > 1f) {

            if (!comparedDaily) {
                if (CurrentLevelCounter.LevelContains("daily") || CurrentLevelCounter.LevelContains("menu")) {
                    LeaderboardBrain brain = FindObjectOfType<LeaderboardBrain>();
                    if (!brain.HASLEADERBOARD || !brain.LEADERBOARDNAME.Contains("daily_highscore")) {
                        print("try finding the daily leaderboard");
                        brain.FindDailyLeaderboard();
                    }

                    if (brain.HASLEADERBOARD) {
                        // Daily is assumed not done until one of the player's own entries carries
                        // today's seed.
                        if (brain.HASENTRIES || brain.NOENTRIES) {
                            comparedDaily = true;
                            doneDaily = false;
                            print("have entries from daily leaderboard");
                            foreach (LeaderboardEntry e in brain.ENTRIES) {
                                if (e.myScore) {
                                    print("comparing " + e.dailyseed + " to " + DailyBrain.Seed(0, true));
                                    if (e.dailyseed == DailyBrain.Seed(0, true)) {
                                        print("can't do daily again");
                                        doneDaily = true;
                                    }
                                }
                            }
                            if (!doneDaily) {
                                print("Haven't done Daily today!!! ");
                            }
                        } else
                        if (!brain.ISDOWNLOADING) {
                            brain.DownloadMeOnly("daily_highscore");
                            print("Downloading my own score to check if I've done daily!");
                        }
                    }
                }
            }

            callbacktimer = 0f;
            if (SteamManager.Initialized) {
                SteamAPI.RunCallbacks();
            } else {
                print("can't get callbacks, not initialized");
            }
        }
    }

    private void OnOverlayActivated(GameOverlayActivated_t t) {
        if (OFFLINE) return;
        // A nonzero m_bActive means the overlay opened, which pauses the game when pausing is
        // allowed.
        if (t.m_bActive != 0) {
            if (GameControls.god.canpause) {
                if (!GameControls.PAUSED) GameControls.god.PauseGame();
            }
            Debug.Log("Steam Overlay has been ACTIVATED!! 666");
        } else {
            Debug.Log("Steam Overlay has been closed");
        }
    }

    public static void SetAchievement(string s) {
        if (OFFLINE) return;
        if (DebugControls.CHEATING) return;
        if (CurrentLevelCounter.LevelContains("daily")) return;
        if (SteamManager.Initialized) {
            // StoreStats sends the achievement set just before to Steam.
            SteamUserStats.SetAchievement(s);
            SteamUserStats.StoreStats();
            print("unlocked achievement: " + s);
        }
    }

    public static void UploadHighscore(bool daily = false) {
        if (OFFLINE) return;
        if (daily) {
            PopupText.Set("uploading daily score...");
        } else {
            PopupText.Set("uploading score...");
        }
        // The daily flag picks which leaderboard receives SCORE_INT.
        StateSaver.LBBRAIN.UploadScore(StateSaver.SCORE_INT, (daily) ? "daily_highscore" : "global_highscore");
    }
}
