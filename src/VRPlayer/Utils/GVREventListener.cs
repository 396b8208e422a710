using UnityEngine;

namespace VRPlayer.Utils
{
    /// <summary>
    /// Added by BaseScene to each scene's object as the hook for Google VR events; it reacts to none.
    /// </summary>
    public class GVREventListener : MonoBehaviour
    {
    }
}
