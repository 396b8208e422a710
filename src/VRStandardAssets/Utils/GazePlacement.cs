using System.Collections.Generic;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    // Places what marks the gaze (the reticle, the ring) ahead of the camera or on what is hit,
    // scaled with its distance so it looks the same size at any distance.
    public class GazePlacement
    {
        // Each transform's own scale, taken the first time it is placed: the transforms are
        // swapped at run time.
        private readonly Dictionary<Transform, Vector3> m_OriginalScales = new Dictionary<Transform, Vector3>();

        // Nothing is hit: at the distance straight ahead of the camera, facing it.
        public void Place(Transform target, Transform camera, float distance)
        {
            target.position = camera.position + camera.forward * distance;
            target.localScale = OriginalScale(target) * distance;
            target.rotation = camera.rotation;
        }

        // Something is hit: on the hit point; with useNormal flat on the surface, its front to the
        // viewer, otherwise facing the camera.
        public void Place(Transform target, Transform camera, RaycastHit hit, bool useNormal)
        {
            target.position = hit.point;
            target.localScale = OriginalScale(target) * hit.distance;
            target.rotation = useNormal ? Quaternion.LookRotation(-hit.normal) : camera.rotation;
        }

        private Vector3 OriginalScale(Transform target)
        {
            Vector3 scale;
            if (!m_OriginalScales.TryGetValue(target, out scale))
            {
                scale = target.localScale;
                m_OriginalScales[target] = scale;
            }
            return scale;
        }
    }
}
