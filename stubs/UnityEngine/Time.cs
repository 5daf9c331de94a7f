// Stand-in for UnityEngine.Time, Random, Debug, Input and Screen: game time in frames advanced by the host.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Time
    {
        public static float deltaTime { get { return Engine.s_InFixed ? Engine.FixedStep : Engine.s_Delta; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }

        public static float timeScale
        {
            get { return Engine.s_TimeScale; }
            set { Engine.s_TimeScale = value < 0f ? 0f : value; }
        }
    }

    public sealed class Random
    {
        internal static System.Random s_Rng = new System.Random();

        // Max is exclusive; equal bounds give min.
        public static int Range(int min, int max)
        {
            if (min == max)
                return min;
            if (min < max)
                return s_Rng.Next(min, max);
            return max + 1 + s_Rng.Next(min - max);
        }

        // Both bounds inclusive.
        public static float Range(float min, float max)
        {
            return min + (float)s_Rng.NextDouble() * (max - min);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.magnitude <= 1f)
                        return v;
                }
            }
        }
    }

    public sealed class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }

    public sealed class Input
    {
        static HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_Current = new HashSet<KeyCode>();

        internal static void Press(KeyCode key) { s_Pressed.Add(key); }

        internal static void BeginFrame()
        {
            s_Current = s_Pressed;
            s_Pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            s_Pressed.Clear();
            s_Current.Clear();
        }

        public static bool GetKey(KeyCode key) { return s_Current.Contains(key); }
        /// <summary>
        /// Always 0 in this stub, unlike Unity, which reports the touches currently on the screen.
        /// </summary>
        public static int touchCount { get { return 0; } }
    }

    public sealed class Screen
    {
        static int s_Width = 720;
        static int s_Height = 1280;

        public static int width { get { return s_Width; } }
        public static int height { get { return s_Height; } }
        public static int sleepTimeout { get; set; }

        /// <summary>
        /// The fullscreen argument is ignored here; Unity applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
        }
    }
}
