// A plain stand-in for Unity's Random, Debug, Time and Physics2D, which no registry serves: not
// Unity itself, only the members that ValvaTix, its example and its tests call.
using System;

namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// The generator's whole state: setting it restarts the sequence there, and every draw
        /// moves it on.
        /// </summary>
        public static int seed = Environment.TickCount;

        public static float Range(float _min, float _max)
        {
            return _min + (_max - _min) * Next();
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0.0f, 2.0f * (float)Math.PI);
                float radius = (float)Math.Sqrt(Next());
                return new Vector2((float)Math.Cos(angle) * radius, (float)Math.Sin(angle) * radius);
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                // A height and an angle drawn evenly give an even point on the unit sphere.
                float z = Range(-1.0f, 1.0f);
                float angle = Range(0.0f, 2.0f * (float)Math.PI);
                float planar = (float)Math.Sqrt(1.0f - z * z);
                Vector3 direction = new Vector3((float)Math.Cos(angle) * planar, (float)Math.Sin(angle) * planar, z);
                return direction * (float)Math.Cbrt(Next());
            }
        }

        /// <summary>
        /// A linear congruential step; the high 24 bits give a value in [0, 1).
        /// </summary>
        private static float Next()
        {
            seed = seed * 1103515245 + 12345;
            return ((seed >> 8) & 0xFFFFFF) / 16777216.0f;
        }
    }

    public static class Debug
    {
        public static void LogError(object _message)
        {
            Console.Error.WriteLine(_message);
        }

        public static void LogWarning(object _message)
        {
            Console.Error.WriteLine(_message);
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0.0f, -9.81f);
    }
}
