// Stand-in for the Unity engine: UnityEngine.VR, with no headset here; the cameras are the head.
namespace UnityEngine.VR
{
    public static class VRSettings
    {
        public static float renderScale { get; set; } = 1;
    }

    public static class InputTracking
    {
        /// <summary>The tracked head, every camera here, turns back to yaw 0.</summary>
        public static void Recenter()
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.GetComponent<Camera>() != null)
                {
                    Vector3 euler = go.transform.localEulerAngles;
                    go.transform.localRotation = Quaternion.Euler(euler.x, 0, euler.z);
                }
            }
        }
    }
}
