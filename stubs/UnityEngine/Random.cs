// Part of the stand-in for the Unity engine: Random, the engine's random numbers.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random s_rng = new System.Random();

        /// <summary>A float in [min, max] (both inclusive).</summary>
        public static float Range(float min, float max) => min + (max - min) * (float)(s_rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1));
        /// <summary>An int in [min, max) (max exclusive); min when max &lt;= min.</summary>
        public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);
        /// <summary>A float in [0, 1].</summary>
        public static float value => Range(0f, 1f);
        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = s_rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(s_rng.NextDouble());
                return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
            }
        }
    }
}
