using UnityEngine;
using UnityEngine.VR;

namespace VRStandardAssets.Utils
{
    public class VRTrackingReset : MonoBehaviour
    {
        // When the application is paused puased reset the tracking.
        private void OnApplicationPause(bool pauseStatus)
        {
            // Unity calls this on both pause and resume, and pauseStatus is ignored, so
            // recentering happens on both.
            UnityEngine.VR.InputTracking.Recenter();
        }
    }
}
