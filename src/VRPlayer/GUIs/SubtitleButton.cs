/*
 * Subtitle toggle whose look and clickability follow SubtitleEnable, a flag set from outside. Each
 * frame, Update keeps the controller UI interactive while the reticle is over the button and calls
 * RenderUI, which applies any change of the flag. When the flag is true the button is solid and
 * clickable; when false it is half transparent, the reticle is hidden and the click handler is
 * removed. A click logs the event to several analytics services and asks the subtitle controller
 * to toggle subtitles.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.i18n;

namespace VRPlayer.GUIs {
    [RequireComponent(typeof(VRVideoGUIInteractiveItem), typeof(CanvasGroup))]
    public class SubtitleButton : MonoBehaviour {
        
        public VRPlayer.MedaiPlayer.SubtitleController subtitleController;
        private const float SOLID_ALPHA = 1f;
        private const float TRANSPARANT_ALPHA = 0.5f;
        /// <summary>
        /// Starts false, so RenderUI does nothing until SubtitleEnable first becomes true. Until
        /// then the click handler is not attached and the canvas keeps its existing alpha.
        /// </summary>
        private bool oldEnableState = false;

        private CanvasGroup m_CanvasGroup;
        private VRVideoGUIInteractiveItem m_VRInteractiveItem;
        public bool SubtitleEnable { get; set; }

        private void RenderUI() {
            if (m_CanvasGroup == null || oldEnableState == SubtitleEnable)
                return;
            
            if (SubtitleEnable) {
                m_CanvasGroup.alpha = SOLID_ALPHA;
                m_VRInteractiveItem.SetDisableShowReticle(false);
                // The handler is subscribed only on a change from false to true, which keeps it
                // attached at most once.
                m_VRInteractiveItem.OnClick += HandleClick;
            } else {
                m_CanvasGroup.alpha = TRANSPARANT_ALPHA;
                m_VRInteractiveItem.SetDisableShowReticle(true);
                m_VRInteractiveItem.OnClick -= HandleClick;
            }

            oldEnableState = SubtitleEnable;
        }

        void Awake () {
            if (subtitleController == null) {
                throw new MissingComponentException ("SubtitleController not attached!");
            }

            m_CanvasGroup = GetComponent<CanvasGroup> ();
        }

        void Update () {
            if (m_VRInteractiveItem.IsOver) {
                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
            }
            RenderUI ();
        }
        private void OnEnable () {
            m_VRInteractiveItem = GetComponent<VRVideoGUIInteractiveItem> ();
        }

        void HandleClick () {
            UnityEngine.Analytics.Analytics.CustomEvent("subtitle_click", new System.Collections.Generic.Dictionary<string, object>());
            Fabric.Answers.Answers.LogCustom ("subtitle_click", null);
            PluginUtils.Umeng.Event ("unity_subtitle_ui");
            PluginUtils.Umeng.Event("unity_click_subtitle");
            subtitleController.ToggleSubtitleFunction ();
        }
    }
}
