// Plain stand-in of the Steam client API (Steamworks.NET): the handles, result structs and enums the game uses.
namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;

        public static bool operator ==(CSteamID x, CSteamID y) { return x.m_SteamID == y.m_SteamID; }
        public static bool operator !=(CSteamID x, CSteamID y) { return !(x == y); }
        public override bool Equals(object other) { return other is CSteamID && this == (CSteamID)other; }
        public override int GetHashCode() { return m_SteamID.GetHashCode(); }
    }

    public struct SteamAPICall_t
    {
        public static readonly SteamAPICall_t Invalid = new SteamAPICall_t { m_SteamAPICall = 0x0 };
        public ulong m_SteamAPICall;

        public static bool operator ==(SteamAPICall_t x, SteamAPICall_t y) { return x.m_SteamAPICall == y.m_SteamAPICall; }
        public static bool operator !=(SteamAPICall_t x, SteamAPICall_t y) { return !(x == y); }
        public override bool Equals(object other) { return other is SteamAPICall_t && this == (SteamAPICall_t)other; }
        public override int GetHashCode() { return m_SteamAPICall.GetHashCode(); }
    }

    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;
    }

    /// <summary>
    /// Has no field here, so all entries handles are equal; Steamworks.NET's wraps a 64-bit handle.
    /// </summary>
    public struct SteamLeaderboardEntries_t
    {
    }

    /// <summary>
    /// Lacks the m_cDetails and m_hUGC fields of Steamworks.NET's struct.
    /// </summary>
    public struct LeaderboardEntry_t
    {
        public CSteamID m_steamIDUser;
        public int m_nGlobalRank;
        public int m_nScore;
    }

    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public struct LeaderboardScoresDownloaded_t
    {
        public SteamLeaderboardEntries_t m_hSteamLeaderboardEntries;
        public int m_cEntryCount;
    }

    public struct LeaderboardScoreUploaded_t
    {
        public byte m_bSuccess;
        public int m_nScore;
        public byte m_bScoreChanged;
        public int m_nGlobalRankNew;
    }

    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }

    public enum ELeaderboardDataRequest
    {
        k_ELeaderboardDataRequestGlobal = 0,
        k_ELeaderboardDataRequestGlobalAroundUser = 1,
        k_ELeaderboardDataRequestFriends = 2
    }

    /// <summary>
    /// Only Descending is declared, at its Steamworks.NET value; None and Ascending are absent.
    /// </summary>
    public enum ELeaderboardSortMethod
    {
        k_ELeaderboardSortMethodDescending = 2
    }

    public enum ELeaderboardDisplayType
    {
        k_ELeaderboardDisplayTypeNumeric = 1
    }

    public enum ELeaderboardUploadScoreMethod
    {
        k_ELeaderboardUploadScoreMethodKeepBest = 1,
        k_ELeaderboardUploadScoreMethodForceUpdate = 2
    }
}
