// Stand-in for the engine's input: the host sets the device state, and presses last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, Escape, Joystick1Button0, Joystick2Button0, Joystick3Button0, Joystick4Button0 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>Keys and buttons pressed this frame.</summary>
        public static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttonsPressed = new HashSet<string>();

        /// <summary>Axis values; each stays until it is set again.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool leftMouseDown;
        public static string[] joystickNames = new string[0];

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static string inputString { get; set; } = "";

        internal static void EndFrame()
        {
            keysPressed.Clear();
            buttonsPressed.Clear();
            leftMouseDown = false;
            touches = new Touch[0];
            inputString = "";
        }

        /// <summary>
        /// GetKey reads the same one-frame set as GetKeyDown, whereas in Unity it stays true while
        /// the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => keysPressed.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysPressed.Contains(key);
        public static bool GetButton(string buttonName) => buttonsPressed.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => buttonsPressed.Contains(buttonName);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        /// <summary>
        /// Buttons other than 0 always give false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && leftMouseDown;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static string[] GetJoystickNames() => joystickNames;
    }
}
