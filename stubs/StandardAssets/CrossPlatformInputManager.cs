// Stand-in for Unity Standard Assets' CrossPlatformInputManager: named virtual axes that touch controls set and the game reads.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();

        public static bool AxisExists(string name)
        {
            return axes.ContainsKey(name);
        }

        public static void RegisterVirtualAxis(VirtualAxis axis)
        {
            if (AxisExists(axis.name))
            {
                UnityEngine.Debug.LogError("There is already a virtual axis named " + axis.name + " registered.");
                return;
            }
            axes.Add(axis.name, axis);
        }

        // An axis that nobody registered reads 0.
        public static float GetAxis(string name)
        {
            // This stub reads only the virtual axes, unlike the library, whose standalone input
            // mode reads Input.GetAxis for the same name.
            return axes.TryGetValue(name, out VirtualAxis axis) ? axis.GetValue : 0f;
        }

        public static void SetAxis(string name, float value)
        {
            if (!AxisExists(name))
            {
                RegisterVirtualAxis(new VirtualAxis(name));
            }
            axes[name].Update(value);
        }

        public class VirtualAxis
        {
            private float value;

            public VirtualAxis(string name)
            {
                this.name = name;
            }

            public string name { get; private set; }

            public float GetValue
            {
                get { return value; }
            }

            public void Update(float value)
            {
                this.value = value;
            }
        }
    }
}
