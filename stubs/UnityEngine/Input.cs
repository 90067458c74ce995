// Stand-in for the Unity engine (UnityEngine), which is a host and is not rebuilt: only what Startron's Unity scripts use.
using System.Collections.Generic;

namespace UnityEngine
{
    // Answers from a state that the host sets; the host calls NextFrame between frames.
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressedThisFrame = new HashSet<KeyCode>();
        private static readonly HashSet<int> mouseButtons = new HashSet<int>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Characters typed this frame (host-set; cleared by NextFrame).
        public static string inputString { get; set; } = "";

        /// <summary>
        /// Unity's mousePosition is read-only and follows the real pointer, but here it holds
        /// whatever the host last set, and Reset puts it back to the origin.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressedThisFrame.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return mouseButtons.Contains(button);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis that was never set gives 0 in this stub, unlike Unity, which throws when the
            // axis is not set up in its input settings. A set value also comes back unchanged,
            // without the smoothing Unity applies to keyboard axes.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        // Host: press (down) or release a key; a key that goes down counts for GetKeyDown until NextFrame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                if (held.Add(key))
                {
                    pressedThisFrame.Add(key);
                }
            }
            else
            {
                held.Remove(key);
            }
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                mouseButtons.Add(button);
            }
            else
            {
                mouseButtons.Remove(button);
            }
        }

        // Host: value of an axis such as "Horizontal", "Vertical" or "Mouse ScrollWheel" (kept until changed).
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        // Host: between frames; held keys stay held.
        public static void NextFrame()
        {
            pressedThisFrame.Clear();
            inputString = "";
        }

        // Host: release everything.
        public static void Reset()
        {
            held.Clear();
            pressedThisFrame.Clear();
            mouseButtons.Clear();
            axes.Clear();
            inputString = "";
            mousePosition = new Vector3(0, 0, 0);
        }
    }

    // Unity's numeric values.
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Percent = 37,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        LeftCurlyBracket = 123,
        Pipe = 124,
        RightCurlyBracket = 125,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        CapsLock = 301,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306
    }
}
