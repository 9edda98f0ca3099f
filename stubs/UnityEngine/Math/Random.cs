// Stand-in for Unity's Random: pseudo-random numbers from a System.Random that InitState reseeds.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            // Unity's Random uses its own generator, so a given seed here yields System.Random's
            // sequence, not the numbers Unity gives for the same seed.
            generator = new System.Random(seed);
        }

        public static float value { get { return (float)generator.NextDouble(); } }

        // Inclusive of both ends, as Unity's float Range.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(generator.Next(0, 16777217) / 16777216.0);
        }

        // Max is exclusive; an empty range gives min.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return generator.Next(min, max);
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * Mathf.PI * 2f;
                float radius = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
            }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                float z = Range(-1f, 1f);
                float angle = value * Mathf.PI * 2f;
                float r = Mathf.Sqrt(1f - z * z);
                return new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), z);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get { return onUnitSphere * Mathf.Pow(value, 1f / 3f); }
        }

        public static Quaternion rotation
        {
            get
            {
                float u1 = value;
                float u2 = value * Mathf.PI * 2f;
                float u3 = value * Mathf.PI * 2f;
                float s1 = Mathf.Sqrt(1f - u1);
                float s2 = Mathf.Sqrt(u1);
                return new Quaternion(s1 * Mathf.Sin(u2), s1 * Mathf.Cos(u2), s2 * Mathf.Sin(u3), s2 * Mathf.Cos(u3));
            }
        }
    }
}
