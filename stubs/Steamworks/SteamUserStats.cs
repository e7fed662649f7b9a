// Stands in for Steamworks.NET's SteamUserStats: the stats and achievements the game sets are kept in
// memory for the session and read back. A stat nobody set (such as an early-access flag) is unset: 0.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        static readonly HashSet<string> achieved = new HashSet<string>();
        static readonly List<string> unlockedSinceStore = new List<string>();

        internal static void Clear()
        {
            stats.Clear();
            achieved.Clear();
            unlockedSinceStore.Clear();
        }

        static ulong GameID => (ulong)new CGameID(SteamUtils.GetAppID());

        public static bool RequestCurrentStats()
        {
            if (!SteamAPI.IsRunning) return false;
            SteamAPI.Post(new UserStatsReceived_t { m_nGameID = GameID, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool StoreStats()
        {
            if (!SteamAPI.IsRunning) return false;
            foreach (string name in unlockedSinceStore)
                SteamAPI.Post(new UserAchievementStored_t { m_nGameID = GameID, m_rgchAchievementName = name });
            unlockedSinceStore.Clear();
            SteamAPI.Post(new UserStatsStored_t { m_nGameID = GameID, m_eResult = EResult.k_EResultOK });
            return true;
        }

        /// <summary>
        /// An unset name gives false and 0; Steam gives true and the schema's default for any
        /// defined stat once stats are received.
        /// </summary>
        public static bool GetStat(string pchName, out int pData) => stats.TryGetValue(pchName, out pData);

        public static bool SetStat(string pchName, int nData)
        {
            if (!SteamAPI.IsRunning) return false;
            // Accepts any name, where Steam returns false for one outside the app's schema;
            // SetAchievement below does likewise.
            stats[pchName] = nData;
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return SteamAPI.IsRunning;
        }

        public static bool SetAchievement(string pchName)
        {
            if (!SteamAPI.IsRunning) return false;
            if (achieved.Add(pchName)) unlockedSinceStore.Add(pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            if (!SteamAPI.IsRunning) return false;
            achieved.Remove(pchName);
            unlockedSinceStore.Remove(pchName);
            return true;
        }

        public static bool ResetAllStats(bool bAchievementsToo)
        {
            if (!SteamAPI.IsRunning) return false;
            stats.Clear();
            if (bAchievementsToo) { achieved.Clear(); unlockedSinceStore.Clear(); }
            return true;
        }

        // No achievement schema (display names, descriptions) is held: the answer is empty.
        public static string GetAchievementDisplayAttribute(string pchName, string pchKey) => "";

        // Global stats are never requested, so none are held.
        public static bool GetGlobalStat(string pchStatName, out double pData)
        {
            pData = 0;
            return false;
        }
    }
}
