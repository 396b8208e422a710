using System;
using System.Collections;
using UnityEngine;
using VRPlayer.Scenes;
using VRPlayer.GUIs;

namespace VRStandardAssets.Utils
{
    // In order to interact with objects in the scene
    // this class casts a ray into the scene and if it finds
    // a VRInteractiveItem it exposes it for events
    public class VREyeRaycaster : MonoBehaviour
    {
        /// <summary>
        /// Hint-point state of the page-hint display. The scene switch calls fire only when this
        /// value changes, not on every frame the gaze rests on a button.
        /// </summary>
        private const int HIT_POINT_NORMAL = 0;
        private const int HIT_POINT_PREV_PAGE = 1;
        private const int HIT_POINT_NEXT_PAGE = 2;
        public event Action<RaycastHit> OnRaycasthit;                   // This event is called every frame that the user's gaze is over a collider.

        public Transform m_Camera;                                      // The transform of the camera used to cast rays from the headset into the world.
        public float m_DelaySeconds = 0.3f;                             // Wait after opening s dialog before interacting with it.
        public LayerMask m_ExclusionLayers;                             // Layers to exclude from the raycast.
        public Reticle m_Reticle;                                       // The reticle, if applicable.
        public CircularProgress m_CircularProgress;
        public VRInput m_VrInput;                                       // The VRInput, if applicable.
        public bool m_ShowDebugRay;                                     // Optionally show the debug ray.
        public float m_DebugRayLength = 5f;                             // Debug ray length.
        public float m_DebugRayDuration = 1f;                           // How long the Debug ray will remain visible.
        public float m_RayLength = 500f;                                // How far into the scene the ray is cast.

        private VRInteractiveItem m_CurrentInteractible;                // The current interactive item
        private VRInteractiveItem m_LastInteractible;                   // The last interactive item
        private Vector3 m_CurrentInteractibleLocation;                  // The location of the VRInteractibleItem
        private bool m_CircularProgressRunning;
        private bool m_Started;                                         // Start has run and attached the input listeners.
        public GameObject m_DebugCube;

        /// <summary>
        /// Starts true so nothing is picked until EnableDelay finishes. Within this class only
        /// EnableDelay sets it false.
        /// </summary>
        private bool m_RaycasterDisabled = true;
        private int hitPointSwitch = 0;
        public VRInteractionScene VrInteractionScene { get; set; }

        // Utility for other classes to get the current interactive item
        public VRInteractiveItem CurrentInteractible                   
        {
            get { return m_CurrentInteractible; }
        }


        public Vector3 CurrentInteractibleLocation
        {
            get { return m_CurrentInteractibleLocation; }
        }

        public float DelaySeconds
        {
            get { return m_DelaySeconds; }
            set { m_DelaySeconds = value; }
        }

        /// <summary>
        /// The delay coroutine starts here, so gaze interaction begins m_DelaySeconds after Start,
        /// not after OnEnable.
        /// </summary>
        private void Start()
        {
            // Attach the input listeners.
            m_VrInput.OnClick += HandleClick;
            m_VrInput.OnDoubleClick += HandleDoubleClick;
            m_VrInput.OnUp += HandleUp;
            m_VrInput.OnDown += HandleDown;
            m_Started = true;
            StartCoroutine(EnableDelay());
        }


        private void Awake()
        {
            
        }

        // The scene sets m_VrInput after the first OnEnable, so Start attaches the input listeners
        // the first time; here they are attached again after OnDisable.
        private void OnEnable()
        {
            if (m_Started)
            {
                m_VrInput.OnClick += HandleClick;
                m_VrInput.OnDoubleClick += HandleDoubleClick;
                m_VrInput.OnUp += HandleUp;
                m_VrInput.OnDown += HandleDown;
            }
        }


        // The Unity OnDisable function.
        private void OnDisable()
        {
            // Detach the input listeners.
            m_VrInput.OnClick -= HandleClick;
            m_VrInput.OnDoubleClick -= HandleDoubleClick;
            m_VrInput.OnUp -= HandleUp;
            m_VrInput.OnDown -= HandleDown;
        }

        /// <summary>
        /// Adds up scaled Time.deltaTime, so it does not advance while Time.timeScale is 0. At 60
        /// fps the default 0.3 s takes about 18 frames.
        /// </summary>
        private IEnumerator EnableDelay()
        {
            float delayTime = 0f;
            while (delayTime < m_DelaySeconds)
            {
                delayTime += Time.deltaTime;
                yield return null;
            }
            m_RaycasterDisabled = false;
        }

        // The Unity Update function.
        private void Update ()
        {
            EyeRaycast();
        }

        /// <summary>
        /// OnProgressFinish is reassigned on every trigger. A finished ring clicks whatever item is
        /// current when it completes, through the same path as a controller click.
        /// </summary>
        private void TriggerCircularProgress()
        {
            m_CircularProgress.OnOver();
            m_CircularProgressRunning = true;
            m_CircularProgress.OnProgressFinish = HandleClick;
        }

        private void UnTriggerCircularProgress()
        {
            m_CircularProgressRunning = false;
            m_CircularProgress.OnOut();
        }

        // The Raycast is performed from this object's current position, in its forward direction.
        private void EyeRaycast()
        {
            if(m_RaycasterDisabled)
            {
                return;
            }
            
            // Show the debug ray if required
            if (m_ShowDebugRay)
            {
                Debug.DrawRay(m_Camera.position, m_Camera.forward * m_DebugRayLength, Color.blue, m_DebugRayDuration);
            }
            // Create a ray that points forwards from the camera.
            Ray ray = new Ray (m_Camera.position, m_Camera.forward);
            RaycastHit hit;

            // Do the raycast forweards to see if we hit an interactive item
            if (Physics.Raycast (ray, out hit, m_RayLength, ~m_ExclusionLayers))
            {
                // check next or prev button
                var nextButton = hit.collider.gameObject.GetComponent<NextPageButton>();
                var prevButton = hit.collider.gameObject.GetComponent<PrePageButton>();
                // Each branch accepts only the other two states, so SwitchNextPageHintPoint and
                // SwitchPrevPageHintPoint are called once per transition.
                if (nextButton != null && VrInteractionScene != null
                    && (hitPointSwitch == HIT_POINT_PREV_PAGE || hitPointSwitch == HIT_POINT_NORMAL))
                {
                    if (hitPointSwitch != HIT_POINT_NEXT_PAGE)
                    {
                        hitPointSwitch = HIT_POINT_NEXT_PAGE;
                        VrInteractionScene.SwitchNextPageHintPoint();
                    }
                }
                else if (prevButton != null && VrInteractionScene != null
                    && (hitPointSwitch == HIT_POINT_NORMAL || hitPointSwitch == HIT_POINT_NEXT_PAGE))
                {
                    if (hitPointSwitch != HIT_POINT_PREV_PAGE)
                    {
                        hitPointSwitch = HIT_POINT_PREV_PAGE;
                        VrInteractionScene.SwitchPrevPageHintPoint();
                    }
                }
                else if (prevButton == null && nextButton == null && VrInteractionScene != null)
                {
                    if (hitPointSwitch == HIT_POINT_PREV_PAGE || hitPointSwitch == HIT_POINT_NEXT_PAGE)
                    {
                        if(hitPointSwitch != HIT_POINT_NORMAL)
                        {
                            hitPointSwitch = HIT_POINT_NORMAL;
                            VrInteractionScene.SwitchNormalHintPoint();
                        }
                    }
                }
                // Get the VRInteractiveItem on the object that was hit.
                VRInteractiveItem interactible = hit.collider.GetComponent<VRInteractiveItem>();

                // Must be assigned before TriggerCircularProgressBar, which reads
                // m_CurrentInteractible rather than the local.
                m_CurrentInteractible = interactible;

                // If we hit an interactive item and it's not the same as the last interactive item, then call Over
                if (interactible && interactible != m_LastInteractible)
                {
                    interactible.Over ();
                    TriggerCircularProgressBar();
                }

                // Deactive the last interactive item 
                if (interactible != m_LastInteractible)
                {
                    DeactiveLastInteractible();
                }
                m_LastInteractible = interactible;

                // Something was hit, set at the hit position.
                if (m_Reticle)
                {
                    m_Reticle.SetPosition(hit);
                    if(interactible == null || interactible.tag == "IgnoreGazeFocus" || interactible.DisableShowReticle())
                    {
                        m_Reticle.SetFocusOn(false);
                    }
                    else
                    {
                        m_Reticle.SetFocusOn(true);
                    }
                }

                if(m_CircularProgress)
                {
                    m_CircularProgress.SetPosition(hit);
                    if (interactible == null || interactible.tag == "IgnoreGazeFocus" || interactible.DisableShowReticle())
                    {
                        m_CircularProgress.SetFocusOn(false);
                    }
                    else
                    {
                        m_CircularProgress.SetFocusOn(true);
                    }
                }

                // Raised every frame that something is hit, not just on change.
                if (OnRaycasthit != null)
                {
                    OnRaycasthit(hit);
                }

                if(m_DebugCube != null)
                {
                    m_DebugCube.transform.position = hit.point;
                }

                m_CurrentInteractibleLocation = hit.point;
            } else {
                // Nothing was hit, wire deactive the last interactive item.
                DeactiveLastInteractible();
                m_CurrentInteractible = null;

                // Position the reticle at default distance.
                if (m_Reticle)
                {
                    m_Reticle.SetPosition();
                    m_Reticle.SetFocusOn(false);
                }

                if(m_CircularProgress)
                {
                    m_CircularProgress.SetPosition();
                    m_CircularProgress.SetFocusOn(false);
                    // Gazing at empty space always cancels a running progress ring.
                    UnTriggerCircularProgress();
                }

                if (VrInteractionScene != null)
                {
                    if (hitPointSwitch == HIT_POINT_PREV_PAGE || hitPointSwitch == HIT_POINT_NEXT_PAGE)
                    {
                        if (hitPointSwitch != HIT_POINT_NORMAL)
                        {
                            hitPointSwitch = HIT_POINT_NORMAL;
                            VrInteractionScene.SwitchNormalHintPoint();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads m_CurrentInteractible without a null check, so it must be set whenever
        /// m_CircularProgress is assigned. The finish state is set before the ring starts.
        /// </summary>
        private void TriggerCircularProgressBar()
        {
            if (m_CircularProgress)
            {
                // start circular progress only when current interactible is clickable
                // if not, abort previous circular progress if it exist
                if (m_CurrentInteractible.IsClickable)
                {
                    // CLEAR empties the ring after it completes, and FULL leaves it filled.
                    if(m_CurrentInteractible.ClearCirculeProgressAfterFinish)
                    {
                        m_CircularProgress.SetFinishState(CircularProgress.ProgressState.CLEAR);
                    }
                    else
                    {
                        m_CircularProgress.SetFinishState(CircularProgress.ProgressState.FULL);
                    }
                    TriggerCircularProgress();
                }
                else
                {
                    UnTriggerCircularProgress();
                }
            }
        }

        /// <summary>
        /// Clearing the reference after Out makes sure Out is sent only once per item.
        /// </summary>
        private void DeactiveLastInteractible()
        {
            if (m_LastInteractible == null)
                return;
            m_LastInteractible.Out();
            m_LastInteractible = null;
        }

        private void HandleUp()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Up();
            }
        }


        private void HandleDown()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Down();
            }
        }


        /// <summary>
        /// Reached from VRInput clicks and from a completed progress ring. Clickable items restart
        /// the ring through Interrupt.
        /// </summary>
        private void HandleClick()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.Click();

                if (m_CircularProgress && m_CurrentInteractible.IsClickable)
                {
                    StartCoroutine(m_CircularProgress.Interrupt());
                }
                // Stops all raycasting from here on. The EnableDelay coroutine started in Start is
                // the only code that turns it back on.
                if (m_CurrentInteractible.DisableRayCasterAfterTrigger)
                {
                    m_RaycasterDisabled = true;
                }
            }
        }

        private void HandleDoubleClick()
        {
            if (m_CurrentInteractible != null)
            {
                m_CurrentInteractible.DoubleClick();
            }
        }

        /// <summary>
        /// Public entry to restart the ring on the current item without waiting for the gaze to
        /// change.
        /// </summary>
        public void StartCircleProgress()
        {
            // start circular progress only when current interactible is clickable
            // if not, abort previous circular progress if it exist
            TriggerCircularProgressBar();
        }
    }
}
