/*
 * Passes an error message straight to Unity's Debug.LogError console.
 */
using UnityEngine;

namespace VRPlayer.Utils
{
    public static class DebugUtil
    {
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}
