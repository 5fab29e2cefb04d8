// Stand-in for UnityEngine.Random: a xorshift128 generator started from a fixed seed (or the one
// the scripts set), so every run draws the same numbers.
namespace UnityEngine
{
    public static class Random
    {
        static int seedValue;
        static uint x, y, z, w;

        static Random() { Reset(); }

        internal static void Reset() { seed = 0; }

        public static int seed
        {
            get { return seedValue; }
            set
            {
                seedValue = value;
                x = (uint)value;
                y = x * 1812433253u + 1u;
                z = y * 1812433253u + 1u;
                w = z * 1812433253u + 1u;
            }
        }

        static uint Next()
        {
            uint t = x ^ (x << 11);
            x = y; y = z; z = w;
            return w = w ^ (w >> 19) ^ t ^ (t >> 8);
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value { get { return (Next() & 0x7FFFFFu) / (float)0x7FFFFF; } }

        public static float Range(float min, float max) { return min + (max - min) * value; }
        /// <summary>An int in [min, max), or min when the range is empty.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + (int)(Next() % (uint)(max - min)) : min - (int)(Next() % (uint)(min - max));
        }
    }
}
