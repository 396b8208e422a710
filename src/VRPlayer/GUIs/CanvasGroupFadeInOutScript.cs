/*
 * Fades a CanvasGroup toward fully shown or fully hidden by stepping its alpha each frame, in the
 * direction given by isVisible.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof (CanvasGroup))]
    public class CanvasGroupFadeInOutScript : MonoBehaviour
    {
        public float fadeSpeed = 0.1f;
        public bool isVisible = true;

        private CanvasGroup m_Group;

        // Use this for initialization
        void Start()
        {
        
        }

        /// <summary>
        /// Fetched on first use, so the component is found even though Start does nothing.
        /// </summary>
        private CanvasGroup Group
        {
            get
            {
                if (m_Group == null)
                {
                    m_Group = GetComponent<CanvasGroup>();
                }
                return m_Group;
            }
        }

        // Update is called once per frame
        private void Update()
        {
            if(isVisible)
            {
                if(Group.alpha < 1)
                {
                    // The step is per frame, not per second: at the default 0.1 a full fade takes
                    // about ten frames, so its duration depends on the frame rate.
                    Group.alpha += fadeSpeed;
                }   
            }
            else
            {
                if(Group.alpha > 0)
                {
                    Group.alpha -= fadeSpeed;
                }   
            }
        }
    }
}
