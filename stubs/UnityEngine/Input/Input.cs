// Stand-in for UnityEngine's Input and KeyCode: axes and keys that the host sets for the next frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        P = 112
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        // "Cancel" is bound to Escape, as in Unity's default input settings, and "Pause" to P, as in the project's.
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { { "Cancel", KeyCode.Escape }, { "Pause", KeyCode.P } };

        public static float GetAxis(string axisName)
        {
            axes.TryGetValue(axisName, out float value);
            return value;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return buttons.TryGetValue(buttonName, out KeyCode key) && keysDown.Contains(key);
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

        // Called by the frame step at the end of each frame.
        internal static void EndFrame()
        {
            keysDown.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            EndFrame();
        }
    }
}
