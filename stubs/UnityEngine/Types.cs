// A stand-in for the Unity engine: time, input, randomness, physics, sound, files and JSON, with
// only the members that the game's scripts, the example and the tests call.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { W, P }

    public static class Input
    {
        internal static readonly System.Collections.Generic.HashSet<KeyCode> down =
            new System.Collections.Generic.HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>A value from min to max, both included.</summary>
        public static float Range(float min, float max) => min + (max - min) * (random.Next(0, (1 << 24) + 1) / (float)(1 << 24));

        /// <summary>A value from min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public enum ForceMode2D { Impulse }

    /// <summary>A body of mass 1: an impulse changes its velocity, and nothing more is simulated.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity.x += force.x;
            velocity.y += force.y;
        }

        public void AddTorque(float torque, ForceMode2D mode) => angularVelocity += torque;
    }

    /// <summary>A named blank placeholder: the game ships no sound files.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    /// <summary>Stands in for the speaker: playing writes one line that names the clip.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume;
        public float pitch;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("(sound: " + clip.name + ")");
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public static class Application
    {
        private static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "duel");

        /// <summary>The folder for saves, created if missing.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(path).FullName;
            set => path = value;
        }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>JSON over an object's public fields, handed on to System.Text.Json.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        /// <summary>
        /// Creates T without a constructor, then sets its public fields from the JSON; text that is not
        /// valid JSON throws ArgumentException.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            object result = RuntimeHelpers.GetUninitializedObject(typeof(T));
            try
            {
                using JsonDocument document = JsonDocument.Parse(json);
                foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (document.RootElement.TryGetProperty(field.Name, out JsonElement value))
                    {
                        field.SetValue(result, value.Deserialize(field.FieldType, options));
                    }
                }
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
            return (T)result;
        }
    }
}
