// Stand-in for Unity: Input (state set by the host through the setters below), KeyCode, Random.
// GetKeyDown/GetKeyUp/GetMouseButtonDown/Up are true during exactly one Engine.Step after the setter call.
// Axis values (e.g. "Mouse ScrollWheel") keep the value last set until set again.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), downs = new HashSet<string>(), ups = new HashSet<string>();
        static readonly bool[] buttons = new bool[3], buttonDowns = new bool[3], buttonUps = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector3 mouse;

        // Unity's name of a key code: Escape -> "escape", UpArrow -> "up", LeftShift -> "left shift", A -> "a", Alpha1 -> "1".
        public static string KeyName(KeyCode key)
        {
            if (key >= KeyCode.A && key <= KeyCode.Z) return ((char)key).ToString();
            if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((char)key).ToString();
            switch (key)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.RightShift: return "right shift";
                case KeyCode.LeftControl: return "left ctrl";
                case KeyCode.RightControl: return "right ctrl";
                case KeyCode.LeftAlt: return "left alt";
                case KeyCode.RightAlt: return "right alt";
                case KeyCode.Mouse0: return "mouse 0";
                case KeyCode.Mouse1: return "mouse 1";
                case KeyCode.Mouse2: return "mouse 2";
            }
            return key.ToString().ToLowerInvariant();
        }

        // Accepts Unity key names ("escape", "up", "left shift") and KeyCode names ("UpArrow", "uparrow").
        static string Norm(string name)
        {
            KeyCode k;
            if (name.Length > 1 && Enum.TryParse(name, true, out k) && !int.TryParse(name, out _)) return KeyName(k);
            return name.ToLowerInvariant();
        }

        // ---- host setters ----
        public static void SetKey(string name, bool down)
        {
            name = Norm(name);
            if (down) { if (held.Add(name)) downs.Add(name); }
            else if (held.Remove(name)) ups.Add(name);
        }
        public static void SetKey(KeyCode key, bool down) { SetKey(KeyName(key), down); }
        public static void SetMouseButton(int button, bool down)
        {
            if (buttons[button] == down) return;
            buttons[button] = down;
            if (down) buttonDowns[button] = true; else buttonUps[button] = true;
        }
        public static void SetMousePosition(Vector3 screen) { mouse = screen; }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame()
        {
            downs.Clear(); ups.Clear();
            for (int i = 0; i < 3; i++) buttonDowns[i] = buttonUps[i] = false;
        }
        internal static void Reset()
        {
            held.Clear(); EndFrame(); axes.Clear();
            for (int i = 0; i < 3; i++) buttons[i] = false;
            mouse = Vector3.zero;
        }

        // ---- Unity surface ----
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKey(string name) { return held.Contains(Norm(name)); }
        public static bool GetKey(KeyCode key) { return held.Contains(KeyName(key)); }
        public static bool GetKeyDown(string name) { return downs.Contains(Norm(name)); }
        public static bool GetKeyDown(KeyCode key) { return downs.Contains(KeyName(key)); }
        public static bool GetKeyUp(string name) { return ups.Contains(Norm(name)); }
        public static bool GetKeyUp(KeyCode key) { return ups.Contains(KeyName(key)); }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonDowns[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonUps[button]; }
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
    }

    // Random as Unity: int Range excludes max, float Range includes it; seeded by InitState.
    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return rng.Next(minInclusive, maxExclusive);
        }
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        }
        public static float value { get { return (float)rng.NextDouble(); } }
    }
}
