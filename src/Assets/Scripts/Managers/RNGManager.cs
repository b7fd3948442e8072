/*
 * Wraps a seeded System.Random, so equal seeds give equal sequences.
 */
using System;

namespace BriroTia
{
    public class RNGManager
    {
        private readonly Random random;

        public RNGManager(int seed)
        {
            random = new Random(seed);
        }

        public int Range(int min, int max)
        {
            // max is exclusive, so Range(0, 3) returns 0, 1 or 2.
            return random.Next(min, max);
        }

        public float Range(float min, float max)
        {
            // Scales NextDouble onto the span: Range(2f, 4f) with 0.5 gives 3.
            return min + (float)random.NextDouble() * (max - min);
        }
    }
}
