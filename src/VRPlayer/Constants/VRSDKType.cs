/*
 * Short lowercase tags for the VR SDK in use, with unknown as the fallback.
 */
namespace VRPlayer.Constants
{
    /// <summary>
    /// VR SDK类型
    /// </summary>
    public class VRSDKType
    {
        public const string OVR = "ovr";
        public const string GVR = "gvr";
        public const string MVR = "mvr";
        public const string UNKNOWN = "unknown";
    }
}
