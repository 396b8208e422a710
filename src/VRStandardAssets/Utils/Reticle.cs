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

        private readonly GazePlacement m_Placement = new GazePlacement();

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

            m_Placement.Place(m_ReticleTransform, m_Camera, m_DefaultDistance);
        }

        // Something is hit: on the hit point.
        public void SetPosition(RaycastHit hit)
        {
            if (IsPageStatus)
            {
                return;
            }

            m_Placement.Place(m_ReticleTransform, m_Camera, hit, m_UseNormal);
        }
    }
}
