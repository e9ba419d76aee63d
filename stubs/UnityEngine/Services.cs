// Stand-in for the engine's services: scenes, time, logging, screen, stored preferences and the immediate GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Index of the current scene in the host's scene list.</summary>
        public static int loadedLevel { get; internal set; }

        /// <summary>True from LoadLevel until the next frame switches the scene.</summary>
        public static bool isLoadingLevel => Engine.pendingScene != null;

        public static void LoadLevel(string name) => Engine.Load(name);

        public static void LoadLevel(int index) => Engine.Load(Engine.Scenes[index]);

        /// <summary>The host stops after this frame.</summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>0.02 s of game time a frame, scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        /// <summary>Editor drawing; there is nothing to draw on.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Records each frame's controls, so the host can draw them as text.</summary>
    public static class GUI
    {
        public static GUISkin skin;
        private static string nextControlName;

        /// <summary>Name of the control with keyboard focus.</summary>
        public static string focusedControl { get; private set; }

        /// <summary>The controls drawn by the last frame's OnGUI calls: name and text.</summary>
        public static readonly List<KeyValuePair<string, string>> controls = new List<KeyValuePair<string, string>>();

        internal static void BeginFrame()
        {
            controls.Clear();
            nextControlName = null;
        }

        private static void Record(string text)
        {
            controls.Add(new KeyValuePair<string, string>(nextControlName, text));
            nextControlName = null;
        }

        public static void SetNextControlName(string name) => nextControlName = name;

        public static void FocusControl(string name) => focusedControl = name;

        /// <summary>True when the mouse went down inside the rect (from the top left) this frame.</summary>
        public static bool Button(Rect position, string text)
        {
            Record(text);
            Vector3 mouse = Input.mousePosition;
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }

        /// <summary>Applies this frame's typed text: '\b' erases, and the text stops at maxLength.</summary>
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
        {
            foreach (char c in Input.inputString)
                text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + c;
            if (text.Length > maxLength)
                text = text.Substring(0, maxLength);
            Record(text);
            return text;
        }
    }
}
