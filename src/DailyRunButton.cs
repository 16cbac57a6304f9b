/*
 * Refreshes the daily challenge button twice a second using unscaled time. When SteamHandler
 * reports the daily as done, the button is tinted and its label shows the time left until the day
 * rolls over. Otherwise the button is white with the plain label. A loading suffix stays until
 * SteamHandler reports the daily value as loaded.
 */
using UnityEngine;
using Steamworks;

public class DailyRunButton : MonoBehaviour {
    Button but;
    float tick;
    bool loading;

    void Start() {
        but = GetComponent<Button>();
        but.bclr = COLBOT.GENCOLOR(ColorSchemeManager.FRIEND,0.5f,1,1) ;
        loading = true;
    }

    void Update() {
        tick -= Time.unscaledDeltaTime;
        if (tick<0) {
            bool able = !SteamHandler.DAILYDONE;
            
            tick = 0.5f;
            string text = "DAILY CHALLENGE!";
            if (!able) {
                System.DateTimeOffset timedate = System.DateTimeOffset.UtcNow;
                // The day is taken to roll over at midnight UTC+2. The remaining hours, minutes
                // and seconds are each counted down to that point.
                timedate = timedate + new System.TimeSpan(+2,0,0);

                int hh = 0;
                int mm = 0;
                int ss = 0;
                hh = (24 - timedate.Hour - 1);
                mm = (60 - timedate.Minute - 1);
                ss = (60 - timedate.Second - 1);

                string advance = Language.Get("not ranked") + " Daily challenge";
                string numbers = string.Empty;
                print(hh + "h, " + mm + "m");
                // Each later check overwrites the text, so the largest non-zero unit wins. For
                // example, 3 h 10 m 5 s shows only "3 hours". The done-check reruns while ss is 1,
                // in the last whole second of each minute.
                if (ss > 0) {
                    text = advance + " (" + numbers + ss + " " + Language.Get("seconds") + ")";
                    if(ss<2)
                        SteamHandler.CheckIfDailyIsDone();
                }
                if (mm > 0) {
                    text = advance + " (" + numbers + mm + " " + Language.Get("minutes") + ")";
                }
                if (hh > 0) {
                    text = advance + " (" + numbers + hh + " " + Language.Get("hours") + ")";
                }

                but.bclr = COLBOT.GENCOLOR(ColorSchemeManager.FRIEND, 0.7f, 1, 1);
            } else {
                but.bclr = Color.white;
            }

            var loadingtext = string.Empty;
            // LoadedDailyValue is polled once per tick, and the suffix goes away on the tick it
            // first returns true.
            if (loading) {
                loadingtext = "(" + Language.Get("loading") + ")";
                if (SteamHandler.LoadedDailyValue()) {
                    loading = false;
                }
            }

            but.SetText(text+loadingtext);
        }
    }
}
