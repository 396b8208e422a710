/*
 * Shows which projection family the current video uses by enabling one of three labels: 2D, 180 or
 * 360. Setting Props stores the render type and runs RenderUI, which first hides every label and
 * then turns on the one that matches the string. Awake throws if any label is unassigned, since
 * RenderUI and DisableAllLabels both use all three.
 */
using UnityEngine;

namespace VRPlayer.GUIs
{
    public class VideoProjectionPanel : MonoBehaviour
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
                // The same instance does nothing, but a new PropsType instance with an equal
                // string still re-renders.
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
            // A render type outside the nine listed matches no branch and leaves the labels as
            // they were.
            if (props.RenderType == "mono" || props.RenderType == "stereo_ou" || props.RenderType == "stereo_sbs")
            {
                DisableAllLabels();

                m_2DLabel.SetActive(true);
            }
            else if(props.RenderType == "one_eighty" || props.RenderType == "one_eighty_stereo_ou" || props.RenderType == "one_eighty_stereo_sbs")
            {
                DisableAllLabels();
                
                m_180Label.SetActive(true);
            }
            else if(props.RenderType == "panoramic" || props.RenderType == "panoramic_stereo_ou" || props.RenderType == "panoramic_stereo_sbs")
            {
                DisableAllLabels();
                m_360Label.SetActive(true);
            }
        }

        public GameObject m_2DLabel;
        public GameObject m_180Label;
        public GameObject m_360Label;

        /// <summary>
        /// Checking activeSelf first means SetActive is only called on labels that are currently
        /// on.
        /// </summary>
        void DisableAllLabels()
        {
            if (m_2DLabel.activeSelf)
            {
                m_2DLabel.SetActive(false);
            }
            if (m_180Label.activeSelf)
            {
                m_180Label.SetActive(false);
            }
            if (m_360Label.activeSelf)
            {
                m_360Label.SetActive(false);
            }
        }

        void Awake()
        {
            if (m_2DLabel == null)
            {
                throw new MissingComponentException("2DLabel not attached!");
            }

            if (m_180Label == null)
            {
                throw new MissingComponentException("180Label not attached!");
            }

            if (m_360Label == null)
            {
                throw new MissingComponentException("360Label not attached!");
            }
        }
    }
}
