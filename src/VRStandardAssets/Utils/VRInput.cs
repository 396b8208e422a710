using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    // This class abstracts input from the outside world by providing a list
    // of events that can be subscribe to.
    // Whilst attached to an irrelevent object, this script provides a useful
    // interface in the Unity inspector to alter the sensitivity of the VR interaction.
    public class VRInput : MonoBehaviour
    {
        public enum SwipeDirection
        {
            NONE,  // No swipe occured
            UP,    // Up Swipe occured
            DOWN,  // Down Swipe occured
            LEFT,  // Left Swipe occured
            RIGHT  // Right Swipe occured
        }

        [SerializeField] private float m_DoubleClickTime = 0.3f;
        [SerializeField] private float m_LongPressCancelTime = 0.75f;
        /// <summary>
        /// Compared with the components of the normalized swipe vector. 0.3 accepts directions
        /// within about 17 degrees of an axis.
        /// </summary>
        [SerializeField] private float m_SwipeWidth = 0.3f; // one-dimensional constant ranged [0, 1]

        private Vector2 m_MouseDownPosition;
        private Vector2 m_MouseUpPosition;

        private float m_LastMouseUpTime; // To allow double clicks

        private float m_LastCancelDownTime;
        private bool m_LongCancelRaised;    // OnLongCancel was raised during the current hold.

        private float m_LastHorizontalValue;
        private float m_LastVerticalValue;

        private bool m_IsFingerOn;

        private float m_MaxHorizontalMovement;
        private float m_MaxVerticalMovement;


        public event Action<SwipeDirection> OnSwipe;        // Event called whenever the user performs a swipe.
        public event Action OnClick;                        // Event called whenever the user clicks, but not as part of a double click.
        public event Action OnDown;                         // Event called whenever the user goes down on either touch or mouse input.
        public event Action OnUp;                           // Event called whenever the user goes up on either touch or mouse input.
        public event Action OnDoubleClick;                  // Event called whenever the user clicks twice in quick succession.
        public event Action OnCancel;                       // Event called whenever the user triggers the cancel input.
        public event Action OnLongCancel;                   // Event called whenever the user holds the cancel input down for a set ammount of time.


        /// <summary>
        /// Unity's "Fire1" plus the two adapters, which always return false.
        /// </summary>
        public bool MainButtonDown
        {
            get { return Input.GetButtonDown("Fire1") || TalriRixInput.ControllerClickButtonDown || DaydreamInput.ControllerClickButtonDown; }
        }


        public bool MainButtonUp
        {
            // Unlike MainButtonDown, this also counts HmdButtonUp.
            get { return Input.GetButtonUp("Fire1") || TalriRixInput.HmdButtonUp || TalriRixInput.ControllerClickButtonUp || DaydreamInput.ControllerClickButtonUp; }
        }

        public bool TouchpadDown
        {
            get { return TalriRixInput.ControllerTouchDown || DaydreamInput.ControllerTouchDown; }
        }

        public bool TouchpadUp
        {
            get { return TalriRixInput.ControllerTouchUp || DaydreamInput.ControllerTouchUp; }
        }


        public bool CancelButtonDown
        {
            get { return Input.GetButtonDown("Cancel") || TalriRixInput.ControllerAppButtonDown || DaydreamInput.ControllerAppButtonDown; }
        }

        public bool CancelButtonUp
        {
            get { return Input.GetButtonUp("Cancel") || TalriRixInput.ControllerAppButtonUp || DaydreamInput.ControllerAppButtonUp; }
        }

        public bool CancelButtonState
        {
            get { return Input.GetButton("Cancel") || TalriRixInput.ControllerAppButtonState || DaydreamInput.ControllerAppButtonState; }
        }

        public Quaternion ControllerOrientation
        {
            get { return TalriRixInput.ControllerOrientation; }
        }

		public float DoubleClickTime
		{
			get { return m_DoubleClickTime; }
		}

        public bool IsFingerOn
        {
            get { return m_IsFingerOn || TalriRixInput.ControllerIsTouching || DaydreamInput.ControllerIsTouching; }
        }

		public Vector2 CurrentFingerPosition
		{
            get { return new Vector2(Input.mousePosition.x, Input.mousePosition.y); }
		}

        public float MaxHorizontalMovement
        {
            get { return m_MaxHorizontalMovement; }
        }

        public float MaxVerticalMovement
        {
            get { return m_MaxVerticalMovement; }
        }

		public Vector2 CurrentFingerMovement
		{
			get { return CurrentFingerPosition - m_MouseDownPosition; }
		}

        public Vector2 ClickFingerMovement
        {
            get { return m_MouseUpPosition - m_MouseDownPosition; }
        }


        private void Start()
        {
		
        }

		
        private void Update ()
        {
           CheckInput();
        }

        // Checks if vr input occured
        private void CheckInput()
	    {
		    SwipeDirection swipe = SwipeDirection.NONE;

            // On Input down...
            if (MainButtonDown || TouchpadDown)
            {
							m_MouseDownPosition = CurrentFingerPosition;
                m_IsFingerOn = true;
                m_MaxHorizontalMovement = 0f;
                m_MaxVerticalMovement = 0f;

                // The touchpad starts tracking but never raises OnDown.
                if (MainButtonDown && OnDown != null)
                {
                    OnDown();
                }
            }

		    // Either release ends the touch and runs swipe detection.
		    if ( MainButtonUp || TouchpadUp )
		    {
				m_MouseUpPosition = CurrentFingerPosition;
                m_IsFingerOn = false;

			    swipe = DetectSwipe();
		    }

		    // Movement is measured from the down position using the mouse position, not the
		    // adapters' touch position.
		    if (IsFingerOn)
		    {
		        m_MaxHorizontalMovement = Math.Max(m_MaxHorizontalMovement, Math.Abs(CurrentFingerPosition.x - m_MouseDownPosition.x));
                m_MaxVerticalMovement = Math.Max(m_MaxVerticalMovement, Math.Abs(CurrentFingerPosition.y - m_MouseDownPosition.y));
		    }
		
		    // Keyboard axes are checked only when no touch swipe was found this frame.
		    if ( swipe == SwipeDirection.NONE )
		    {
			    swipe = DetectKeyboardEmulatedSwipe();
		    }

		    // Raised every frame, with NONE when no swipe happened.
		    if (OnSwipe != null)
		    {
			    OnSwipe (swipe);
		    }

		    if (MainButtonUp)
		    {
                if (OnUp != null)
                {
                    OnUp();
                }

                // Each up is timed against the previous up, so a double click raises OnClick first
                // and then OnDoubleClick. With 0.3 s, ups at 1.0 and 1.2 give a click and then a
                // double click. A further up at 1.4 is another double click.
                if (Time.time - m_LastMouseUpTime < m_DoubleClickTime)
			    {
                    if (OnDoubleClick != null)
                    {
                        OnDoubleClick();
                    }
			    }
			    else
			    {
                    if (OnClick != null)
                    {
                        OnClick();
                    }
			    }

			    m_LastMouseUpTime = Time.time;
		    }

            if (CancelButtonDown)
            {
                m_LastCancelDownTime = Time.time;
                m_LongCancelRaised = false;
            }
            // Fires once per hold, when the button has stayed held for m_LongPressCancelTime.
            if (CancelButtonState && !m_LongCancelRaised && Time.time - m_LastCancelDownTime >= m_LongPressCancelTime)
            {
                m_LongCancelRaised = true;
                if (OnLongCancel != null)
                {
                    OnLongCancel();
                }
            }

            // Fires on release unless OnLongCancel fired during the hold.
            if (CancelButtonUp && !m_LongCancelRaised)
            {
                if (OnCancel != null)
                {
                    OnCancel();
                }
            }
        }


        // Returns the direction of the swipe.
        private SwipeDirection DetectSwipe()
        {
			// With no movement, normalized gives a zero vector. The strict > 0 and < 0 tests then
			// all fail, so the result is NONE. Movement (10, 40) normalizes to about (0.24, 0.97),
			// and since |x| < 0.3 that is UP.
			Vector2 localSwipeDirection = (m_MouseUpPosition - m_MouseDownPosition).normalized;
            bool swipedVertical = Mathf.Abs(localSwipeDirection.x) < m_SwipeWidth;
            bool swipeedHorizontally = Mathf.Abs(localSwipeDirection.y) < m_SwipeWidth;

		    // Vertical is tested before horizontal, so a direction that passes both checks counts
		    // as UP or DOWN.
		    if (localSwipeDirection.y > 0f && swipedVertical)
		    {
			    return SwipeDirection.UP;
		    }
		    if (localSwipeDirection.y < 0f && swipedVertical)
		    {
			    return SwipeDirection.DOWN;
		    }
		    if (localSwipeDirection.x > 0f && swipeedHorizontally)
		    {
			    return SwipeDirection.RIGHT;
		    }
		    if (localSwipeDirection.x < 0f && swipeedHorizontally)
		    {
			    return SwipeDirection.LEFT;
		    }

		    return SwipeDirection.NONE;
        }


        /// <summary>
        /// Reports a swipe only on the frame an axis leaves zero. Holding a key does not repeat it.
        /// </summary>
        private SwipeDirection DetectKeyboardEmulatedSwipe()
        {
            float horizontal = Input.GetAxis("Horizontal");
            float vertical = Input.GetAxis("Vertical");

            bool wasHorizontalZero = Mathf.Abs(m_LastHorizontalValue) < float.Epsilon;
            bool wasVerticalZero = Mathf.Abs(m_LastVerticalValue) < float.Epsilon;

            m_LastHorizontalValue = horizontal;
            m_LastVerticalValue = vertical;

            if (vertical > 0f && wasVerticalZero)
            {
                return SwipeDirection.UP;
            }
            if (vertical < 0f && wasVerticalZero)
            {
                return SwipeDirection.DOWN;
            }
            if (horizontal > 0f && wasHorizontalZero)
            {
                return SwipeDirection.RIGHT;
            }
            if (horizontal < 0f && wasHorizontalZero)
            {
                return SwipeDirection.LEFT;
            }

            return SwipeDirection.NONE;
        }


        /// <summary>
        /// Drops every subscriber so destroyed listeners are not invoked later.
        /// </summary>
        private void OnDestroy()
        {
            // Ensure that all events are unsubscribed when this is destroyed.
            OnSwipe = null;
            OnClick = null;
            OnDoubleClick = null;
            OnDown = null;
            OnUp = null;
            OnCancel = null;
            OnLongCancel = null;
        }
    }
}
