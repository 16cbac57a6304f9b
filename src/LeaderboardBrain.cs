/*
 * Wraps one Steam leaderboard per instance. A find stores the board handle: the global board runs
 * on Start, or the daily board named with the day's seed. After that, DownloadEntries or
 * DownloadMeOnly fill ENTRIES, and UploadScore sends the current score details. Every Steam
 * request is asynchronous, so each step sets a flag and its CallResult callback clears it; the
 * public properties combine these flags. Downloads and uploads use the handle from the latest
 * find, so a find must have completed before they reach the right board. LeaderboardEntry holds
 * one downloaded row.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

public class LeaderboardBrain : MonoBehaviour
{

	public const string GLOBAL = "global_highscore";
	public const string DAILY = "daily_highscore";

	public string LEADERBOARDNAME
	{
		get { return lbname; }
	}

	public string lbname;
    private SteamLeaderboard_t lb;
	private bool noentries;
	private bool hasleaderboard;
	private bool cantgetentries;
	private bool isdownloading;
	private bool isdownloadingLeaderboard;
	private bool hasentries;

	public bool HASLEADERBOARD
	{
		// The setter writes the raw flag, while the getter also reports false during a running
		// find.
		get { return hasleaderboard && !isdownloadingLeaderboard; }
		set
		{
			hasleaderboard = value;
		}
	}
    
    public bool HASENTRIES
    {
	    get { return hasentries && !isdownloading; }
    }

    public bool NOENTRIES
    {
	    get { return noentries; }
    }

    public bool CANTLOADENTRIES
    {
	    get { return cantgetentries; }
    }

    public bool ISDOWNLOADING
    {
	    get { return isdownloading; }
    }
    
    public bool ISDOWNLOADINGLEADERBOARD
    {
	    get { return isdownloadingLeaderboard; }
    }

    private CallResult<LeaderboardFindResult_t> dl_results = new CallResult<LeaderboardFindResult_t>();
    private CallResult<LeaderboardScoreUploaded_t> ul_results = new CallResult<LeaderboardScoreUploaded_t>();
    private CallResult<LeaderboardScoresDownloaded_t> scores_results = new CallResult<LeaderboardScoresDownloaded_t>();
    private List<LeaderboardEntry> entries = new List<LeaderboardEntry>();

    public List<LeaderboardEntry> ENTRIES
    {
	    get { return entries; }
    }

    private void Start()
    {
	    FindGlobalLeaderboard();
    }

    public void FindGlobalLeaderboardIfNotCurrent()
    {
	    // If a find is already running, HASLEADERBOARD is false and this calls FindLeaderboard,
	    // which then returns early because of its in-flight guard.
	    if (lbname != GLOBAL || !HASLEADERBOARD) FindLeaderboard(GLOBAL);
    }

    public void FindGlobalLeaderboard()
    {
	    FindLeaderboard(GLOBAL);
    }
    
    public void FindDailyLeaderboard()
    {
	    // Each day's board has its own name: DAILY, an underscore, then the seed from DailyBrain.
	    FindLeaderboard(DAILY + "_" + DailyBrain.Seed(0, true));
    }

    private void FindLeaderboard(string name)
    {
	    if (SteamHandler.OFFLINE) return;
	    if (!SteamManager.Initialized) return;

	    // Only one find runs at a time; a find requested meanwhile is dropped, not queued, so
	    // lbname keeps the first name.
	    if (isdownloadingLeaderboard) return;
	    
	    lbname = name;
	    // Clearing these makes HASLEADERBOARD and HASENTRIES false until the new board's callbacks
	    // arrive, so older rows are not reported as belonging to it.
	    hasleaderboard = false;
	    hasentries = false;
	    isdownloadingLeaderboard = true;
	    
	    // FindOrCreate makes the board if it is missing, sorted with the highest score first.
	    SteamAPICall_t searchResult = SteamUserStats.FindOrCreateLeaderboard(name,
		    ELeaderboardSortMethod.k_ELeaderboardSortMethodDescending,
		    ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);
	    dl_results.Set(searchResult, OnLeaderboardDownloaded);
	    PopupText.Set("looking for leaderboard named " + name);
    }
    
    private void OnLeaderboardDownloaded(LeaderboardFindResult_t pCallback, bool failure)
    {
	    print("found  leaderboard ID : " + pCallback.m_hSteamLeaderboard.m_SteamLeaderboard + " failure: " + failure);
	    // The handle is stored even on failure or when no board was found, but hasleaderboard stays false then.
	    lb = pCallback.m_hSteamLeaderboard;
	    isdownloadingLeaderboard = false;
    	if (!failure && pCallback.m_bLeaderboardFound != 0) hasleaderboard = true;
    }

    public void DownloadEntries(ELeaderboardDataRequest reqtype = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser)
    {
	    if (SteamHandler.OFFLINE) return;
	    
	    // Around the user, -4 to 5 asks for four rows above the user, the user, and five below;
	    // the global request asks for ranks 0 to 10 instead. Either way, the callback keeps at
	    // most ten rows.
	    int min = -4;
	    int max = 5;
	    if (reqtype == ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobal)
	    {
		    min = 0;
		    max = 10;
	    }

	    isdownloading = true;
	    // A new attempt clears the earlier failure; isdownloading makes HASENTRIES false until the
	    // reply arrives.
	    cantgetentries = false;
	    SteamAPICall_t downloadResult = SteamUserStats.DownloadLeaderboardEntries(lb, reqtype, min, max);
	    scores_results.Set(downloadResult, OnScoresDownloaded);
    }

    public void DownloadMeOnly(string lbname)
    {
 	    if (SteamHandler.OFFLINE) return;

	    isdownloading = true;
	    ELeaderboardDataRequest req = ELeaderboardDataRequest.k_ELeaderboardDataRequestGlobalAroundUser;
	    // A range of 0 to 0 around the user asks for only the user's own row, from the board held
	    // in lb.
	    SteamAPICall_t downloadResult = SteamUserStats.DownloadLeaderboardEntries(lb, req, 0, 0);
	    scores_results.Set(downloadResult, OnScoresDownloaded);
    }

	private void OnScoresDownloaded(LeaderboardScoresDownloaded_t t, bool failure)
	{
		// On failure the previous entries list is kept, and only CANTLOADENTRIES reports the
		// problem.
		if (failure)
		{
			print("failed to download leaderboard entries");
			isdownloading = false;
			cantgetentries = true;
			return;
		}
		// A new list replaces the old one, so a list obtained earlier from ENTRIES keeps the
		// previous rows.
		entries = new List<LeaderboardEntry>();

		int i;
		LeaderboardEntry_t entry = new LeaderboardEntry_t();
		for (i = 0; i < Mathf.Min(t.m_cEntryCount, 10); i++)
		{
			// Every detail slot is prefilled with 666, so slots the read leaves unwritten keep
			// that value.
			int[] details = new int[StateSaver.SCOREDEETCOUNT];
			for (int j = 0; j < StateSaver.SCOREDEETCOUNT; j++) details[j] = 666;

			SteamUserStats.GetDownloadedLeaderboardEntry(t.m_hSteamLeaderboardEntries, i, out entry, details, StateSaver.SCOREDEETCOUNT);

			CSteamID id = entry.m_steamIDUser;
			string n = SteamFriends.GetFriendPersonaName(id);
			LeaderboardEntry e = new LeaderboardEntry();
			e.name = n;
			e.score = entry.m_nScore;
			// Detail layout: 0 head, 1 gun, 2 backpack, 3 time, 4 level index, 5 kills, 6 enemy
			// count, 7 retries, 8 to 10 as below, 16 to 31 used heads, 32 to 47 used guns, 48
			// onward used backpacks, and the last slot the daily seed.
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
			string deets = "deeets: ";
			for (int j = 0; j < 16; j++) { e.usedHeads[j] = 666; e.usedBackpacks[j] = 666; e.usedGuns[j] = 666; }
			// details always has SCOREDEETCOUNT slots, so this branch depends only on that
			// constant, not on what the board stored.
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
				for (int j = 0; j < 16; j++)
				{
					e.usedHeads[j] = details[16 + j]; 
					if (e.usedHeads[j] != 666) deets += ("h" + e.usedHeads[j]);
					e.usedGuns[j] = details[32 + j]; 
					if (e.usedGuns[j] != 666) deets += ("g" + e.usedGuns[j]);
					// The last slot holds the seed, so backpack slots stop one short of it: with
					// 64 slots, j = 15 gives index 63, which is not below 63, so usedBackpacks[15]
					// keeps 666.
					if ((48 + j < details.Length - 1)) e.usedBackpacks[j] = details[48 + j]; 
					if (e.usedBackpacks[j] != 666) deets += ("b" + e.usedBackpacks[j]);
				}
			}
			e.dailyseed = details[details.Length - 1];
			print("leaderboard entry downloaded! " + n + ", score: " + entry.m_nScore + deets);
			entries.Add(e);
		}
		isdownloading = false;
		// An empty result is not a failure: HASENTRIES stays false and NOENTRIES becomes true.
		hasentries = !(entries.Count == 0);
		noentries = false;
		if (entries.Count == 0)
		{
			print("downloaded leaderboard entries but you're not in them lol");
			noentries = true;
		}
	}
    
    
    public void UploadScore(int score, string lbname)
    {
	    if (SteamHandler.OFFLINE) return;
	    PopupText.Set("inside uploading func");

	    if (DebugControls.CHEATING)
	    {
		    PopupText.Set("not uploading cheater scores... :)");
		    return;
	    }
	    
	    if (!SteamManager.Initialized)
	    {
		    PopupText.Set("No connection to Steam! :(");
		    return;
	    }
	    
	    PopupText.Set("after inits");
	    // daily is true only when lbname equals DAILY exactly.
	    bool daily = lbname == DAILY;
	    int[] details = StateSaver.ScoreDetails();

	    PopupText.Set("after getting details");
	    
        string dets = "uploading ug: ";
        for(int i = 16; i < details.Length; i++)
        {
	        if (i % 16 == 0) dets+= ", ";
	        if (details[i] != 666) dets += (details[i] + " ");
        }
	    PopupText.Set("uploading " + score + " score to " + lbname + " leaderboards");

        // By default the board keeps the player's best score; a daily upload overwrites it with
        // this run.
        ELeaderboardUploadScoreMethod method = ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;
        if (daily) method = ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate;
        
	    PopupText.Set("uploading " + score + " score to " + lbname + " leaderboards");

        // Uploads to the board held in lb from the latest find; lbname here only chooses the
        // method and the popup text.
        SteamAPICall_t uploadResult = SteamUserStats.UploadLeaderboardScore(lb, method, score, details, StateSaver.SCOREDEETCOUNT);
        ul_results.Set(uploadResult, OnUploaded);
    }


    private void OnUploaded(LeaderboardScoreUploaded_t pCallback, bool failure)
    {
    	if (failure)
    	{
		    print("failed to upload to leaderboard");
		    PopupText.Set("failed to upload score");
    	}
    	else
    	{
		    PopupText.Set("uploaded score!");
    		print("uploaded to leaderboard: " + pCallback.m_bSuccess + " rank: " + pCallback.m_nGlobalRankNew + " score: " + pCallback.m_nScore + " HasChanged: " + pCallback.m_bScoreChanged);
    		bool changed = !(pCallback.m_bScoreChanged == 0);
    		if (changed)
    		{
    		}
    	}
    }
}

/// <summary>
/// One downloaded row; the three used-item arrays start with all 16 slots set to 666.
/// </summary>
public class LeaderboardEntry
{
	private const int N = 16;
	public string name;
	public int score;
	public PlayerHead.HeadType head;
	public Gun.Type gun;
	public Backpack.Type backpack;
	public int time;
	public int rank;
	public int enemycount;
	public int kills;
	public int levelindex;
	public int retries;
	public bool myScore;
	public int headbops;
	public int shotsfired;
	public int wreckedCount;
	public int dailyseed;
	public int[] usedHeads = new int[N];
	public int[] usedGuns = new int[N];
	public int[] usedBackpacks = new int[N];

	public LeaderboardEntry()
	{
		for (int i = 0; i < N; i++)
		{
			usedHeads[i] = 666;
			usedGuns[i] = 666;
			usedBackpacks[i] = 666;
		}
	}
}
