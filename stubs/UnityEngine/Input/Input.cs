// Stand-in for UnityEngine's Input and KeyCode: axes and keys that the host sets for the next frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            axes.TryGetValue(axisName, out float value);
            return value;
        }

        // "Cancel" is bound to Escape, as in Unity's default input settings.
        public static bool GetButtonDown(string buttonName)
        {
            return buttonName == "Cancel" && keysDown.Contains(KeyCode.Escape);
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
