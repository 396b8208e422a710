// Stand-in for Google VR's GvrViewer: there is no headset; Recenter turns the head rig (the
// "Main Camera" under it, which the example or a test may turn) back to yaw 0.
using UnityEngine;

public class GvrViewer : MonoBehaviour
{
    public void Recenter()
    {
        foreach (Transform head in GetComponentsInChildren<Transform>(true))
        {
            if (head.name == "Main Camera")
            {
                Vector3 euler = head.localEulerAngles;
                head.localRotation = Quaternion.Euler(euler.x, 0, euler.z);
            }
        }
    }
}
