// Stand-in for UnityEngine.Random: a seeded generator, so a run that sets the seed repeats.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random(12345);

        public static void InitState(int seed) => rng = new System.Random(seed);

        public static float value => (float)rng.NextDouble();

        // Inclusive of both ends, as Unity's float Range.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);

        // Exclusive of the maximum, as Unity's int Range; an empty range gives the minimum.
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive) : (maxExclusive < minInclusive ? rng.Next(maxExclusive + 1, minInclusive + 1) : minInclusive);

        public static Vector2 insideUnitCircle
        {
            get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; }
        }

        public static Vector3 insideUnitSphere
        {
            get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; }
        }
    }
}
