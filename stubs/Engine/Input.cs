// Stand-in for Unity's Input, KeyCode and Cursor: keys, mouse buttons, axes and buttons, all fed
// by the player's input script (or a test) through Press/Hold/Release/SetAxis.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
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
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static HashSet<KeyCode> releaseAtEnd = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); releaseAtEnd.Clear(); axes.Clear(); }

        /// <summary>Key or button name as Unity's Input takes it ("a", "1", "left shift", "mouse 0"), or a KeyCode name.</summary>
        public static KeyCode ToKeyCode(string name)
        {
            var n = name.Trim();
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            if (n.Length == 3 && n[0] == '[' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
            if (n.StartsWith("mouse ", StringComparison.OrdinalIgnoreCase)) return KeyCode.Mouse0 + int.Parse(n.Substring(6));
            switch (n.ToLowerInvariant())
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
            }
            KeyCode k;
            if (Enum.TryParse(n.Replace(" ", ""), true, out k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        /// <summary>Presses a key for one frame: down and held in the next frame, released at its end.</summary>
        public static void Press(KeyCode k) { Hold(k); releaseAtEnd.Add(k); }
        public static void Hold(KeyCode k) { if (held.Add(k)) down.Add(k); }
        public static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in releaseAtEnd.ToList()) Release(k);
            releaseAtEnd.Clear();
        }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKey(string name) { return GetKey(ToKeyCode(name)); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyDown(string name) { return GetKeyDown(ToKeyCode(name)); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }

        static KeyCode[] ButtonKeys(string name)
        {
            switch (name)
            {
                case "Fire1": return new[] { KeyCode.Mouse0, KeyCode.LeftControl };
                case "Fire2": return new[] { KeyCode.Mouse1, KeyCode.LeftAlt };
                case "Fire3": return new[] { KeyCode.Mouse2, KeyCode.LeftShift };
                case "Jump": return new[] { KeyCode.Space };
                case "Horizontal": return new[] { KeyCode.A, KeyCode.D, KeyCode.LeftArrow, KeyCode.RightArrow };
                case "Vertical": return new[] { KeyCode.W, KeyCode.S, KeyCode.UpArrow, KeyCode.DownArrow };
                case "Submit": return new[] { KeyCode.Return };
                case "Cancel": return new[] { KeyCode.Escape };
                default: throw new ArgumentException("Input Button " + name + " is not setup.");
            }
        }
        public static bool GetButton(string name) { return ButtonKeys(name).Any(GetKey); }
        public static bool GetButtonDown(string name) { return ButtonKeys(name).Any(GetKeyDown); }

        /// <summary>
        /// Keyboard axes here jump straight to -1, 0 or 1 as keys go down and up, unlike Unity's
        /// GetAxis, which eases toward those values with the axis's sensitivity and gravity; a
        /// value given by SetAxis wins over the keys until Reset.
        /// </summary>
        public static float GetAxis(string name)
        {
            float v;
            if (axes.TryGetValue(name, out v)) return v;
            switch (name)
            {
                case "Horizontal": return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
                case "Vertical": return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0);
                // Mouse axes read 0 here unless SetAxis gave them a value, whereas Unity reports
                // the mouse movement of the frame.
                case "Mouse X": case "Mouse Y": case "Mouse ScrollWheel": return 0f;
                default: return GetButton(name) ? 1 : 0;
            }
        }
    }
}
