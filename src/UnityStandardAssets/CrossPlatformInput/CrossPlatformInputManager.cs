using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    /// <summary>
    /// Reads the input axes; on this platform they are the engine's own.
    /// </summary>
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }
    }
}
