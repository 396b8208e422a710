/*
 * Clicking this button reveals the novice help and lock mode buttons; this code never hides them
 * again. The click handler exists only while the component is enabled: it is attached in OnEnable
 * and removed in OnDisable. Awake throws if either target object is not assigned.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.GUIs {
    public class SettingButton: MonoBehaviour {

        public GameObject noviceHelpButton;
        public GameObject lockModeButton;
        
        VRVideoGUIInteractiveItem vrInteractiveItem;

        void Awake () {
            if (noviceHelpButton == null) {
                throw new MissingComponentException ("Novice Help Button not attached!");
            }

            if (lockModeButton == null) {
                throw new MissingComponentException ("LockModeButton Button not attached!");
            }
        }

        private void OnEnable () {
            vrInteractiveItem = this.GetComponent<VRVideoGUIInteractiveItem> ();
            vrInteractiveItem.OnClick += HandleClick;
        }

        private void HandleClick () {
            noviceHelpButton.SetActive (true);
            lockModeButton.SetActive (true);
        }

        private void OnDisable () {
            vrInteractiveItem.OnClick -= HandleClick;
        }
    }
}
