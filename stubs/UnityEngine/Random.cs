// Stand-in for Unity's UnityEngine.Random (only the members the game calls).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rnd = new System.Random();
        public static float Range(float min, float max) => min + (float)rnd.NextDouble() * (max - min);
        public static int Range(int min, int max) => rnd.Next(min, max);
    }
}
