/*
 * Audio track button driven by TrackEnable, which TrackController sets every frame. Update keeps
 * the controller UI interactive while the reticle is over the button and calls RenderUI. When
 * tracks are unavailable, RenderUI dims the button, hides the reticle and detaches the click
 * handler; it restores all three when they become available. A click keeps the controller UI
 * active, asks the track controller to toggle the track panel and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.i18n;

namespace VRPlayer.GUIs {
    [RequireComponent(typeof(VRVideoGUIInteractiveItem), typeof(CanvasGroup))]
    public class TrackButton : MonoBehaviour {
        
        public VRPlayer.MedaiPlayer.TrackController trackController;
        private const float SOLID_ALPHA = 1f;
        private const float TRANSPARANT_ALPHA = 0.5f;
        /// <summary>
        /// Nullable so that the first RenderUI always sees a difference and applies a state,
        /// whether TrackEnable starts true or false.
        /// </summary>
        private bool? oldEnableState = null;

        private CanvasGroup canvasGroup;
        private VRVideoGUIInteractiveItem vrInteractiveItem;
        public bool TrackEnable { get; set; }

        void Awake () {
            if (trackController == null) {
                throw new MissingComponentException ("Track Controller not attached!");
            }

            canvasGroup = GetComponent<CanvasGroup> ();
        }

        private void OnEnable () {
            // Fetched here rather than in Awake. Unity calls OnEnable before the first Update, so
            // Update and RenderUI find it set.
            vrInteractiveItem = this.GetComponent<VRVideoGUIInteractiveItem> ();
        }

        void HandleClick () {
            VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
            trackController.ToggleTrackFunction ();
            PluginUtils.Umeng.Event ("unity_audio_track_ui");
        }

        void Update () {
            if (vrInteractiveItem.IsOver) {
                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
            }
            RenderUI ();
        }

        /// <summary>
        /// Acts on the first render and then only on a change of TrackEnable, so HandleClick is never
        /// subscribed twice.
        /// </summary>
        private void RenderUI() {
            if (canvasGroup == null || oldEnableState == TrackEnable)
                return;
            
            if (TrackEnable) {
                canvasGroup.alpha = SOLID_ALPHA;
                vrInteractiveItem.SetDisableShowReticle(false);
                vrInteractiveItem.OnClick += HandleClick;
            } else {
                canvasGroup.alpha = TRANSPARANT_ALPHA;
                vrInteractiveItem.SetDisableShowReticle(true);
                vrInteractiveItem.OnClick -= HandleClick;
            }

            oldEnableState = TrackEnable;
        }
    }
}
