// Stand-in for Unity's UnityEngine.Random (seeded, so runs repeat; int max exclusive, float max inclusive).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _rng = new System.Random(0);

        public static void InitState(int seed) { _rng = new System.Random(seed); }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so unlike Unity's, max comes only from float rounding.
            return minInclusive + (float)_rng.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            return minInclusive < maxExclusive ? _rng.Next(minInclusive, maxExclusive) : _rng.Next(maxExclusive + 1, minInclusive + 1);
        }
    }
}
