// Stand-in for UnityEngine's Random (headless engine stand-in; real arithmetic, own xorshift128 generator).
using System;

namespace UnityEngine
{
    // Static members only, like Unity's. One shared xorshift128 state; the same seed gives the same sequence.
    public static class Random
    {
        static uint s0, s1, s2, s3;
        static int currentSeed;

        static Random() { InitState(Environment.TickCount ^ (int)(DateTime.UtcNow.Ticks >> 16)); }


        public static int seed
        {
            get => currentSeed;
            set => InitState(value);
        }

        // Expands the seed into four state words with a multiplicative recurrence (never all zero).
        public static void InitState(int seed)
        {
            currentSeed = seed;
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        static uint NextUInt()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1; s1 = s2; s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        // Uniform in [0, 1], both ends included.
        public static float value => (NextUInt() & 0x7FFFFFu) / (float)0x7FFFFF;

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            ulong span = (ulong)((long)maxExclusive - minInclusive);
            return (int)(minInclusive + (long)(NextUInt() % span));
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                // Uniform z in [-1,1] and uniform longitude give a uniform point on the sphere.
                float z = Range(-1f, 1f);
                float phi = Range(0f, 2f * Mathf.PI);
                float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
                return new Vector3(r * (float)Math.Cos(phi), r * (float)Math.Sin(phi), z);
            }
        }

        public static Vector3 insideUnitSphere => onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0);
    }
}
