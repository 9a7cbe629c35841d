// Stand-in for Unity's Random (UnityEngine): random numbers from one shared System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // in [0, 1], both ends included
        public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));
        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max)
        {
            if (max < min) (min, max) = (max, min);
            return max == min ? min : rng.Next(min, max);
        }
    }
}
