// Stand-in for the Unity engine (not Unity): values, assets, audio, animation, particles, colliders
// and the services that the scripts call, each doing plainly what its name says.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public static Vector3 MoveTowards(Vector3 from, Vector3 to, float maxStep)
        {
            float distance = Distance(from, to);
            return distance <= maxStep || distance == 0 ? to : from + (to - from) * (maxStep / distance);
        }

        public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public bool Intersects(Bounds o)
        {
            return Math.Abs(center.x - o.center.x) <= (size.x + o.size.x) / 2
                && Math.Abs(center.y - o.center.y) <= (size.y + o.size.y) / 2
                && Math.Abs(center.z - o.center.z) <= (size.z + o.size.z) / 2;
        }

        public bool Contains(Vector3 p) { return Intersects(new Bounds(p, new Vector3(0, 0, 0))); }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Time
    {
        /// <summary>
        /// Always the fixed 0.02 s step, unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return Engine.time; } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
    }

    public static class Application
    {
        public static string loadedLevelName { get { return Engine.LoadedScene; } }
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        public static void OpenURL(string url) { Engine.Print("URL opened: " + url); }
    }

    /// <summary>Strings kept in PlayerPrefs.txt in the working folder, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            return !File.Exists(FileName) ? new Dictionary<string, string>()
                : File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>An HTTP GET, made when it is created; a coroutine that yields it resumes when it is done.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public readonly string text, error;

        /// <summary>
        /// The constructor blocks until the answer arrives or the 10 s timeout ends, where Unity's
        /// WWW starts the request and returns at once; text is kept even on an error status.
        /// </summary>
        public WWW(string url)
        {
            Engine.Print("HTTP request sent: GET " + url);
            try
            {
                HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            Engine.Print(error == null ? "HTTP answer: " + text : "HTTP error: " + error);
        }
    }

    public static class SystemInfo
    {
        public static readonly string deviceUniqueIdentifier =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AnimationClip : Object
    {
        public AnimationClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// playOnAwake is never read, so nothing plays by itself; Unity plays the clip when the
        /// object is enabled with it set, and defaults it to true.
        /// </summary>
        public bool loop, mute, playOnAwake, isPlaying;

        public void Play() { PlayDelayed(0); }

        public void PlayDelayed(float delay)
        {
            // isPlaying stays true until Stop, since no clip length runs down, unlike Unity.
            isPlaying = true;
            Engine.Print("sound played: " + (clip ? clip.name : "(no clip)") + (delay > 0 ? " after " + delay + " s" : "") + (mute ? " (muted)" : ""));
        }

        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public float startSize, emissionRate, gravityModifier;
        public int maxParticles;
        public bool loop = true, isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>A box of the given size centred on its object.</summary>
    public class Collider : Component
    {
        public Vector3 size;
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class Collider2D : Component
    {
        public Vector2 size;
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
        public bool OverlapPoint(Vector2 point) { return bounds.Contains(new Vector3(point.x, point.y, transform.position.z)); }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The stand-in has no 3D physics scene, so a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            return false;
        }
    }

    /// <summary>Screen points map 1:1 to world x and y.</summary>
    public class Camera
    {
        public static readonly Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 point) { return point; }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component as Unity does.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
