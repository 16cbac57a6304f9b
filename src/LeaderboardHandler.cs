/*
 * Gives static, game-wide access to the fixed global_highscore board. DownloadLeaderboardEntries
 * records the request type and looks the board up. Its find callback then stores the handle and at
 * once requests the rows, which OnScoresDownloaded turns into LEADERBOARDENTRIES; FindLeaderboard
 * only stores the handle. Either successful find sets initialized, which UploadScore requires. The
 * upload callback raises NEWHIGHSCORE when Steam reports a changed score. Callers poll the static
 * flags to follow progress.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

public class LeaderboardHandler : MonoBehaviour
{

	private const string lbname = "global_highscore";
	private static SteamLeaderboard_t lb;
	private const ELeaderboardUploadScoreMethod lbmethod = ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;
	/// <summary>
	/// Set by DownloadLeaderboardEntries and read in the find callback to choose which rows to
	/// fetch.
	/// </summary>
	private static ELeaderboardDataRequest requestType = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;

	private static bool initialized = false;
	private static bool hasgotentries;
	private static bool cantgetentries;
	private static bool noentries;
	private static bool isdownloading;

	/// <summary>
	/// The full and short finds get separate CallResults, since a CallResult tracks one pending
	/// call and Set replaces it; sharing one would let FindLeaderboard cancel a pending download
	/// chain.
	/// </summary>
	private static CallResult<LeaderboardFindResult_t> dl_results = new CallResult<LeaderboardFindResult_t>();
	private static CallResult<LeaderboardFindResult_t> find_results = new CallResult<LeaderboardFindResult_t>();
	private static CallResult<LeaderboardScoreUploaded_t> ul_results = new CallResult<LeaderboardScoreUploaded_t>();
	private static CallResult<LeaderboardScoresDownloaded_t> scores_results = new CallResult<LeaderboardScoresDownloaded_t>();

	public static bool HASLOADEDENTRIES
	{
		get { return hasgotentries; }
	}

	public static bool CANTLOADENTRIES
	{
		get { return cantgetentries; }
	}

	public static bool NOENTRIES
	{
		get { return noentries; }
	}

	public static bool ISDOWNLOADING
    {
    	// True only while a download runs and no outcome flag is set. With resetflags false, an
    	// earlier hasgotentries keeps this false for the whole new download, and a failure sets
    	// cantgetentries, which also makes it false.
    	get { return !hasgotentries && !cantgetentries && !noentries && isdownloading; }
    }
		
	private static List<LeaderboardEntry> loadedLeaderboardEntries = new List<LeaderboardEntry>();

	public static List<LeaderboardEntry> LEADERBOARDENTRIES
	{
		get { return loadedLeaderboardEntries; }
	}

	public enum HighscoreType
	{
		global,
		friends,
		arounduser
	}

	private static void OnScoresDownloaded(LeaderboardScoresDownloaded_t t, bool failure)
	{
		if (failure)
		{
			cantgetentries = true;
			return;
		}
		print("trying to store leaderboard entries: " + t.m_cEntryCount);
		// Replaces the list, so references from earlier LEADERBOARDENTRIES reads keep the old
		// rows.
		loadedLeaderboardEntries = new List<LeaderboardEntry>();

		int i;
		LeaderboardEntry_t entry = new LeaderboardEntry_t();
		for (i = 0; i < Mathf.Min(t.m_cEntryCount, 10); i++)
		{
			// Prefilled with 666 so unwritten slots keep that value; the daily seed is read from
			// the fixed index 63.
			int[] details = new int[StateSaver.SCOREDEETCOUNT];
			for (int j = 0; j < StateSaver.SCOREDEETCOUNT; j++) details[j] = 666;

			SteamUserStats.GetDownloadedLeaderboardEntry(t.m_hSteamLeaderboardEntries, i, out entry, details, StateSaver.SCOREDEETCOUNT);

			CSteamID id = entry.m_steamIDUser;
			string n = SteamFriends.GetFriendPersonaName(id);
			print("leaderboard entry downloaded! " + n + ", score: " + entry.m_nScore + " seeed: " + details[63]);
			LeaderboardEntry e = new LeaderboardEntry();
			e.name = n;
			e.score = entry.m_nScore;
			e.head = (PlayerHead.HeadType)details[0];
			e.gun = (Gun.Type)details[1];
			e.backpack = (Backpack.Type)details[2];
			e.time = details[3];
			e.levelindex = details[4];
			e.kills = details[5];
			e.enemycount = details[6];
			e.retries = details[7];
			e.rank = entry.m_nGlobalRank;
			e.myScore = entry.m_steamIDUser == SteamUser.GetSteamID();
			e.wreckedCount = 666;
			e.shotsfired = 666;
			e.headbops = 666;
			e.dailyseed = 666;
			string deets = "deeets: ";
			for (int j = 0; j < 16; j++) { e.usedHeads[j] = 666; e.usedBackpacks[j] = 666; e.usedGuns[j] = 666; deets += (details[j + 16] + " "); }
			if (details.Length > 8)
			{
				string s = "downloaded ug: ";
				for(int j = 16; j < details.Length; j++)
				{
					if (j % 16 == 0) s+= ", ";
					if (details[j] != 666) s += (details[j] + " ");
				}
				e.wreckedCount = details[8];
				e.shotsfired = details[9];
				e.headbops = details[10];
				e.dailyseed = details[63];
				for (int j = 0; j < 16; j++)
				{
					e.usedHeads[j] = details[16 + j]; 
					e.usedGuns[j] = details[32 + j]; 
					e.usedBackpacks[j] = details[48 + j]; 
				}
			}
			loadedLeaderboardEntries.Add(e);
		}
		isdownloading = false;
		// Set even for zero rows, so HASLOADEDENTRIES means the download finished; NOENTRIES then
		// tells that it was empty.
		hasgotentries = true;
		if (loadedLeaderboardEntries.Count == 0)
		{
			noentries = true;
		}
	}

	private static void OnLeaderboardDownloaded(LeaderboardFindResult_t pCallback, bool failure)
	{
		Debug.Log("STEAM LEADERBOARDS: Found - " + pCallback.m_bLeaderboardFound + " leaderboardID - " +
		          pCallback.m_hSteamLeaderboard.m_SteamLeaderboard);
		// Without a found board the download is not started and the loading ends as failed.
		if (failure || pCallback.m_bLeaderboardFound == 0)
		{
			cantgetentries = true;
			return;
		}
		lb = pCallback.m_hSteamLeaderboard;
		// Around the user this asks for four rows above to five below; the global type asks for
		// ranks 0 to 10. The download callback keeps at most ten rows.
		int min = -4;
		int max = 5;
		if (requestType == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal)
		{
			min = 0;
			max = 10;
		}
		SteamAPICall_t downloadResult = SteamUserStats.DownloadLeaderboardEntries(lb, requestType, min, max);
		scores_results.Set(downloadResult, OnScoresDownloaded);
		// Uploads are refused until a find has found the board once, either here or in the short
		// callback.
		initialized = true;
	}

	private static void OnLeaderboardDownloadedShort(LeaderboardFindResult_t pCallback, bool failure)
	{
		Debug.Log("STEAM LEADERBOARDS: Found - " + pCallback.m_bLeaderboardFound + " leaderboardID - " +
		          pCallback.m_hSteamLeaderboard.m_SteamLeaderboard);
		// A failed short find leaves the earlier handle and initialized untouched.
		if (failure || pCallback.m_bLeaderboardFound == 0) return;
		lb = pCallback.m_hSteamLeaderboard;
		initialized = true;
	}

	private static void OnUploaded(LeaderboardScoreUploaded_t pCallback, bool failure)
	{
		if (failure)
		{
			print("failed to upload to leaderboard");
		}
		else if (pCallback.m_bScoreChanged != 0)
		{
			// Under the keep-best method, Steam reports a change only when the new score beats the
			// stored one.
			newhighscore = true;
		}
	}

	private static bool newhighscore;

	public static bool NEWHIGHSCORE
	{
		get { return newhighscore; }
	}

	public static void UploadScore(int score)
	{
		if (DebugControls.CHEATING) return;
		if (!SteamManager.Initialized) return;

		if (!initialized)
		{
			Debug.Log("Can't upload to the leaderboard because isn't loadded yet");
			return;
		}

		// Cleared at each upload so NEWHIGHSCORE describes only the latest one; it stays false
		// until OnUploaded runs.
		newhighscore = false;
		int[] details = StateSaver.ScoreDetails();
		string dets = "uploading ug: ";
        for(int i = 16; i < details.Length; i++)
        {
        	if (i % 16 == 0) dets+= ", ";
        	if (details[i] != 666) dets += (details[i] + " ");
        }
		Debug.Log("Uploading score: " + score + "( " + details[(int)ScoreDeet.TIME] + "seconds ) to 'global_highscore', h: "+ details[(int)ScoreDeet.HEAD] + ", g: " + details[(int)ScoreDeet.GUN] + ", b: " + details[(int)ScoreDeet.BACK] + ", li: "+ details[(int)ScoreDeet.LEVELINDEX]);
		SteamAPICall_t uploadResult =
			SteamUserStats.UploadLeaderboardScore(lb, lbmethod, score, details, StateSaver.SCOREDEETCOUNT);
		ul_results.Set(uploadResult, OnUploaded);
	}

	public static void DownloadLeaderboardEntries(HighscoreType ht, bool resetflags)
	{
		// Without Steam, the outcome is set to failure at once so pollers stop waiting, and no
		// request is made.
		if (!SteamManager.Initialized)
		{
			cantgetentries = true;
			hasgotentries = false;
			noentries = false;
			return;
		}

		if (resetflags)
		{
			// Chained assignment clears all three outcome flags; without resetflags, earlier
			// results stay visible during the new download.
			noentries = cantgetentries = hasgotentries = false;
		}

		// Friends is the fallback; each enum value then maps to its Steam request type.
		ELeaderboardDataRequest reqtype = ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends;
		if (ht == HighscoreType.friends) reqtype = ELeaderboardDataRequest.k_ELeaderboardDataRequestFriends;
		if (ht == HighscoreType.arounduser) reqtype = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;
		if (ht == HighscoreType.global) reqtype = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal;

		isdownloading = true;
		requestType = reqtype;
		// Each download looks the board up again; the rows themselves are requested from the find
		// callback.
		SteamAPICall_t findResult = SteamUserStats.FindLeaderboard(lbname);
		dl_results.Set(findResult, OnLeaderboardDownloaded);
	
	}

	public static void FindLeaderboard()
	{
		if (!SteamManager.Initialized) return;
		SteamAPICall_t findResult = SteamUserStats.FindLeaderboard(lbname);
		// Stores the handle without downloading, which is enough to allow UploadScore.
		find_results.Set(findResult, OnLeaderboardDownloadedShort);
	}
}
