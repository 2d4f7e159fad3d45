// Stand-in for the engine's runtime services (UnityEngine): the phone as the platform, the screen,
// time, touch and tilt input, saved preferences, resources, sound sources that make no sound,
// rendering objects that draw nothing, logging and random numbers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate;
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>Loads a scene the host registered, at the end of the frame; an unknown name is logged and changes nothing.</summary>
        public static void LoadLevel(string name)
        {
            if (EngineHost.scenes.ContainsKey(name)) EngineHost.pending_scene = name;
            else Debug.Log("Scene '" + name + "' is not registered; nothing is loaded.");
        }
    }

    public static class Screen
    {
        public static int width = 1366;
        public static int height = 730;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => timeScale / 60f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> touch_list = new List<Touch>();
        internal static Vector3 tilt;
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static int touchCount => touch_list.Count;
        public static Touch GetTouch(int index) => touch_list[index];
        public static Touch[] touches => touch_list.ToArray();
        public static Vector3 acceleration => tilt;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;

        /// <summary>After a frame: a new or moved touch becomes stationary, a lifted one is gone.</summary>
        internal static void EndFrame()
        {
            touch_list.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touch_list.Count; i++)
                touch_list[i] = new Touch { fingerId = touch_list[i].fingerId, position = touch_list[i].position, phase = TouchPhase.Stationary };
        }
    }

    /// <summary>Saved settings, kept in a file whose path the host sets.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values = new Dictionary<string, string>();
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
        }
        static void save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + kv.Value));
        }
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : string.Empty;
        public static void SetInt(string key, int value) { values[key] = value.ToString(); save(); }
        public static void SetString(string key, string value) { values[key] = value; save(); }
    }

    public static class Resources
    {
        public static Object Load(string name) => EngineHost.Load(name);
        public static Object Load(string name, Type type)
        {
            Object found = EngineHost.Load(name);
            return type.IsInstanceOfType(found) ? found : null;
        }
        public static void UnloadUnusedAssets() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Seeded with 1 on every engine reset, so that a run can be repeated, unless the host seeds it again.</summary>
    public static class Random
    {
        internal static System.Random generator = new System.Random(1);
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class QualitySettings
    {
        internal static int level;
        public static int vSyncCount;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    /// <summary>Makes no sound: it only keeps whether it plays, a looping source until stopped, another for its clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend;
        public bool loop, playOnAwake = true;
        int started_frame = -1;
        public bool isPlaying => started_frame >= 0 && (loop || clip && (EngineHost.frame - started_frame) / 60f < clip.length);
        public void Play() => started_frame = EngineHost.frame;
        public void Stop() => started_frame = -1;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class Camera : Behaviour { public float farClipPlane = 1000f; }
    public class FlareLayer : Behaviour { }
    public class Light : Behaviour { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;
    }

    public class Renderer : Component
    {
        public Material material;
    }
}
