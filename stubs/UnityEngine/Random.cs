// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Random, seeded differently on each start, as Unity's is; InitState makes a run repeatable.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        // max exclusive
        public static int Range(int min, int max)
        {
            return min < max ? rng.Next(min, max) : min;
        }

        // max inclusive
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static float value
        {
            get { return (float)(rng.Next(0, 16777217) / 16777216.0); }
        }
    }
}
