/*
 * Links the track button, the video controller and the extend panel. Update sets the button's
 * TrackEnable every frame from IsVideoHasTracks. ToggleTrackFunction, called from the button's
 * click, opens the panel in track mode and calls DeactivateControllerUI; it does nothing when
 * there is no choice of tracks.
 */
using UnityEngine;
using VRPlayer.DataModels;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.MedaiPlayer {
    public class TrackController: MonoBehaviour {

        public VRPlayer.GUIs.TrackButton trackButton;
        public VideoPlayController videoPlayController;
        public VRPlayer.GUIs.VideoExtendPanelUI extendPanelUI;
		
		void Awake () {
            if (trackButton == null) {
                throw new MissingComponentException ("Track Button not attached!");
            }

			if (videoPlayController == null) {
                throw new MissingComponentException ("Video Play Controller not attached!");
            }

			if (extendPanelUI == null) {
                throw new MissingComponentException ("Extend Panel UI not attached!");
            }
		}

		public void ToggleTrackFunction () {
            if (IsVideoHasTracks()) {
                extendPanelUI.gameObject.SetActive (true);
                extendPanelUI.initTrackTitle ();
                this.videoPlayController.DeactivateControllerUI (true);    
            }
		}

        public void Update () {  
            trackButton.TrackEnable = IsVideoHasTracks();
        }

        /// <summary>
        /// True only with more than one audio track. A null video, a null track array or a single
        /// track gives false; two tracks give true.
        /// </summary>
        public bool IsVideoHasTracks () {
            if (videoPlayController.CurrentVideo != null) {
                var audioTrack = videoPlayController.CurrentVideo.AudioTracks;
                return audioTrack != null && audioTrack.Length > 1;
            }
            return false;
        }
    }
}
