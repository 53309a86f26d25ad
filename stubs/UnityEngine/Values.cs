// Stand-in for the Unity engine's values and services, not the engine itself: vectors, colours,
// maths, random numbers, time, screen, application, input and the log. What a device would show
// or do (a URL, a screenshot, the quit, a log line) is written to the console.
using System;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }
        public static Vector2 up { get { return new Vector2(0f, 1f); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0f)
        {
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    }

    /// <summary>
    /// Keeps the Euler angles it was made from; nothing is rotated by it.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }

        public static Quaternion Euler(float x, float y, float z)
        {
            // Unity turns these angles into a rotation and reads eulerAngles back between 0 and
            // 360, so Euler(0, 0, -90) gives z 270 there, while this stub keeps -90 as given.
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;

        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
    }

    public static class Random
    {
        private static System.Random mRandom = new System.Random();

        public static int seed
        {
            set { mRandom = new System.Random(value); }
        }

        /// <summary>
        /// Between 0 and 1, both included.
        /// </summary>
        public static float value
        {
            get { return mRandom.Next(0, 1000001) / 1000000f; }
        }

        /// <summary>
        /// From min up to max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : mRandom.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame's time times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float timeScale = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 640 by 960 and can be assigned. In Unity these are read-only and
        /// give the real display size.
        /// </summary>
        public static int width = 640;
        public static int height = 960;
        public static bool fullScreen;
    }

    public enum SystemLanguage
    {
        English,
        Japanese,
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>
        /// The folder that the environment variable PERSISTENT_DATA_PATH names, else game-data
        /// under the user's local application data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game-data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Japanese when the machine's LANG starts with ja, else English.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                return lang.StartsWith("ja", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Japanese : SystemLanguage.English;
            }
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL " + url);
        }

        public static void CaptureScreenshot(string filename)
        {
            // Unity writes an image file here, while this stub writes no file and only prints the
            // path.
            Console.WriteLine("screenshot " + Path.Combine(persistentDataPath, filename));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log " + message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float mSeconds;

        public WaitForSeconds(float seconds)
        {
            mSeconds = seconds;
        }
    }

    /// <summary>
    /// Only seven keys, numbered from 0 in this order. A cast to int therefore gives other values
    /// than Unity's KeyCode, where Escape is 27.
    /// </summary>
    public enum KeyCode
    {
        Escape,
        LeftArrow,
        RightArrow,
        UpArrow,
        M,
        X,
        Z,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// The keys and fingers that the host holds (Engine.HoldKey, Engine.Touch).
    /// </summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.mKeys.Contains(key);
        }

        public static int touchCount
        {
            get { return Engine.mFingers.Count; }
        }

        public static Touch GetTouch(int index)
        {
            Engine.Finger f = Engine.mFingers[index];
            return new Touch { position = f.position, phase = f.phase };
        }
    }
}
