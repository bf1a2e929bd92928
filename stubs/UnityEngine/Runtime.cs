// Stand-in for the game engine (UnityEngine): time, input, screen, random numbers, logging, the
// application, stored preferences, resources, and the plain components that the scripts only set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Escape,
        R
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static bool mouseDown;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        /// <summary>
        /// Only button 0 can report a press here; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        /// <summary>The host presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) { keys.Add(key); }

        /// <summary>The host presses at a screen pixel (origin bottom left) for the next frame.</summary>
        public static void Tap(float x, float y)
        {
            mouseDown = true;
            mousePosition = new Vector3(x, y, 0);
        }

        internal static void Clear()
        {
            keys.Clear();
            mouseDown = false;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here; in Unity these follow the actual window or device.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so runs repeat unless InitState is called; Unity seeds its generator
        /// afresh at each start.
        /// </summary>
        private static System.Random random = new System.Random(0);

        public static void InitState(int seed) { random = new System.Random(seed); }

        public static float value { get { return (float)random.NextDouble(); } }

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        /// <summary>
        /// The maximum is never reached here, as NextDouble stays below 1; Unity's float Range and
        /// value can return it.
        /// </summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }

        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        private const string File = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (System.IO.File.Exists(File))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(File).Where(l => l.Contains('=')))
                        {
                            int at = line.LastIndexOf('=');
                            values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save() { System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value)); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/PATH.xml (or .txt) beside the program.</summary>
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            file = System.IO.File.Exists(file + ".xml") ? file + ".xml" : file + ".txt";
            return System.IO.File.Exists(file) ? new T { name = path, text = System.IO.File.ReadAllText(file) } : null;
        }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Behaviour
    {
        public string sortingLayerName;
        public bool isVisible { get; internal set; }
    }

    /// <summary>The view: orthographicSize is half its height, and its width follows the screen's aspect.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true after this; in Unity it turns false once the clip has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 0.5f;
    }
}
