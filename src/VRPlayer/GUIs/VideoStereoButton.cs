/*
 * Drives one stereo-layout button (Normal, LeftRight or UpDown) in the video controller UI.
 * Assigning Props runs RenderUI, which gives full alpha when the render type uses this button's
 * layout, across the flat, 180 and panoramic variants, and half alpha otherwise. A click, received
 * through the interactive item's OnClick event, sets the stereo layout on the current video media
 * when there is one and resets the shared UI inactivity timer. Gazing at the button resets that
 * timer every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using VRStandardAssets.Utils;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRVideoGUIInteractiveItem), typeof(CanvasGroup))]
    public class VideoStereoButton : MonoBehaviour
    {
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
                // This is a reference comparison, so reassigning the same instance does not
                // re-render.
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

        public VideoStereoType stereoType;

        /// <summary>
        /// Example: stereoType LeftRight with RenderType "panoramic_stereo_sbs" gives alpha 1.0,
        /// while "panoramic" gives 0.5. If the CanvasGroup has not been cached yet, the alpha is
        /// left untouched.
        /// </summary>
        void RenderUI()
        {
            if (m_CanvasGroup == null)
            {
                return;
            }

            if (stereoType == VideoStereoType.Normal)
            {
                if (props.RenderType == "mono" || props.RenderType == "one_eighty" || props.RenderType == "panoramic")
                {
                    m_CanvasGroup.alpha = SOLID_ALPHA;
                }
                else
                {
                    m_CanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            }
            else if (stereoType == VideoStereoType.LeftRight)
            {
                if (props.RenderType == "stereo_sbs" || props.RenderType == "panoramic_stereo_sbs" || props.RenderType == "one_eighty_stereo_sbs")
                {
                    m_CanvasGroup.alpha = SOLID_ALPHA;
                }
                else
                {
                    m_CanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            }
            else if (stereoType == VideoStereoType.UpDown)
            {
                if (props.RenderType == "stereo_ou" || props.RenderType == "one_eighty_stereo_ou" || props.RenderType == "panoramic_stereo_ou")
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
            // No inspector references are required here, so Awake only caches the CanvasGroup that
            // RenderUI writes to.
            m_CanvasGroup = GetComponent<CanvasGroup>();
        }

        void Update()
        {
            // Keeps the controller UI up while the pointer stays over the button.
            if (m_VRInteractiveItem.IsOver)
            {
                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
            }

        }

        private void OnEnable()
        {
            m_VRInteractiveItem = GetComponent<VRVideoGUIInteractiveItem>();
            m_VRInteractiveItem.OnClick += HandleClick;
        }

        private void OnDisable()
        {
            m_VRInteractiveItem.OnClick -= HandleClick;
        }

        private void HandleClick()
        {
            // Without current media the click does nothing, not even the timer reset.
            if (VideoSourceWrapper.Instance.GetCurrentVideoMedia() != null)
            {
                VideoSourceWrapper.Instance
                    .GetCurrentVideoMedia()
                    .SetStereo(stereoType);

                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
            }
        }
    }
}
