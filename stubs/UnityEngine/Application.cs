// Stand-in for UnityEngine.Application: the paths, platform and level loading of the player.
// The persistent data folder is the one the Player is given (a temp folder in tests).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder = Path.Combine(Environment.CurrentDirectory, "PlayerData");

        public static string persistentDataPath
        {
            get { return dataFolder; }
            set { dataFolder = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.Combine(Path.GetTempPath(), "PlayerCache"); } }
        /// <summary>
        /// The platform is always Android and isMobilePlatform is always true, whatever the host.
        /// Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version { get { return "1.0.0"; } }
        public static bool isQuitting { get; private set; }

        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        /// <summary>Raised for every line logged through Debug.</summary>
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(condition, stackTrace, type);
        }

        /// <summary>
        /// This only sets isQuitting. Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { isQuitting = true; }

        public static int loadedLevel { get { return EngineHost.Scenes.IndexOf(EngineHost.CurrentScene); } }
        public static string loadedLevelName { get { return EngineHost.CurrentScene; } }
        public static void LoadLevel(string name) { EngineHost.RequestScene(name); }
        public static void LoadLevel(int index) { EngineHost.RequestScene(EngineHost.Scenes[index]); }
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum SystemLanguage { Chinese = 6, English = 10, Russian = 30, ChineseSimplified = 40 }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }
}
