// Stand-in for the Unity engine (UnityEngine): its values, settings and services that the scripts
// use. The device's settings are fields, so the host part can model a phone.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        // Too short a vector normalizes to zero.
        public Vector3 normalized { get { return magnitude > 1e-5f ? this * (1 / magnitude) : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // Degrees about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, y, 0) * Axis(x, 0, 0) * Axis(0, 0, z);
        }

        static Quaternion Axis(float x, float y, float z)
        {
            float half = (x + y + z) * (float)Math.PI / 360f;
            float s = (float)Math.Sin(half);
            return new Quaternion(x != 0 ? s : 0, y != 0 ? s : 0, z != 0 ? s : 0, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                                  a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                                  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                                  a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        // Rotates the vector: v + 2w(q×v) + 2q×(q×v).
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only the keys the scripts use, numbered from 0, unlike Unity's KeyCode values.
        /// </summary>
        S, I, T, Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself never comes back here, whereas Unity's float
            // Range includes max.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // Nothing is drawn here.
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 (aspect 1.78) in this stub; Unity reports the device's screen.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Taken from this machine: its name, OS description, and available memory in MB, e.g.
        /// 8589934592 bytes &gt;&gt; 20 = 8192.
        /// </summary>
        public static string deviceUniqueIdentifier = Environment.MachineName;
        public static string operatingSystem = RuntimeInformation.OSDescription;
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    // Six levels, 0 to 5, starting at the highest.
    public static class QualitySettings
    {
        static int level = 5;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void DecreaseLevel()
        {
            level = Math.Max(level - 1, 0);
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// The system temp folder with any trailing "/" trimmed; Unity gives a folder of the app's
        /// own.
        /// </summary>
        public static string persistentDataPath = System.IO.Path.GetTempPath().TrimEnd('/');
    }

    // Kept for the run only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out string value) ? value : "";
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    // A real HTTP request: a GET, or a POST of the given bytes. A coroutine that yields it resumes once it is done.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task<string> request;

        public WWW(string url, byte[] postData = null)
        {
            request = Send(url, postData);
        }

        static async Task<string> Send(string url, byte[] postData)
        {
            HttpResponseMessage response = postData == null ? await client.GetAsync(url) : await client.PostAsync(url, new ByteArrayContent(postData));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
        public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
    }
}
