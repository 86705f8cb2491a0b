// Small working replacement for the sample assets' cross-platform input, written from its callers:
// a virtual axis registered under a name answers for that name, else the engine's Input does.
using System.Collections.Generic;
using UnityEngine;

namespace UnitySampleAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        private static readonly Dictionary<string, float> VirtualAxes = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            float value;
            return VirtualAxes.TryGetValue(name, out value) ? value : Input.GetAxis(name);
        }

        public class VirtualAxis
        {
            private readonly string _name;

            public VirtualAxis(string name, bool matchWithInputManager)
            {
                _name = name;
                VirtualAxes[name] = 0;
            }

            public void Update(float value)
            {
                VirtualAxes[_name] = value;
            }
        }
    }
}
