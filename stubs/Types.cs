// Stand-in for the Unity engine's value types, components and services (namespace UnityEngine)
// that src/ calls. Output stands for the screen and speakers: it is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <summary>
        /// Equal within 1e-5, as in Unity.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        /// <summary>
        /// Lands exactly on target once it is within maxDistanceDelta.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            return current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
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

        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);

        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);

        public static Color Lerp(Color x, Color y, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }

        public override string ToString() => $"{r:0.##} {g:0.##} {b:0.##} {a:0.##}";
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// A fixed frame time of 1/50 s.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time;
    }

    public enum KeyCode
    {
        Space,
        Escape
    }

    /// <summary>
    /// Holds what the host pressed for one frame.
    /// </summary>
    public static class Input
    {
        public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static bool MouseButton0;

        public static bool GetKeyDown(KeyCode key) => Keys.Contains(key);

        public static bool GetMouseButtonDown(int button) => button == 0 && MouseButton0;

        internal static void Clear()
        {
            Keys.Clear();
            MouseButton0 = false;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>
    /// Moved by the player loop by its velocity, with gravity, while not kinematic.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Cloth : Component
    {
        public Vector3 externalAcceleration;
        public float bendingStiffness;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>
    /// Plays for a second after Play, until Stop; a looping one plays while its object is active.
    /// </summary>
    public class ParticleSystem : Component
    {
        public bool loop;
        private float endTime = -1;

        public bool isPlaying => loop ? gameObject.activeInHierarchy : Time.time < endTime;

        public void Play() => endTime = Time.time + 1;

        public void Stop() => endTime = -1;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera of the loaded scene.
        /// </summary>
        public static Camera main => Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>
    /// Prints the clip's name when it plays unmuted; isPlaying stays true for the clip's length.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        private float endTime = -1;

        public bool isPlaying => Time.time < endTime;

        public void Play()
        {
            endTime = Time.time + clip.length;
            if (!mute)
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }

        public void Stop()
        {
            endTime = -1;
        }
    }

    /// <summary>
    /// A linear curve from 0 to 1.
    /// </summary>
    public class AnimationCurve
    {
        public float Evaluate(float time) => Math.Clamp(time, 0f, 1f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>
        /// Excludes max.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>
    /// Kept in a plain text file, one key=value a line: PLAYERPREFS_FILE, or playerprefs.txt in the
    /// working folder. Read at first use, written by Save and at quit.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
                        {
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) => Values[key] = value.ToString();

        public static int GetInt(string key) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;

        public static void SetString(string key, string value) => Values[key] = value;

        public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Application
    {
        public static bool isQuitting;

        /// <summary>
        /// Writes PlayerPrefs, then the host ends.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            isQuitting = true;
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate");
    }
}
