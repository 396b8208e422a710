using VRPlayer.Constants;

namespace VRPlayer.Utils
{
    /// <summary>
    /// The build decides the device and SDK: the Android build runs on Google VR.
    /// </summary>
    public static class ClientDeviceUtils
    {
        public static string GetVRSDKType()
        {
#if UNITY_ANDROID
            return VRSDKType.GVR;
#else
            return VRSDKType.UNKNOWN;
#endif
        }

        public static string GetDeviceType()
        {
#if UNITY_ANDROID
            return ClientDeviceType.ANDROID;
#elif UNITY_IOS
            return ClientDeviceType.IOS;
#else
            return ClientDeviceType.UNKNOWN;
#endif
        }
    }
}
