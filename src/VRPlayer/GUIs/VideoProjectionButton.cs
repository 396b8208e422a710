/*
 * Drives one projection-choice button (2D, 180 or 360) in the video controller UI. Assigning Props
 * runs RenderUI, which shows the button at full alpha when the render type string belongs to this
 * button's projection family, and at half alpha otherwise. Clicks arrive through the
 * VRVideoGUIInteractiveItem OnClick event subscribed in OnEnable. HandleClick shows or hides the
 * recenter button, applies the projection to the current video media and resets the shared UI
 * inactivity timer. Gazing at the button also resets that timer every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using VRStandardAssets.Utils;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
namespace VRPlayer.GUIs
{
    /// <summary>
    /// Awake and OnEnable fetch both components with GetComponent, and the attribute makes sure
    /// they exist.
    /// </summary>
    [RequireComponent(typeof(VRVideoGUIInteractiveItem), typeof(CanvasGroup))]
    public class VideoProjectionButton : MonoBehaviour
    {
        public GameObject recenterButton;
        /// <summary>
        /// Carries the current render type string, such as "stereo_ou", from which RenderUI works
        /// out the alpha.
        /// </summary>
        public class PropsType
        {
            public PropsType(string renderType) 
            {
                RenderType = renderType;
            }
            public string RenderType {get; set;}
        }

        PropsType props;
        public PropsType Props
        {
            set
            {
                // The comparison is by reference, so assigning the same instance again skips
                // RenderUI even if its RenderType was changed in place.
                if (props == value)
                {
                    return;
                }

                props = value;
                RenderUI();
            }
        }

        const float SOLID_ALPHA = 1.0f;
        const float TRANSPARANT_ALPHA = 0.5f;

        private CanvasGroup m_CanvasGroup;
        private VRVideoGUIInteractiveItem m_VRInteractiveItem;

        public VideoProjectionType projectionType;

        /// <summary>
        /// Each projection value owns three render types: one mono and two stereo layouts. For
        /// example, with projectionType _180 and RenderType "one_eighty_stereo_sbs" the alpha
        /// becomes 1.0, while "panoramic" gives 0.5.
        /// </summary>
        void RenderUI()
        {
            // If Props is set before Awake has cached the CanvasGroup, the alpha is left
            // unchanged.
            if (m_CanvasGroup == null)
            {
                return;
            }

            if (projectionType == VideoProjectionType._2D)
            {
                if (props.RenderType == "mono" || props.RenderType == "stereo_sbs" || props.RenderType == "stereo_ou")
                {
                    m_CanvasGroup.alpha = SOLID_ALPHA;
                }
                else
                {
                    m_CanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            }
            else if (projectionType == VideoProjectionType._180)
            {
                if (props.RenderType == "one_eighty" || props.RenderType == "one_eighty_stereo_ou" || props.RenderType == "one_eighty_stereo_sbs")
                {
                    m_CanvasGroup.alpha = SOLID_ALPHA;
                }
                else
                {
                    m_CanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            }
            else if (projectionType == VideoProjectionType._360)
            {
                if (props.RenderType == "panoramic" || props.RenderType == "panoramic_stereo_ou" || props.RenderType == "panoramic_stereo_sbs")
                {
                    m_CanvasGroup.alpha = SOLID_ALPHA;
                }
                else
                {
                    m_CanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            }
        }

        void Awake()
        {
            // HandleClick calls SetActive on the recenter button, so a missing reference is
            // rejected at startup.
            if (recenterButton == null)
            {
                throw new MissingComponentException("Recenter not attached!");
            }

            m_CanvasGroup = GetComponent<CanvasGroup>();
        }

        void Update()
        {
            // While the pointer is over the button, the shared inactivity timer is reset every
            // frame.
            if (m_VRInteractiveItem.IsOver)
            {
                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
            }
        }

        private void OnEnable()
        {
            m_VRInteractiveItem = GetComponent<VRVideoGUIInteractiveItem>();
            // Subscribing here and unsubscribing in OnDisable means a disabled button gets no
            // clicks.
            m_VRInteractiveItem.OnClick += HandleClick;
        }

        private void OnDisable()
        {
            m_VRInteractiveItem.OnClick -= HandleClick;
        }

        private void HandleClick()
        {
            // The recenter button is hidden for 360 and shown for 180 and 2D.
            if (projectionType == VideoProjectionType._360)
            {
                recenterButton.SetActive(false);
            }
            else if (projectionType == VideoProjectionType._180)
            {
                recenterButton.SetActive(true);
            }
            else if(projectionType == VideoProjectionType._2D)
            {
                recenterButton.SetActive(true);
            }

            // Applies the projection to whatever media the video source singleton reports as
            // current. The timer reset that follows keeps the UI up after the click.
            VideoSourceWrapper.Instance
                    .GetCurrentVideoMedia()
                    .SetProjection(projectionType);

            VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
        }
    }
}
