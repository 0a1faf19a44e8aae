// Stand-in for UnityEngine's Input and KeyCode: axes, buttons and keys that the host sets for the next frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<string> buttonsDown = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            axes.TryGetValue(axisName, out float value);
            return value;
        }

        // "Cancel" is bound to Escape, as in Unity's default input settings.
        public static bool GetButtonDown(string buttonName)
        {
            return buttonsDown.Contains(buttonName) || (buttonName == "Cancel" && keysDown.Contains(KeyCode.Escape));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // Held until changed.
        internal static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        // Down during the next frame only.
        internal static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void PressButton(string name)
        {
            buttonsDown.Add(name);
        }

        // Called by the frame step at the end of each frame.
        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            EndFrame();
        }
    }
}
