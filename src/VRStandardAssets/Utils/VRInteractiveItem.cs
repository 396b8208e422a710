using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    // Put on any object that reacts to the gaze: VREyeRaycaster calls
    // Over, Out, Click... and this raises the matching events.
    public class VRInteractiveItem : MonoBehaviour
    {
        public event Action OnOver;             // The gaze came onto this object.
        public event Action OnOut;              // The gaze left this object.
        public event Action OnClick;            // A click (button or full gaze ring) on this object.
        public event Action OnDoubleClick;      // A double click on this object.
        public event Action OnUp;               // The button went up while gazing at this object.
        public event Action OnDown;             // The button went down while gazing at this object.

        /// <summary>
        /// Set in the Inspector. A clickable item starts the gaze progress ring, which clicks it
        /// when full.
        /// </summary>
        [SerializeField]
        private bool m_IsClickable = true;

        // Empty the ring after it has clicked this item, instead of leaving it full.
        [SerializeField]
        private bool m_ClearCirculeProgressAfterFinish;

        // Stop the gaze raycaster after a click on this item.
        [SerializeField]
        private bool m_DisableRayCasterAfterTrigger;

        // Hide the reticle and the ring while the gaze is over this item.
        [SerializeField]
        private bool m_DisableShowReticle;

        private bool m_IsOver;

        public bool IsOver
        {
            get { return m_IsOver; }
        }

        public bool IsClickable
        {
            get { return m_IsClickable; }
        }

        public bool ClearCirculeProgressAfterFinish
        {
            get { return m_ClearCirculeProgressAfterFinish; }
        }

        public bool DisableRayCasterAfterTrigger
        {
            get { return m_DisableRayCasterAfterTrigger; }
        }

        public bool DisableShowReticle()
        {
            return m_DisableShowReticle;
        }

        public void SetDisableShowReticle(bool disableShowReticle)
        {
            m_DisableShowReticle = disableShowReticle;
        }


        // Called by VREyeRaycaster; each raises its event.
        public void Over()
        {
            m_IsOver = true;

            if (OnOver != null)
            {
                OnOver();
            }
        }


        public void Out()
        {
            m_IsOver = false;

            if (OnOut != null)
            {
                OnOut();
            }
        }


        public void Click()
        {
            if (OnClick != null)
            {
                OnClick();
            }
        }


        public void DoubleClick()
        {
            if (OnDoubleClick != null)
            {
                OnDoubleClick();
            }
        }


        public void Up()
        {
            if (OnUp != null)
            {
                OnUp();
            }
        }


        public void Down()
        {
            if (OnDown != null)
            {
                OnDown();
            }
        }
    }
}
