/*
 * Enters lock mode when clicked. The click records an analytics event, sets IsLockMode, moves the
 * trigger and video controller transforms under the camera transform and calls
 * DeactivateControllerUI. The camera transform arrives through gvrMainCameraRectTransform from
 * other code and must be set before Start, which throws otherwise; the serialized references are
 * checked earlier, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.i18n;

namespace VRPlayer.GUIs {
    public class LockButton: MonoBehaviour {
        
        public VideoPlayController videoController;
        public Transform triggerRectTransform;
        public Transform videoControllerRectTransform;

        private VRVideoGUIInteractiveItem vrInteractiveItem;
        private Text loclText;

        /// <summary>
        /// An auto-property that Unity does not serialize, so it is assigned at runtime. That is
        /// why its null check sits in Start rather than in Awake.
        /// </summary>
        public Transform gvrMainCameraRectTransform { get; set; }
        public bool IsLockMode { get; set; }
        public bool IsClickExitLockMode { get; set; }

        void Awake () {
            if (videoController == null) {
                throw new MissingComponentException ("VideoPlayController not attached!");
            }

            if (triggerRectTransform == null) {
                throw new MissingComponentException ("TriggerRectTransform not attached!");
            }

            if (videoControllerRectTransform == null) {
                throw new MissingComponentException ("VideoControllerRectTransform not attached!");
            }
        }

        // Use this for initialization
        void Start () {
            if (gvrMainCameraRectTransform == null) {
                throw new MissingComponentException ("GvrMainCameraRectTransform not attached!");
            }

            loclText = this.GetComponentInChildren<Text> ();
            loclText.text = Translation.GetLanguage ("SETTING_LOCK");
        }

        private void OnEnable () {
            vrInteractiveItem = this.GetComponent<VRVideoGUIInteractiveItem> ();
            vrInteractiveItem.OnClick += HandleClick;
        }

        private void HandleClick () {
            PluginUtils.Umeng.Event ("unity_lock_mode");
            this.IsLockMode = true;

            // This SetParent keeps the world pose, and the following lines set world-space
            // position and rotation. Both transforms therefore end at the world origin with no
            // rotation, and as children of the camera they follow it from then on.
            triggerRectTransform.SetParent (this.gvrMainCameraRectTransform);
            triggerRectTransform.transform.position = new Vector3 (0, 0, 0);
            triggerRectTransform.transform.rotation = Quaternion.identity;
            
            videoControllerRectTransform.SetParent (this.gvrMainCameraRectTransform);
            videoControllerRectTransform.transform.position = new Vector3 (0, 0, 0);
            videoControllerRectTransform.transform.rotation = Quaternion.identity;
            
            this.videoController.DeactivateControllerUI(true);
        }

        private void OnDisable () {
            vrInteractiveItem.OnClick -= HandleClick;
        }
    }
}
