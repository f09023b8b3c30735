// Stand-in for the Unity 4 engine (UnityEngine): the Random number helpers. Real math; it draws/plays nothing.
namespace UnityEngine
{
    /// <summary>Pseudo-random numbers backed by a System.Random that is rebuilt whenever seed is set.</summary>
    public static class Random
    {
        private static System.Random s_Generator = new System.Random(System.Environment.TickCount);

        public static int seed
        {
            set { s_Generator = new System.Random(value); }
        }

        // Random float in 0..1, both ends included.
        public static float value
        {
            get { return s_Generator.Next(0, int.MaxValue) / (float)(int.MaxValue - 1); }
        }

        // Random int from min (included) to max (excluded); returns min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_Generator.Next(min, max);
        }

        // Random float from min to max, both ends included.
        public static float Range(float min, float max)
        {
            float result = min + (max - min) * value;
            if (min <= max)
            {
                return Mathf.Clamp(result, min, max);
            }
            return Mathf.Clamp(result, max, min);
        }
    }
}
