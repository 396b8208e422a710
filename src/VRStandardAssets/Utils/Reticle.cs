using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VRStandardAssets.Utils
{
    // The gaze point: VREyeRaycaster puts it on what the gaze hits,
    // or straight ahead of the camera when nothing is hit.
    public class Reticle : MonoBehaviour
    {
        /// <summary>
        /// VRInteractionScene swaps the image and the transform when the page hint ring comes and
        /// goes, so they are read at each call and nothing is kept from Awake.
        /// </summary>
        public float m_DefaultDistance = 10f;       // Distance from the camera when nothing is hit.
        public bool m_UseNormal;                    // Lay the reticle flat on the surface hit.
        public Image m_Image;                       // The image drawn as the reticle.
        public Transform m_ReticleTransform;        // The transform that is moved.
        public Transform m_Camera;                  // The camera the gaze comes from.

        // Each reticle transform's own scale, taken the first time it is placed. The reticle is
        // scaled with its distance so it looks the same size at any distance.
        private readonly Dictionary<Transform, Vector3> m_OriginalScales = new Dictionary<Transform, Vector3>();

        /// <summary>
        /// True while the page hint ring is the reticle. The ring keeps the place it has under the
        /// camera, so SetPosition leaves it alone.
        /// </summary>
        public bool IsPageStatus { get; set; }

        // Show the reticle (true) or hide it (false).
        public void SetFocusOn(bool focusOn)
        {
            m_Image.enabled = focusOn;
        }

        // Nothing is hit: straight ahead of the camera.
        public void SetPosition()
        {
            if (IsPageStatus)
            {
                return;
            }

            // At the default distance, facing the camera.
            m_ReticleTransform.position = m_Camera.position + m_Camera.forward * m_DefaultDistance;
            m_ReticleTransform.localScale = OriginalScale() * m_DefaultDistance;
            m_ReticleTransform.rotation = m_Camera.rotation;
        }

        // Something is hit: on the hit point.
        public void SetPosition(RaycastHit hit)
        {
            if (IsPageStatus)
            {
                return;
            }

            m_ReticleTransform.position = hit.point;
            m_ReticleTransform.localScale = OriginalScale() * hit.distance;

            // With m_UseNormal the reticle lies flat on the surface, its front to the viewer;
            // otherwise it faces the camera.
            if (m_UseNormal)
            {
                m_ReticleTransform.rotation = Quaternion.LookRotation(-hit.normal);
            }
            else
            {
                m_ReticleTransform.rotation = m_Camera.rotation;
            }
        }

        private Vector3 OriginalScale()
        {
            Vector3 scale;
            if (!m_OriginalScales.TryGetValue(m_ReticleTransform, out scale))
            {
                scale = m_ReticleTransform.localScale;
                m_OriginalScales[m_ReticleTransform] = scale;
            }
            return scale;
        }
    }
}
