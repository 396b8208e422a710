using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace VRStandardAssets.Utils
{
    // The gaze-dwell ring: it fills while the gaze rests on a clickable
    // item, and a full ring clicks it (VREyeRaycaster sets OnProgressFinish).
    // In page status the ring is the page hint ring and also raises the
    // page turning events that VRInteractionScene passes on.
    public class CircularProgress : MonoBehaviour
    {
        // What the ring does once it is full: empty (and count again while gazed at) or stay full.
        public enum ProgressState
        {
            CLEAR,
            FULL
        }

        // What the ring shows now. HIDE is "no dwell running" (RadialProgressBarState.NORMAL).
        public enum PROGRESS_STATE
        {
            HIDE,
            PROGRESS,
            FULL
        }

        public event Action OnPreNextPage;          // Page status: the ring started on the next page button.
        public event Action OnPrePrevPage;          // Page status: the ring started on the previous page button.
        public event Action OnPrePageEnd;           // Page status: the ring is full, the page turns.
        public event Action OnPrePageOut;           // Page status: the gaze left the page button.

        // Called when the ring is full. A field: VREyeRaycaster assigns it on every trigger.
        public Action OnProgressFinish;

        /// <summary>
        /// VRInteractionScene swaps the image and the transform when the page hint ring comes and
        /// goes, so they are read at each call. Either may be missing, so both are checked.
        /// </summary>
        public float m_Duration = 2f;               // Seconds of gaze that fill the ring.
        public float m_DefaultDistance = 10f;       // Distance from the camera when nothing is hit.
        public bool m_UseNormal;                    // Lay the ring flat on the surface hit.
        public Image m_Image;                       // The ring; its fillAmount is the progress.
        public Transform m_Camera;                  // The camera the gaze comes from.
        public Transform m_Transform;               // The transform that is moved.

        private ProgressState m_FinishState = ProgressState.FULL;
        private PROGRESS_STATE m_CurrentProgressState = PROGRESS_STATE.HIDE;
        private float m_FillAmount;                 // Kept here too, so a swapped image goes on from it.
        private bool m_IsOver;                      // Between OnOver and OnOut.
        private Coroutine m_FillRoutine;

        private readonly GazePlacement m_Placement = new GazePlacement();

        public bool IsPageStatus { get; set; }      // The page hint ring is in use.
        public bool IsPreNextPage { get; set; }     // In page status: next page (true) or previous page (false).

        public PROGRESS_STATE CurrentProgressState
        {
            get { return m_CurrentProgressState; }
        }

        public void SetFinishState(ProgressState finishState)
        {
            m_FinishState = finishState;
        }

        /// <summary>
        /// The gaze came onto a clickable item: the ring fills again from empty over m_Duration.
        /// </summary>
        public void OnOver()
        {
            StopFilling();
            m_IsOver = true;
            m_CurrentProgressState = PROGRESS_STATE.PROGRESS;
            m_FillRoutine = StartCoroutine(Fill());

            if (IsPageStatus)
            {
                if (IsPreNextPage)
                {
                    if (OnPreNextPage != null)
                    {
                        OnPreNextPage();
                    }
                }
                else
                {
                    if (OnPrePrevPage != null)
                    {
                        OnPrePrevPage();
                    }
                }
            }
        }

        /// <summary>
        /// The gaze left: the ring stops and empties. Called every frame nothing is hit, so a
        /// second call changes nothing.
        /// </summary>
        public void OnOut()
        {
            bool wasOver = m_IsOver;
            m_IsOver = false;
            StopFilling();
            SetFillAmount(0f);
            m_CurrentProgressState = PROGRESS_STATE.HIDE;

            if (wasOver && IsPageStatus && OnPrePageOut != null)
            {
                OnPrePageOut();
            }
        }

        /// <summary>
        /// Started by VREyeRaycaster after each click on a clickable item, by the button or by a
        /// full ring. The ring stops and shows the finish state; an emptied ring fills again
        /// from the next frame while the gaze stays.
        /// </summary>
        public IEnumerator Interrupt()
        {
            StopFilling();
            ApplyFinishState();

            if (m_FinishState == ProgressState.FULL)
            {
                yield break;
            }

            yield return null;

            if (m_IsOver && m_CurrentProgressState == PROGRESS_STATE.HIDE)
            {
                OnOver();
            }
        }

        // Show the ring (true) or hide it (false).
        public void SetFocusOn(bool focusOn)
        {
            if (m_Image != null)
            {
                m_Image.enabled = focusOn;
            }
        }

        // Nothing is hit: straight ahead of the camera, facing it.
        public void SetPosition()
        {
            // The page hint ring keeps its place under the camera.
            if (IsPageStatus || m_Transform == null)
            {
                return;
            }

            m_Placement.Place(m_Transform, m_Camera, m_DefaultDistance);
        }

        // Something is hit: on the hit point, scaled with its distance.
        public void SetPosition(RaycastHit hit)
        {
            if (IsPageStatus || m_Transform == null)
            {
                return;
            }

            m_Placement.Place(m_Transform, m_Camera, hit, m_UseNormal);
        }

        /// <summary>
        /// Fills from empty, one step per frame from the next frame on. When full it applies the
        /// finish state before calling OnProgressFinish, which may start Interrupt or OnOver.
        /// </summary>
        private IEnumerator Fill()
        {
            SetFillAmount(0f);

            while (m_FillAmount < 1f)
            {
                yield return null;
                SetFillAmount(Mathf.Min(1f, m_FillAmount + Time.deltaTime / m_Duration));
            }

            m_FillRoutine = null;

            if (IsPageStatus && OnPrePageEnd != null)
            {
                OnPrePageEnd();
            }

            ApplyFinishState();

            if (OnProgressFinish != null)
            {
                OnProgressFinish();
            }
        }

        private void ApplyFinishState()
        {
            if (m_FinishState == ProgressState.CLEAR)
            {
                SetFillAmount(0f);
                m_CurrentProgressState = PROGRESS_STATE.HIDE;
            }
            else
            {
                SetFillAmount(1f);
                m_CurrentProgressState = PROGRESS_STATE.FULL;
            }
        }

        private void StopFilling()
        {
            if (m_FillRoutine != null)
            {
                StopCoroutine(m_FillRoutine);
                m_FillRoutine = null;
            }
        }

        private void SetFillAmount(float fillAmount)
        {
            m_FillAmount = fillAmount;
            if (m_Image != null)
            {
                m_Image.fillAmount = fillAmount;
            }
        }
    }

    /// <summary>
    /// The other name VideoPlayController uses for the ring's states: NORMAL is the ring's HIDE,
    /// "no dwell running", so it compares with CircularProgress.CurrentProgressState.
    /// </summary>
    public static class RadialProgressBarState
    {
        public const CircularProgress.PROGRESS_STATE NORMAL = CircularProgress.PROGRESS_STATE.HIDE;
    }
}
