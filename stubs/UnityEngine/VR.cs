// Stand-in for the Unity engine: UnityEngine.VR, with no headset here.
namespace UnityEngine.VR
{
    public static class VRSettings
    {
        public static float renderScale { get; set; } = 1;
    }

    public static class InputTracking
    {
        public static void Recenter()
        {
        }
    }
}
