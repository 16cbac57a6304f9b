// Plain stand-in of the Unity engine's Input: the host says which keys are held each frame; legacy buttons and axes map to keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40,
        RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312,
        AltGr = 313, Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
        JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
        JoystickButton18, JoystickButton19
    }

    public class Input
    {
        internal static HashSet<KeyCode> next = new HashSet<KeyCode>();
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();

        // The legacy input manager's buttons and axes, as keys.
        static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>
        {
            { "Shoot", new[] { KeyCode.X } },
            { "Jump", new[] { KeyCode.Space, KeyCode.Z } },
        };
        static readonly Dictionary<string, KeyCode[]> axes = new Dictionary<string, KeyCode[]>
        {
            { "Horizontal", new[] { KeyCode.LeftArrow, KeyCode.RightArrow } },
            { "Vertical", new[] { KeyCode.DownArrow, KeyCode.UpArrow } },
        };
        static readonly Dictionary<string, float> axisValues = new Dictionary<string, float>();

        internal static void NextFrame()
        {
            before = held;
            held = new HashSet<KeyCode>(next);
            // Keyboard axes move toward their keys at 3 per second (sensitivity and gravity), snapping on reversal.
            foreach (KeyValuePair<string, KeyCode[]> axis in axes)
            {
                float target = (GetKey(axis.Value[1]) ? 1f : 0f) - (GetKey(axis.Value[0]) ? 1f : 0f);
                float v;
                axisValues.TryGetValue(axis.Key, out v);
                if (target != 0f && v * target < 0f) v = 0f;
                float step = 3f * Time.unscaledDeltaTime;
                axisValues[axis.Key] = Math.Abs(target - v) <= step ? target : v + Math.Sign(target - v) * step;
            }
        }

        internal static void Reset()
        {
            next = new HashSet<KeyCode>();
            held = new HashSet<KeyCode>();
            before = new HashSet<KeyCode>();
            axisValues.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Key(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Key(name)); }

        /// <summary>
        /// This stub always gives the zero vector, unlike Unity, which gives the current mouse
        /// position in screen pixels.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetButton(string buttonName) { return Array.Exists(Button(buttonName), GetKey); }
        public static bool GetButtonDown(string buttonName) { return Array.Exists(Button(buttonName), GetKeyDown); }

        public static float GetAxis(string axisName)
        {
            if (!axes.ContainsKey(axisName)) throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            float v;
            axisValues.TryGetValue(axisName, out v);
            return v;
        }

        static KeyCode[] Button(string name)
        {
            KeyCode[] keys;
            if (!buttons.TryGetValue(name, out keys)) throw new ArgumentException("Input Button " + name + " is not setup.");
            return keys;
        }

        // The engine's key names: "a", "1", "up", "space", "left shift", "[1]", "enter"...
        static KeyCode Key(string name)
        {
            string n = name.Replace(" ", "");
            KeyCode k;
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            if (n.Length == 3 && n[0] == '[' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
            if (n == "up" || n == "down" || n == "left" || n == "right") n += "arrow";
            if (n == "enter") n = "keypadenter";
            n = n.Replace("ctrl", "control");
            if (Enum.TryParse(n, true, out k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }
}
