// Stand-in for the rest of the Unity engine API the game calls: time, scenes, PlayerPrefs (kept in a
// file the host names), Resources, input, screen, logging, audio (nothing is heard, the state is kept),
// physics components and messages, animation, rendering placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => Host.FrameStep * timeScale;
        public static float fixedDeltaTime = Host.FrameStep;
    }

    public static class Application
    {
        public static string identifier = "com.example.game";
        public static int loadedLevel => Host.active;
        public static void LoadLevel(string name) => Host.RequestLoad(Host.SceneIndex(name));
        public static void LoadLevel(int index) => Host.RequestLoad(index);
        /// <summary>
        /// This stub only prints the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Host.QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        // Each line of the file: key, type letter, value, separated by tabs.
        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
        }

        static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t"
                + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            // Every set rewrites the whole file here; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.LoadResource(path);
    }

    /// <summary>
    /// This stub has only three key codes, unlike Unity's full list, so a key command that names
    /// any other fails in Enum.Parse.
    /// </summary>
    public enum KeyCode { None, R, Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
        /// <summary>
        /// GetKeyDown answers exactly as GetKey in this stub; in Unity it is true only in the frame
        /// the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0f, 1f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public class CanvasGroup : Behaviour
    {
        float current = 1f;
        public float alpha { get => current; set => current = Math.Clamp(value, 0f, 1f); }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here Play only sets isPlaying, which stays true until Stop; in Unity it turns false when
        /// a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Animation : Behaviour
    {
        public string playing;
        public void CrossFade(string animation) => playing = animation;
    }

    public class Material : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material material;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.RequestLoad(Host.SceneIndex(sceneName));
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.active, name = Host.SceneName(Host.active) };
    }
}
