using UnityEngine;
using System.Collections.Generic;
using Steamworks;

/// <summary>
/// Queues achievements and stat values in static collections and pushes them to Steam user stats
/// from Update until a later stats download shows Steam holds them.
/// </summary>
public class SteamStatsAndAchievements : MonoBehaviour {
    //Our GameID
    private CGameID m_GameID;

    // Did we get the stats from Steam?
    public bool m_bRequestedStats;
    private bool m_bStatsValid;

    private float m_flGameFeetTraveled;
    private float m_ulTickCountGameStart;
    private double m_flGameDurationSeconds;
    private int m_nTotalGamesPlayed;
    private int m_nTotalNumWins;
    private int m_nTotalNumLosses;
    public float m_flTotalFeetTraveled;
    public float m_flMaxFeetTraveled;
    private float m_flAverageSpeed;

    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    /// <summary>
    /// Static so entries queued from any scene survive this object; an entry leaves only when
    /// compareUserStats reads it back from Steam.
    /// </summary>
    public static List<string> unlockTheseAchievements = new List<string>();
    /// <summary>
    /// Keyed by stat name, so a second value for the same stat overwrites the pending one rather
    /// than queueing both.
    /// </summary>
    public static Dictionary<string, int> storeTheseStats = new Dictionary<string,int>();

    public List<string> possible_achievements = new List<string>();

    public static SteamStatsAndAchievements st;

    public string gameID = string.Empty;
    public List<StatRequester> statRequesters = new List<StatRequester>();

    public bool userStatRequestInProgress = false;

    /// <summary>
    /// With no instance present the client is told at once that the request failed; otherwise
    /// clearing m_bRequestedStats makes the next Update ask Steam again.
    /// </summary>
    public static void requestStats(StatRequester client) {
        SteamStatsAndAchievements steams = FindObjectOfType<SteamStatsAndAchievements>();
        if (steams) {
            steams.statRequesters.Add(client);
            steams.m_bRequestedStats = false;
        } else {
            client.requestFailed();
        }
    }

    /// <summary>
    /// Does nothing until SteamManager is initialized; until then st stays unset and no Steam
    /// callbacks are registered.
    /// </summary>
    public void lateStart() {
        if (!SteamManager.Initialized)
            return;
        st = this;
        m_GameID = new CGameID(SteamUtils.GetAppID());

        // Callback objects are kept in fields so they stay registered for this object's lifetime.
        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived); //called when stats are loaded from the server
        m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored); //called when stats are confirmed uploaded
        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored); //called when a new achievement is confirmed
        m_bRequestedStats = false;
        m_bStatsValid = false;
    }

    private void Update() {
        if (!SteamManager.Initialized)
            return;

        // RequestCurrentStats returning false leaves the flag false, so the request is retried
        // every frame.
        if (!m_bRequestedStats) {
            // Is Steam Loaded? if no, can't get stats, done
            if (!SteamManager.Initialized) {
                m_bRequestedStats = true;
                return;
            }
            m_bRequestedStats = SteamUserStats.RequestCurrentStats();//have Steam load our stats
        }

        //at this time, if we've received valid stats from Steam, go over anything we need to do, either caused by an outstanding achievement or due to user request
        if (!m_bStatsValid)
            return;

        // Nothing is sent while a store is still pending; compareUserStats or an
        // unlocked-achievement callback clears userStatRequestInProgress.
        bool bStoreStats = false;

        //Store user stats if there is a request in the queue and there's not another store request in process
        if (!userStatRequestInProgress) {
            // Every queued entry is sent again on each pass until confirmed, so setting an already
            // unlocked achievement or an unchanged stat must be harmless.
            foreach (string unlockThisAchievement in unlockTheseAchievements) {
                print("storeRequest : " + unlockThisAchievement);
                bStoreStats = true;
                SteamUserStats.SetAchievement(unlockThisAchievement);
            }
            foreach (string unlockthisStat in storeTheseStats.Keys) {
                print("storeRequest : " + unlockthisStat);
                bStoreStats = true;
                SteamUserStats.SetStat(unlockthisStat, storeTheseStats[unlockthisStat]);
                
            }
        }

        // Stats are requested again after storing so OnUserStatsReceived can check what Steam now
        // holds and drop confirmed entries.
        if (bStoreStats) {
            userStatRequestInProgress = true;
            SteamUserStats.StoreStats();
            //request current stats to compare
            SteamUserStats.RequestCurrentStats();
        }
    }

    /// <summary>
    /// Reads the locally cached value, which is only meaningful after stats were received; the int
    /// value of temp is returned whether or not GetStat succeeds.
    /// </summary>
    public int GetIntroSeen() {
        int temp;
        SteamUserStats.GetStat("IntroSeen", out temp);
        return temp;
    }

    public int GetLevel() {
        int temp;
        SteamUserStats.GetStat("MaxLevel", out temp);
        return temp;
    }

    public void UnlockAchievement(string s) {
        unlockTheseAchievements.Add(s);
    }

    /// <summary>
    /// Sets the stat locally only; it reaches the server with the next StoreStats triggered by a
    /// queued entry.
    /// </summary>
    public static void SetIntroSeen() {
        if (!SteamManager.Initialized)
            return;
        SteamUserStats.SetStat("IntroSeen", 1);
    }

    /// <summary>
    /// Throws if possible_achievements is empty, which it is until stats have been received once.
    /// </summary>
    public void UnlockAchievement() { //this one was for testing
        print("use this for testing only!!");
        UnlockAchievement(possible_achievements[0]);
    }

    /// <summary>
    /// Static entry point for callers holding no reference; silently does nothing without an
    /// instance.
    /// </summary>
    public static void SetMaxLevel_(int lv) {
        SteamStatsAndAchievements steams = FindObjectOfType<SteamStatsAndAchievements>();
        if (steams) {
            steams.SetMaxLv(lv);
        }
    }


    /// <summary>
    /// Queues the value as given with no comparison, so a lower level overwrites a higher one;
    /// ignored while Steam is not initialized.
    /// </summary>
    public void SetMaxLv(int lv) {
        if (!SteamManager.Initialized)
            return;
        storeTheseStats["MaxLevel"] = lv;
    }



    //we get a whole bunch of info from this, automatically synced to the user as "ALL USER STATS"
    private void OnUserStatsReceived(UserStatsReceived_t pCallback) {
        if (!SteamManager.Initialized)
            return;
        gameID = "CallbackGame ID: " + pCallback.m_nGameID + " m_GameID: " + m_GameID.m_CGameID;
        // Steam reports stats for other games too; only our app ID is handled.
        if (m_GameID.m_CGameID == pCallback.m_nGameID) {

            //at this point, check unlocked lists , if unlocked this should be in steam achievements
            compareUserStats();

            if (pCallback.m_eResult == EResult.k_EResultOK) {
                Debug.Log("Received stats and achievements from Steam\n");
                m_bStatsValid = true;

                // Rebuilt from Steam on each successful download so the list matches the game's
                // current achievement set.
                possible_achievements.Clear();

                //GetNumAchievements gets numbers of achievement in the stats inspection page, so including invisible ones
                for (int i = 0; i < SteamUserStats.GetNumAchievements(); ++i) {
                    possible_achievements.Add(SteamUserStats.GetAchievementName((uint)i));
                }

                // Requesters are served once and then dropped; each must call requestStats again
                // for another notification.
                foreach (var sr in statRequesters) {
                    sr.receiveSteamStats(this);
                }
                statRequesters.Clear();
            } else {
                Debug.Log("RequestStats - failed, " + pCallback.m_eResult);
            }
        } else {
            Debug.Log("Wrong Game "+pCallback.m_eResult);
        }
    }

    /// <summary>
    /// An entry leaves the queue only when Steam's cached value matches it; mismatches stay queued
    /// and are resent.
    /// </summary>
    private void compareUserStats() {
        print("_________compare___________");
        userStatRequestInProgress = false;

        List<string> toRemAch = new List<string>();
        foreach (string s in unlockTheseAchievements) {
            bool isDone = false;
            SteamUserStats.GetAchievement(s, out isDone);
            if (isDone) {
                toRemAch.Add(s);
            } else {
                print("e: " + s+ " returned as "+isDone);

            }
        }


        List<string> toRemStat = new List<string>();
        foreach (string s in storeTheseStats.Keys) {
            // Placeholder that GetStat overwrites; also compared if the read fails.
            int t = -4;
            SteamUserStats.GetStat(s, out t);
            if (t == storeTheseStats[s]) {
                toRemStat.Add(s);
            } else {
                print("e: " + s+ " returned as "+t);

            }
        }


        // Removal is done after the scans because removing while enumerating a List or Dictionary
        // throws.
        foreach (string ach in toRemAch) {
            print("success: " + ach);
            unlockTheseAchievements.Remove(ach);
        }

        foreach (string st in toRemStat) {
            print("success: " + st);
            storeTheseStats.Remove(st);
        }
    }

    //in order to store all those stats, have to submit this to server, after that OnUserStatsReceived will fire confirming state
    //not sure when this one fires... seems to always fire even if I don't actively call .StoreStats
    private void OnUserStatsStored(UserStatsStored_t pCallback) {
        //we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID) { //its our game !
            if (pCallback.m_eResult == EResult.k_EResultOK) {
                Debug.Log("StoreStats - success");
                Debug.Log(pCallback.m_eResult.ToString());
            } else if (pCallback.m_eResult == EResult.k_EResultInvalidParam) {
                //"One or more stats we set broke a constraint. They've been reverted,
                //and we should re-iterate the values now to keep in sync.");
                Debug.Log("StoreStats - some failed to validate");
                //Fake up a callback here so that we re-load the values.
                UserStatsReceived_t callback = new UserStatsReceived_t();
                callback.m_eResult = EResult.k_EResultOK;
                callback.m_nGameID = (ulong)m_GameID;
                OnUserStatsReceived(callback);
            } else {
                Debug.Log("StoreStats - failed, " + pCallback.m_eResult);
            }
        }
    }


    //Callback for achievements changed
    private void OnAchievementStored(UserAchievementStored_t pCallback) {
        //we may get callbacks for other games' stats arriving, ignore them
        if ((ulong)m_GameID == pCallback.m_nGameID) {
            // Max progress 0 marks a full unlock rather than a progress notice, so only then is
            // another store allowed.
            if (pCallback.m_nMaxProgress == 0) {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");
                userStatRequestInProgress = false;
            } else {
                Debug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }
        }
    }

    /// <summary>
    /// Pending requesters get a failure notice so none wait forever once this object is gone.
    /// </summary>
    void OnDestroy() {
        foreach (var sr in statRequesters) {
            sr.requestFailed();
        }
        statRequesters.Clear();
    }
}
