// Stand-in for the Unity engine: Caching, the asset-bundle cache (url versions kept in memory).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Caching
    {
        static readonly HashSet<(string, int)> versions = new HashSet<(string, int)>();

        public static bool enabled { get; set; } = true;

        public static bool ready { get { return true; } }

        public static bool IsVersionCached(string url, int version) { lock (versions) return versions.Contains((url, version)); }

        public static bool CleanCache() { lock (versions) versions.Clear(); return true; }

        internal static void Add(string url, int version) { lock (versions) versions.Add((url, version)); }
    }
}
