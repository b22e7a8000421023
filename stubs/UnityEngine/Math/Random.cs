// Stand-in for UnityEngine (the game engine), not the engine itself: Random, a seeded xorshift generator.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static uint s0, s1, s2, s3;

        static Random()
        {
            InitState(Environment.TickCount);
        }

        /// <summary>Seeds the generator: the same seed gives the same sequence.</summary>
        public static void InitState(int seed)
        {
            uint s = (uint)seed;
            s0 = s;
            s1 = s = 1812433253u * s + 1u;
            s2 = s = 1812433253u * s + 1u;
            s3 = 1812433253u * s + 1u;
        }

        private static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        /// <summary>0..1, both included.</summary>
        public static float value
        {
            get { return (Next() & 0x7FFFFFu) / 8388607f; }
        }

        /// <summary>min..max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>min..max-1 (max excluded); min when they are equal; if max is below min, max+1..min.</summary>
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            long span = Math.Abs((long)max - min);
            long offset = Next() % span;
            return (int)(min < max ? min + offset : min - offset);
        }
    }
}
