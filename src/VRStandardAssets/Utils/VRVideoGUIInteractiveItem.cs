/*
 * Extends VRInteractiveItem with three flags set in the inspector and exposed as read-only
 * properties, saying whether deactivation, X rotation and Y rotation stay allowed while this item
 * is gazed at; each defaults to false.
 */
using UnityEngine;

namespace VRStandardAssets.Utils
{
    public class VRVideoGUIInteractiveItem : VRInteractiveItem
    {
        [SerializeField]
        private bool m_CanDeactivateWhenGazing;

        [SerializeField]
        private bool m_CanRotateXWhenGazing;

        [SerializeField]
        private bool m_CanRotateYWhenGazing;

        public bool CanDeactivateWhenGazing
        {
            get { return m_CanDeactivateWhenGazing; }
        }

        public bool CanRotateXWhenGazing
        {
            get { return m_CanRotateXWhenGazing; }
        }

        public bool CanRotateYWhenGazing
        {
            get { return m_CanRotateYWhenGazing; }
        }
    }
}
