// Stands in for Steamworks.NET's SteamAPI, SteamUtils and the callback dispatch (Callback<T>, CallResult<T>):
// no Steam client; a callback that a call raises is delivered to the handlers made with Callback<T>.Create
// when SteamAPI.RunCallbacks runs.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        static readonly List<(Type type, Action<object> handler)> handlers = new List<(Type, Action<object>)>();
        static readonly Queue<object> pending = new Queue<object>();

        internal static bool IsRunning { get; private set; }

        // A session starts with nothing stored: the stand-in keeps no stats between runs.
        public static bool Init()
        {
            handlers.Clear();
            pending.Clear();
            SteamUserStats.Clear();
            IsRunning = true;
            // Always true; Steamworks.NET's Init returns false when no Steam client runs.
            return true;
        }

        public static void Shutdown()
        {
            handlers.Clear();
            pending.Clear();
            IsRunning = false;
        }

        public static void RunCallbacks()
        {
            while (pending.Count > 0)
            {
                object callback = pending.Dequeue();
                foreach (var h in handlers.ToArray())
                    if (h.type == callback.GetType()) h.handler(callback);
            }
        }

        internal static void Register(Type type, Action<object> handler) => handlers.Add((type, handler));
        internal static void Post(object callback) => pending.Enqueue(callback);
    }

    public class Callback<T> where T : struct
    {
        public delegate void DispatchDelegate(T param);

        public static Callback<T> Create(DispatchDelegate func)
        {
            // The handler stays until Init or Shutdown clears the list; the returned object cannot
            // unregister it, unlike Steamworks.NET's Callback.
            SteamAPI.Register(typeof(T), o => func((T)o));
            return new Callback<T>();
        }
    }

    /// <summary>
    /// Empty: unlike Steamworks.NET's, it has no Set to bind a call to a handler.
    /// </summary>
    public class CallResult<T> where T : struct { }

    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
    }

    public struct CGameID
    {
        public ulong m_GameID;
        public CGameID(AppId_t nAppID) { m_GameID = nAppID.m_AppId; }
        public static explicit operator ulong(CGameID gameID) => gameID.m_GameID;
    }

    public static class SteamUtils
    {
        // No Steam client names the running app; the stand-in runs as app 0.
        public static AppId_t GetAppID() => new AppId_t(0);
    }

    public enum EResult
    {
        k_EResultOK = 1,
        k_EResultInvalidParam = 8,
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

    public struct GlobalStatsReceived_t
    {
        public ulong m_nGameID;
        public EResult m_eResult;
    }

    public struct GameOverlayActivated_t { }

    public struct NumberOfCurrentPlayers_t { }
}
