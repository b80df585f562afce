// Stand-in for the Unity engine: Mathf, float maths helpers.
using System;

namespace UnityEngine
{
    public struct Mathf
    {
        public static float Lerp(float a, float b, float t) { t = t < 0 ? 0 : t > 1 ? 1 : t; return a + (b - a) * t; }

        public static float Max(float a, float b) { return a > b ? a : b; }

        public static int Max(int a, int b) { return a > b ? a : b; }

        public static float Min(float a, float b) { return a < b ? a : b; }

        public static int Min(int a, int b) { return a < b ? a : b; }

        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }
}
