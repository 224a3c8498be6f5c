// Stand-in for the engine's runtime services: time, input, saved preferences, logging, screen and scene management.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = Engine.Step;
        public static float fixedDeltaTime => Engine.Step;
        public static float timeScale = 1f;
        public static float time;
        internal static void Reset()
        {
            deltaTime = Engine.Step;
            timeScale = 1f;
            time = 0;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), pressOnly = new HashSet<KeyCode>();
        static float nextScroll;
        public static Vector3 mousePosition { get; private set; }
        public static Vector2 mouseScrollDelta { get; private set; }

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetMouseButton(int b) => held.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => down.Contains(KeyCode.Mouse0 + b);
        /// <summary>
        /// Every axis other than the scroll wheel reads 0 here, so Horizontal and Vertical give
        /// nothing, unlike Unity's input settings.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? mouseScrollDelta.y * 0.1f : 0f;

        public static void Hold(KeyCode k)
        {
            if (held.Add(k))
            {
                nextDown.Add(k);
            }
            pressOnly.Remove(k);
        }
        public static void Release(KeyCode k) { held.Remove(k); pressOnly.Remove(k); }
        public static void Press(KeyCode k)
        {
            if (!held.Contains(k))
            {
                pressOnly.Add(k);
            }
            nextDown.Add(k);
        }
        public static void SetMousePosition(Vector3 p) { mousePosition = p; }
        public static void Scroll(float dy) { nextScroll += dy; }

        internal static void BeginFrame()
        {
            down = nextDown;
            nextDown = new HashSet<KeyCode>();
            foreach (KeyCode k in pressOnly)
            {
                held.Add(k);
            }
            mouseScrollDelta = new Vector2(0, nextScroll);
            nextScroll = 0;
        }
        internal static void EndFrame()
        {
            foreach (KeyCode k in pressOnly)
            {
                held.Remove(k);
            }
            pressOnly.Clear();
            down.Clear();
            mouseScrollDelta = Vector2.zero;
        }
        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            nextDown.Clear();
            pressOnly.Clear();
            nextScroll = 0;
            mousePosition = Vector3.zero;
            mouseScrollDelta = Vector2.zero;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string path;

        public static void SetFloat(string key, float v) { values[key] = v; }
        public static void SetInt(string key, int v) { values[key] = v; }
        public static void SetString(string key, string v) { values[key] = v; }
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() { values.Clear(); }

        public static void Load(string file)
        {
            path = file;
            values.Clear();
            if (!File.Exists(file))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3)
                {
                    continue;
                }
                string key = Uri.UnescapeDataString(p[1]);
                if (p[0] == "f")
                {
                    values[key] = float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (p[0] == "i")
                {
                    values[key] = int.Parse(p[2]);
                }
                else
                {
                    values[key] = Uri.UnescapeDataString(p[2]);
                }
            }
        }
        public static void Save()
        {
            // Save writes nothing until Load has set a file, while Unity saves to its own store.
            if (path == null)
            {
                return;
            }
            File.WriteAllLines(path, values.Select(kv => kv.Value is float f ? "f\t" + Uri.EscapeDataString(kv.Key) + "\t" + f.ToString("R", System.Globalization.CultureInfo.InvariantCulture)
                : kv.Value is int i ? "i\t" + Uri.EscapeDataString(kv.Key) + "\t" + i
                : "s\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString((string)kv.Value)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool quitRequested;
        /// <summary>
        /// Quit only sets this flag and stops nothing by itself, unlike a Unity player, which
        /// quits.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
        public static void SetResolution(int w, int h, FullScreenMode mode)
        {
            width = w;
            height = h;
            fullScreenMode = mode;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object o) => o is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) { Engine.sceneToLoad = name; }
        public static Scene GetActiveScene() => new Scene { handle = Engine.sceneHandle, name = Engine.activeScene };
        public static Scene GetSceneByName(string name) => name == Engine.activeScene ? GetActiveScene() : new Scene { handle = -1, name = "" };
    }
}
