// Stand-in for the Unity engine: Application — levels (engine scenes, not written: loading one destroys what is not kept),
// data folders under the temp folder or GPROJ_DATA, URLs and the log callback.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error = 0, Log = 3, Exception = 4 }

    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logHandler;
        static readonly List<string> levels = new List<string> { "" };
        static readonly List<(string name, AsyncOperation op)> pending = new List<(string, AsyncOperation)>();
        internal static bool quitRequested;

        public static string loadedLevelName { get; private set; } = "";

        /// <summary>
        /// Numbers levels in the order this run first loaded them, with the starting level as 0,
        /// where Unity gives the level's index in the build settings.
        /// </summary>
        public static int loadedLevel { get { return levels.IndexOf(loadedLevelName); } }

        public static int targetFrameRate { get; set; } = -1;

        static string DataRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("GPROJ_DATA");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "GProject") : root;
            }
        }

        internal static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(DataRoot, "persistent")).FullName; } }

        public static string temporaryCachePath { get { return Directory.CreateDirectory(Path.Combine(DataRoot, "cache")).FullName; } }

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadLevel(string name) { pending.Add((name, new AsyncOperation { done = false })); }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation { done = false };
            pending.Add((levelName, op));
            return op;
        }

        internal static void EndOfFrame()
        {
            foreach (var (name, op) in pending.ToArray())
            {
                if (!op.allowSceneActivation) continue;
                pending.Remove((name, op));
                EngineLoop.DestroyScene();
                if (!levels.Contains(name)) levels.Add(name);
                loadedLevelName = name;
                op.done = true;
                Debug.Log("Loaded level " + name);
            }
        }

        internal static void ResetLevel() { pending.Clear(); loadedLevelName = ""; quitRequested = false; }

        /// <summary>
        /// Only writes the URL to the log, where Unity opens it in the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        /// <summary>
        /// Only sets quitRequested and logs, where Unity closes the running player.
        /// </summary>
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }

        public static void RegisterLogCallback(LogCallback handler) { logHandler = handler; }

        internal static void Logged(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logHandler;
            if (handler == null) return;
            logHandler = null;
            try { handler(condition, stackTrace, type); }
            catch (Exception ex) { Console.WriteLine("Exception in log callback: " + ex.Message); }
            finally { logHandler ??= handler; }
        }
    }
}
