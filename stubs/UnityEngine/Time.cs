// Stand-in for UnityEngine.Time, Application and Debug. Time advances only by the frame loop's steps,
// so a run is fast and repeats; Application.persistentDataPath is a folder that the environment
// variable GAME_PERSISTENT_DATA_PATH (or Application.persistentDataPathOverride) points at.
using System;
using System.IO;

namespace UnityEngine
{
    public static partial class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void AdvanceFixed() { fixedTime += fixedDeltaTime; deltaTime = fixedDeltaTime; }
        internal static void RestoreDelta() { deltaTime = unscaledDeltaTime * timeScale; }

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = 0f;
            frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
        }
    }

    public static partial class Application
    {
        /// <summary>Where a run writes its saves; a test points it at a temporary folder.</summary>
        public static string persistentDataPathOverride;

        public static string persistentDataPath
        {
            get
            {
                string path = persistentDataPathOverride ?? Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Path.GetTempPath(), "game-persistent-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string dataPath => AppContext.BaseDirectory;
        public static string version { get; set; } = "1.0";

        /// <summary>True once the game asked to quit; the live components were sent OnApplicationQuit, and the host decides the rest.</summary>
        public static bool quitRequested { get; internal set; }
        public static void Quit()
        {
            quitRequested = true;
            foreach (Behaviour b in EngineLoop.Live()) EngineLoop.Message(b, "OnApplicationQuit");
        }

        /// <summary>The last address that the game asked to open; nothing is opened.</summary>
        public static string lastOpenedURL { get; private set; }
        public static void OpenURL(string url) { lastOpenedURL = url; }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public interface ILogger { LogType filterLogType { get; set; } }

    public static partial class Debug
    {
        sealed class Logger : ILogger { public LogType filterLogType { get; set; } = LogType.Log; }

        public static ILogger unityLogger { get; } = new Logger();

        /// <summary>Where the game's log goes: standard error, unless a run points it elsewhere.</summary>
        public static TextWriter Output = Console.Error;

        // Errors and exceptions always pass the filter; warnings and logs only when it lets them.
        static void Write(LogType type, string level, object message)
        {
            bool passes = type == LogType.Error || type == LogType.Exception || type <= unityLogger.filterLogType;
            if (passes && Output != null) Output.WriteLine(level + message);
        }

        public static void Log(object message) => Write(LogType.Log, "", message);
        public static void Log(object message, Object context) => Write(LogType.Log, "", message);
        public static void LogWarning(object message) => Write(LogType.Warning, "Warning: ", message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, "Warning: ", message);
        public static void LogError(object message) => Write(LogType.Error, "Error: ", message);
        public static void LogError(object message, Object context) => Write(LogType.Error, "Error: ", message);
        public static void LogException(Exception exception) => Write(LogType.Exception, "Exception: ", exception);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
