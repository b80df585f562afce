// Stand-in for the Unity engine: the plain values Screen, Input, SystemInfo, Profiler, LayerMask and Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public sealed class Screen
    {
        public static int width { get { return 640; } }

        public static int height { get { return 1136; } }
    }

    public sealed class Input
    {
        /// <summary>
        /// Input always reads zero and false here; Unity reads the devices.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static bool GetMouseButtonDown(int button) { return false; }
    }

    public sealed class SystemInfo
    {
        public static string deviceModel { get { return "GProject Player"; } }
    }

    public sealed class Profiler
    {
        public static uint GetMonoUsedSize() { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); }

        public static uint GetMonoHeapSize() { return (uint)Math.Min(GC.GetGCMemoryInfo().HeapSizeBytes, uint.MaxValue); }

        public static uint GetTotalAllocatedMemory() { return GetMonoUsedSize(); }

        public static uint GetTotalReservedMemory() { return GetMonoHeapSize(); }
    }

    public struct LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>Unity's built-in layers, then each new name takes the next user layer.</summary>
        public static int NameToLayer(string layerName)
        {
            lock (layers)
            {
                int i = layers.IndexOf(layerName);
                if (i >= 0) return i;
                // An unknown name takes the next free slot here, up to 32; Unity returns -1 for a
                // name not set up as a layer.
                if (layers.Count >= 32) return -1;
                layers.Add(layerName);
                return layers.Count - 1;
            }
        }
    }

    public sealed class Random
    {
        static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
