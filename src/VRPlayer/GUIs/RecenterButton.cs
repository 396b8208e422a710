using UnityEngine;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs {
    /// <summary>
    /// Shows the recenter UI; its RecenterController counts down, recentres the video and hides
    /// itself again.
    /// </summary>
    [RequireComponent(typeof(VRVideoGUIInteractiveItem))]
    public class RecenterButton: MonoBehaviour {

        private VRVideoGUIInteractiveItem vrInteractiveItem;

        /// <summary>
        /// The object holding the RecenterController. Set by BaseScene rather than the inspector,
        /// so it is checked in Start instead of Awake.
        /// </summary>
        public GameObject gvrRecenterController { get; set; }

        void Start () {
            if (gvrRecenterController == null) {
                throw new MissingComponentException ("GvrRecenterController not attached!");
            }
        }

        private void OnEnable () {
            vrInteractiveItem = this.GetComponent<VRVideoGUIInteractiveItem> ();
            vrInteractiveItem.OnClick += HandleClick;
        }

        private void HandleClick () {
            PluginUtils.Umeng.Event ("unity_player_recenter");
            // Enabling starts the countdown; a click while it runs changes nothing.
            gvrRecenterController.SetActive (true);
        }

        private void OnDisable () {
            vrInteractiveItem.OnClick -= HandleClick;
        }
    }
}
