// Stand-in for Unity: Input (state set by the host through the setters below), KeyCode, Random.
// GetKeyUp/GetMouseButtonDown/Up and the wheel's axis hold during exactly one Engine.Step after the setter call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The key codes the game names, with Unity's values.
    public enum KeyCode
    {
        Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, RightShift = 303, LeftShift = 304
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), ups = new HashSet<string>();
        static readonly bool[] buttons = new bool[3], buttonDowns = new bool[3], buttonUps = new bool[3];
        static Vector3 mouse;
        static float wheel;

        // Unity's name of a key code: Escape -> "escape", UpArrow -> "up", LeftShift -> "left shift".
        static string KeyName(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.RightShift: return "right shift";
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
            if (down) held.Add(name);
            else if (held.Remove(name)) ups.Add(name);
        }
        public static void SetMouseButton(int button, bool down)
        {
            if (buttons[button] == down) return;
            buttons[button] = down;
            if (down) buttonDowns[button] = true; else buttonUps[button] = true;
        }
        public static void SetMousePosition(Vector3 screen) { mouse = screen; }
        public static void SetMouseWheel(float delta) { wheel = delta; }

        internal static void EndFrame()
        {
            ups.Clear();
            wheel = 0;
            for (int i = 0; i < 3; i++) buttonDowns[i] = buttonUps[i] = false;
        }
        internal static void Reset()
        {
            held.Clear(); EndFrame();
            for (int i = 0; i < 3; i++) buttons[i] = false;
            mouse = Vector3.zero;
        }

        // ---- Unity surface ----
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKey(string name) { return held.Contains(Norm(name)); }
        public static bool GetKey(KeyCode key) { return held.Contains(KeyName(key)); }
        public static bool GetKeyUp(string name) { return ups.Contains(Norm(name)); }
        public static bool GetKeyUp(KeyCode key) { return ups.Contains(KeyName(key)); }
        public static bool GetMouseButtonDown(int button) { return buttonDowns[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonUps[button]; }
        // The only axis the game reads is "Mouse ScrollWheel".
        public static float GetAxis(string axisName) { return wheel; }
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
    }
}
