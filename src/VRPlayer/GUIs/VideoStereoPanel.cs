/*
 * Shows the current stereo layout by enabling one of three icons: normal for mono, left-right for
 * side-by-side and up-down for over-under render types. Setting Props stores the render type and
 * runs RenderUI, which hides every icon before turning on the matching one, so at most one is
 * visible. Awake throws when any icon is unassigned, because RenderUI and DisableAllIcons both use
 * all three.
 */
using UnityEngine;

namespace VRPlayer.GUIs
{
    public class VideoStereoPanel : MonoBehaviour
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
                // The same instance is ignored, but a fresh PropsType with an equal string
                // re-renders.
                if (props == value)
                {
                    return;
                }

                props = value;
                RenderUI();
            }
        }

        void RenderUI()
        {
            // Example: "one_eighty_stereo_ou" falls through to the third branch and shows
            // upDownIcon. An unlisted string changes nothing.
            if (props.RenderType == "mono" || props.RenderType == "one_eighty" || props.RenderType == "panoramic")
            {
                DisableAllIcons();

                normalIcon.SetActive(true);
            }
            else if(props.RenderType == "stereo_sbs" || props.RenderType == "one_eighty_stereo_sbs" || props.RenderType == "panoramic_stereo_sbs")
            {
                DisableAllIcons();
                
                leftRightIcon.SetActive(true);
            }
            else if(props.RenderType == "stereo_ou" || props.RenderType == "one_eighty_stereo_ou" || props.RenderType == "panoramic_stereo_ou")
            {
                DisableAllIcons();

                upDownIcon.SetActive(true);
            }
        }

        public GameObject normalIcon;
        public GameObject leftRightIcon;
        public GameObject upDownIcon;

        /// <summary>
        /// SetActive is only called on icons that are currently active.
        /// </summary>
        void DisableAllIcons()
        {
            if (normalIcon.activeSelf)
            {
                normalIcon.SetActive(false);
            }
            if (leftRightIcon.activeSelf)
            {
                leftRightIcon.SetActive(false);
            }
            if (upDownIcon.activeSelf)
            {
                upDownIcon.SetActive(false);
            }
        }

        void Awake()
        {
            if (normalIcon == null)
            {
                throw new MissingComponentException("NormalIcon not attached!");
            }

            if (leftRightIcon == null)
            {
                throw new MissingComponentException("LeftRightIcon not attached!");
            }

            if (upDownIcon == null)
            {
                throw new MissingComponentException("UpDownIcon not attached!");
            }
        }
    }
}
