// Plain stand-in of the Steam client API (Steamworks.NET): no Steam client runs here, so calls hand back an invalid handle or false and no callback ever comes.
namespace Steamworks
{
    public static class SteamAPI
    {
        /// <summary>
        /// Has an empty body here, while Steamworks.NET's dispatches pending callbacks and call
        /// results to their delegates.
        /// </summary>
        public static void RunCallbacks()
        {
        }
    }

    public static class SteamUser
    {
        /// <summary>
        /// Gives id 0 here, not the signed-in user's id as Steam does.
        /// </summary>
        public static CSteamID GetSteamID()
        {
            return new CSteamID();
        }
    }

    public static class SteamFriends
    {
        public static string GetPersonaName()
        {
            return "";
        }

        public static string GetFriendPersonaName(CSteamID steamIDFriend)
        {
            return "";
        }
    }

    public static class SteamUserStats
    {
        public static bool SetAchievement(string pchName)
        {
            return false;
        }

        public static bool StoreStats()
        {
            return false;
        }

        public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
        {
            return SteamAPICall_t.Invalid;
        }

        public static SteamAPICall_t FindOrCreateLeaderboard(string pchLeaderboardName, ELeaderboardSortMethod eLeaderboardSortMethod, ELeaderboardDisplayType eLeaderboardDisplayType)
        {
            return SteamAPICall_t.Invalid;
        }

        public static SteamAPICall_t DownloadLeaderboardEntries(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardDataRequest eLeaderboardDataRequest, int nRangeStart, int nRangeEnd)
        {
            return SteamAPICall_t.Invalid;
        }

        public static bool GetDownloadedLeaderboardEntry(SteamLeaderboardEntries_t hSteamLeaderboardEntries, int index, out LeaderboardEntry_t pLeaderboardEntry, int[] pDetails, int cDetailsMax)
        {
            pLeaderboardEntry = new LeaderboardEntry_t();
            return false;
        }

        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            return SteamAPICall_t.Invalid;
        }
    }

    // A pending call's result; without a Steam client it never arrives.
    public sealed class CallResult<T>
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        public static CallResult<T> Create(APIDispatchDelegate func = null)
        {
            return new CallResult<T>();
        }

        /// <summary>
        /// Drops both the call handle and the delegate, whereas Steamworks.NET keeps them to call
        /// the delegate back later.
        /// </summary>
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
        }
    }

    // A registered callback; without a Steam client it never fires.
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        public static Callback<T> Create(DispatchDelegate func)
        {
            return new Callback<T>();
        }
    }
}
