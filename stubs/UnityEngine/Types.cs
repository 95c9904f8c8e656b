// Stand-in for the Unity engine's value types and static services (time, input, logging, random,
// application): only the members the game's scripts call. Time runs on the example's simulated clock.
using System;
using System.IO;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unity's identity has w set to 1. This stub's struct holds no components, so identity is
        /// just the default value.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);

        /// <summary>
        /// Unity clamps this result to the range 0 to length, but the stub does not.
        /// </summary>
        public static float Repeat(float t, float length) => t - Floor(t / length) * length;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        /// <summary>An int from min to max, max left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static bool mouseDown;

        /// <summary>
        /// Only button 0 can ever read true here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger logger = new Logger();

        public static void Log(object message)
        {
            if (logger.logEnabled)
            {
                Console.WriteLine(message);
            }
        }

        public static void LogError(object message) => Log(message);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer, WindowsPlayer }

    public static class Application
    {
        public static RuntimePlatform platform => OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>The data folder: BIRD_DATA, else "data" under the working directory.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("BIRD_DATA") is string dir && dir != string.Empty
            ? dir : Path.Combine(Directory.GetCurrentDirectory(), "data");

        /// <summary>Nothing is rendered here, so there is no screen to capture.</summary>
        public static void CaptureScreenshot(string filename)
        {
        }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is loaded at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.next = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.nextAsync = new AsyncOperation { scene = sceneName };
            return Engine.nextAsync;
        }
    }
}
