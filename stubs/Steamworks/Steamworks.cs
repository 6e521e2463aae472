// Stand-in for the Steam client API: a small working Steam client for this one app. Stats and
// achievements are kept in memory; requests and stores queue their callbacks, which RunCallbacks
// hands to the Callback<T>.Create registrations. No Steam code or server is involved.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public enum EResult { k_EResultOK = 1, k_EResultFail = 2, k_EResultInvalidParam = 8 }

    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint id) { m_AppId = id; }
    }

    public struct CGameID
    {
        public ulong m_CGameID;
        public CGameID(AppId_t app) { m_CGameID = app.m_AppId; }
        public static explicit operator ulong(CGameID id) { return id.m_CGameID; }
    }

    public struct UserStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserStatsStored_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    public struct SteamControllerState_t
    {
        public uint unPacketNum;
    }

    public class Callback<T>
    {
        public static Callback<T> Create(Action<T> handler)
        {
            SteamAPI.handlers.Add(handler);
            return new Callback<T>();
        }
    }

    public static class SteamAPI
    {
        internal static bool running;
        internal static List<Action> queued = new List<Action>();
        internal static List<Delegate> handlers = new List<Delegate>();

        public static bool Init()
        {
            // Init always succeeds in this stub, whereas Steamworks.NET's SteamAPI.Init returns
            // false when no Steam client is running.
            running = true;
            return true;
        }
        public static void Shutdown()
        {
            running = false;
            queued.Clear();
            handlers.Clear();
        }
        public static void RunCallbacks()
        {
            List<Action> now = queued.ToList();
            queued.Clear();
            foreach (Action a in now) a();
        }
        internal static void queue<T>(T data) { queued.Add(() => { foreach (Action<T> h in handlers.OfType<Action<T>>().ToList()) h(data); }); }
    }

    public static class SteamUtils
    {
        internal const uint appID = 1;
        /// <summary>
        /// This stub gives a fixed ID; Steam gives the ID of the app it was started for.
        /// </summary>
        public static AppId_t GetAppID() { return new AppId_t(appID); }
    }

    public static class SteamController
    {
        /// <summary>No controller is connected.</summary>
        public static bool GetControllerState(uint controller, ref SteamControllerState_t state) { return false; }
    }

    public static class SteamUserStats
    {
        /// <summary>The app's achievements as configured for it.</summary>
        public static readonly string[] achievements = { "MULTISELECTION", "MULTIREJECT", "NOREJECT", "FINISHEDGAME" };
        public static Dictionary<string, int> stats = new Dictionary<string, int>();
        public static HashSet<string> achieved = new HashSet<string>();
        static HashSet<string> stored = new HashSet<string>();

        public static bool RequestCurrentStats()
        {
            if (!SteamAPI.running) return false;
            SteamAPI.queue(new UserStatsReceived_t { m_nGameID = SteamUtils.appID, m_eResult = EResult.k_EResultOK });
            return true;
        }
        public static bool StoreStats()
        {
            if (!SteamAPI.running) return false;
            SteamAPI.queue(new UserStatsStored_t { m_nGameID = SteamUtils.appID, m_eResult = EResult.k_EResultOK });
            foreach (string a in achieved.Except(stored).ToList())
            {
                stored.Add(a);
                SteamAPI.queue(new UserAchievementStored_t { m_nGameID = SteamUtils.appID, m_rgchAchievementName = a });
            }
            return true;
        }
        public static bool GetStat(string name, out int value) { return stats.TryGetValue(name, out value); }
        /// <summary>
        /// Any name is accepted and stored at once. Steam's SetStat fails for stats the app does
        /// not define, and before RequestCurrentStats has delivered its result.
        /// </summary>
        public static bool SetStat(string name, int value)
        {
            stats[name] = value;
            return true;
        }
        public static bool SetAchievement(string name)
        {
            if (!achievements.Contains(name)) return false;
            achieved.Add(name);
            return true;
        }
        public static bool GetAchievement(string name, out bool done)
        {
            done = achieved.Contains(name);
            return achievements.Contains(name);
        }
        public static bool ResetAllStats(bool achievementsToo)
        {
            stats.Clear();
            if (achievementsToo)
            {
                achieved.Clear();
                stored.Clear();
            }
            return true;
        }
        public static uint GetNumAchievements() { return (uint)achievements.Length; }
        public static string GetAchievementName(uint i) { return achievements[i]; }
    }
}
