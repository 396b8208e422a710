/*
 * Lets the viewer leave lock mode by looking down: while the lock button reports lock mode, Update
 * reads the scene camera's rotation each frame, shows a hint past one threshold and unlocks past a
 * higher one. Unlocking detaches the trigger and video controller UI to the world origin, turns
 * the video container and shows the controller UI again.
 */
using UnityEngine;
using VRPlayer.MedaiPlayer;
using VRStandardAssets.Utils;
using VRPlayer.GUIs;
using VRPlayer.Utils;
using VRPlayer.i18n;

namespace VRPlayer.Scenes
{
    public class UnLockController : MonoBehaviour
    {
        private VideoPlayScene videoPlayScene;

        public GameObject unlockHint;
        public Transform triggerRectTransform;
        public Transform videoControllerRectTransform;

        public VideoPlayController videoController;
        public VideoContainer videoContainer;
        public LockButton lockButton;

        private void Awake()
        {
            if(unlockHint == null) {
                throw new MissingComponentException("VideoPlayScene not attached!");
            }

            if(videoContainer == null) {
                throw new MissingComponentException("VideoContainer not attached!");
            }

            if(triggerRectTransform == null) {
                throw new MissingComponentException("TriggerRectTransform not attached!");
            }

            if(videoControllerRectTransform == null) {
                throw new MissingComponentException("VideoControllerRectTransform not attached!");
            }

            if(videoController == null) {
                throw new MissingComponentException("VideoPlayController not attached!");
            }

            if(lockButton == null) {
                throw new MissingComponentException("LockButton not attached!");
            }
        }

        private void Start()
        {
            // The VideoPlayScene must be on the same GameObject; Start runs before the first
            // Update, so the field is set by the time it is read.
            this.videoPlayScene = this.GetComponent <VideoPlayScene >( );
        }


        public void Update()
        {
            if(!lockButton.IsLockMode) {
                return;
            }

            Transform cameraTransform = videoPlayScene.UsedCamera.transform;

            // rotation.x is the quaternion's x component, not degrees: for a pure downward pitch,
            // 0.2 is about 23 degrees and 0.33 about 38.5 degrees.
            if(cameraTransform.rotation.x >= 0.2f) {
                unlockHint.SetActive(true);
            } else {
                unlockHint.SetActive(false);
            }

            if(cameraTransform.rotation.x >= 0.33f) {
                UnLock();
            }
        }

        public void UnLock()
        {
            PluginUtils.Umeng.Event("unity_unlock_mode");
            // Cleared first, so Update returns early from the next frame on and UnLock is not
            // repeated.
            lockButton.IsLockMode = false;

            triggerRectTransform.SetParent(null);
            triggerRectTransform.transform.position = new Vector3(0, 0, 0); 
            triggerRectTransform.transform.rotation = new Quaternion();

            videoControllerRectTransform.SetParent(null);
            videoControllerRectTransform.transform.position = new Vector3(0, 0, 0);
            videoControllerRectTransform.transform.rotation = new Quaternion();

            videoContainer.ForceRotate(40);
            videoController.ActivateControllerUI(true);
            unlockHint.SetActive(false);
        }
    }
}
