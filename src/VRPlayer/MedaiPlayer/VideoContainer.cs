/*
 * Keeps the video surface and its UI trigger holder turned toward where the user looks, and fades
 * in a hint to re-center. Rotate runs on each VR input click: it compares the camera's quaternion
 * components with the ones saved at the last turn, and by render type it recenters the headset or
 * turns the video to the camera's yaw, pitch or both. The three render types "mono", "stereo_sbs"
 * and "stereo_ou" use absolute and larger thresholds, while other types follow smaller changes.
 * ShowHideHint uses the same tests, ForceRotate turns the video unconditionally, and lock mode
 * stops all three.
 */
namespace VRPlayer.MedaiPlayer
{
	using GUIs;
	using Scenes;
	using UnityEngine;
	using UnityEngine.UI;
	using Utils;
	using VRStandardAssets.Utils;

	public class VideoContainer : MonoBehaviour
	{
	    
        /// <summary>
        /// Compared with the absolute y of the camera's quaternion, which is not an angle: for a
        /// pure yaw, y = sin(yaw/2), so 0.26 is reached near 30 degrees.
        /// </summary>
        private const float RENCENTER_STATIC_THRESHOLD_Y = 0.26f;
        /// <summary>
        /// Change in quaternion x at which a video of the three named types follows the pitch; 0.24
        /// is about 28 degrees for a pure pitch.
        /// </summary>
        private const float RENCENTER_STATIC_THRESHOLD_X = 0.24f; 
        /// <summary>
        /// This constant and the next apply to the other render types: a change of 0.1 in x or y is
        /// about 11.5 degrees.
        /// </summary>
        private const float CONTROLLER_ROTATE_THRESHOLD_X = 0.1f;
        private const float CONTROLLER_ROTATE_THRESHOLD_Y = 0.1f;
        /// <summary>
        /// Both properties are set from outside, and Start throws if either is still null.
        /// </summary>
        public GvrViewer gvrViewer { get; set; }
        public Text gvrRepositionHintPanel { get; set; }

		public VideoPlayScene videoPlayScene;
        public GameObject videoUITriggerHolder;
        public VideoPlayController videoController;
        public LockButton lockButton;

        /// <summary>
        /// Quaternion components saved at the last turn; ShouldRotateX and ShouldRotateY measure
        /// the change from them.
        /// </summary>
        private float lastCameraRotationX;
        private float lastCameraRotationY;

	    private Text usedRepositionHintPanel;
	    /// <summary>
	    /// Step passed to ChangeTextAlpha on each call while the hint should show and its alpha is
	    /// below 1.
	    /// </summary>
	    private float hintPopupSpeed = 0.1f;

        private void Awake()
		{
            if (this.videoUITriggerHolder == null)
            {
                throw new MissingComponentException("VideoUITriggerHolder not attached!");
            }

            this.videoUITriggerHolder.SetActive(true);

			if(this.videoPlayScene == null)
			{
				throw new MissingComponentException("VideoPlayScene not attached!");
			}

			if(videoController == null)
			{
				throw new MissingComponentException("VideoController not attached!");
			}

            if (lockButton == null)
			{
				throw new MissingComponentException("lockButton not attached!");
			}
		}

        /// <summary>
        /// UsedVRInput can still be null here; Start subscribes again.
        /// </summary>
        private void OnEnable()
        {
            if (videoPlayScene.UsedVRInput != null)
            {
                videoPlayScene.UsedVRInput.OnClick += this.Rotate;
            }
        }

        private void OnDisable()
        {
            if (videoPlayScene.UsedVRInput != null)
            {
                videoPlayScene.UsedVRInput.OnClick -= this.Rotate;
            }
        }

        private void Start()
        {
            if (gvrViewer == null)
            {
                throw new MissingComponentException("GVR Viewer not attached!");
            }

            if (gvrRepositionHintPanel == null)
            {
                throw new MissingComponentException("GVR Reposition Hint Text not attached!");
            }


            lastCameraRotationX = CameraRotationX;
            lastCameraRotationY = CameraRotationY;
            usedRepositionHintPanel = gvrRepositionHintPanel;
            
            // OnEnable may have subscribed already; this keeps one subscription.
            if (videoPlayScene.UsedVRInput != null)
            {
                videoPlayScene.UsedVRInput.OnClick -= this.Rotate;
                videoPlayScene.UsedVRInput.OnClick += this.Rotate;
            }
        }

        /// <summary>
        /// Fades the hint in while a recenter or pitch turn is due for the three named render
        /// types, and hides it at once otherwise.
        /// </summary>
        private void ShowHideHint()
        {
            if (lockButton.IsLockMode)
                return;

            DataModels.BaseVideoMedia video = videoController.CurrentVideo;

            bool shouldRecenter = ShouldRecenter();
            bool shouldRotateX = ShouldRotateX();

            if ((shouldRecenter || shouldRotateX) &&
                (video.RenderType == "mono" || video.RenderType == "stereo_sbs" || video.RenderType == "stereo_ou"))
            {
                if (usedRepositionHintPanel.color.a < 1.0f)
                   UIUtils.ChangeTextAlpha(usedRepositionHintPanel, hintPopupSpeed);
            }
            else
            {
                if (usedRepositionHintPanel.color.a > 0.0f)
                    UIUtils.SetTextAlpha(usedRepositionHintPanel, 0.0f);
            }

        }

        /// <summary>
        /// Uses the absolute yaw component, not the change since the last turn. E.g. y = 0.3 for a
        /// mono video is at least 0.26, so the video is recentered.
        /// </summary>
        private bool ShouldRecenter()
        {
            DataModels.BaseVideoMedia currentVideo = videoController.CurrentVideo;

            if (Mathf.Abs(this.CameraRotationY) >= RENCENTER_STATIC_THRESHOLD_Y)
            {
                if (currentVideo.RenderType == "mono" ||
                    currentVideo.RenderType == "stereo_sbs" ||
                    currentVideo.RenderType == "stereo_ou")
                {
                    return true;
                }
            }

                return false;
        }

        /// <summary>
        /// Only for render types other than the three named ones; an object under the gaze that is
        /// not a VRVideoGUIInteractiveItem allows the turn.
        /// </summary>
        private bool ShouldRotateY()
        {
            float offsetY = Mathf.Abs(this.CameraRotationY - lastCameraRotationY);
            VRVideoGUIInteractiveItem currChoice = videoPlayScene.UsedVREyeRaycaster.CurrentInteractible as VRVideoGUIInteractiveItem;
            DataModels.BaseVideoMedia currentVideo = videoController.CurrentVideo;

            if (offsetY >= CONTROLLER_ROTATE_THRESHOLD_Y)
            {
                if (currentVideo.RenderType != "mono" &&
                    currentVideo.RenderType != "stereo_sbs" &&
                    currentVideo.RenderType != "stereo_ou")
                {
                    if (currChoice == null || currChoice.CanRotateYWhenGazing)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// E.g. x moves from 0.05 to 0.2, a change of 0.15: a video of another render type follows,
        /// because 0.15 is at least 0.1, but a mono video does not, because 0.15 is below 0.24.
        /// </summary>
        private bool ShouldRotateX()
        {
            float offsetX = Mathf.Abs(this.CameraRotationX - lastCameraRotationX);
            DataModels.BaseVideoMedia currentVideo = videoController.CurrentVideo;
            VRVideoGUIInteractiveItem currChoice = videoPlayScene.UsedVREyeRaycaster.CurrentInteractible as VRVideoGUIInteractiveItem;

            if (offsetX >= CONTROLLER_ROTATE_THRESHOLD_X)
            {
                if (currentVideo.RenderType != "mono" &&
                currentVideo.RenderType != "stereo_sbs" &&
                currentVideo.RenderType != "stereo_ou")
                {
                    if (currChoice == null || currChoice.CanRotateXWhenGazing)
                        return true;
                }
            }

            if (offsetX >= RENCENTER_STATIC_THRESHOLD_X)
            {
                if (currentVideo.RenderType == "mono" ||
                    currentVideo.RenderType == "stereo_sbs" ||
                    currentVideo.RenderType == "stereo_ou")
                {
                    if (currChoice == null || currChoice.CanRotateXWhenGazing)
                        return true;
                }
            }

            return false;
        }

		public void Recenter()
		{
            this.gvrViewer.Recenter();
		}

        /// <summary>
        /// 强制视频画面顺着摄像机的方向旋转
        /// </summary>
        /// <param name="anglesX">x轴上的偏移角度差</param>
        public void ForceRotate(int anglesX = 0)
        {
            if (lockButton.IsLockMode)
                return;
            Vector3 v3Angle = new Vector3(0, 0, 0);
            v3Angle.y = CameraEulerAnglesY;
            v3Angle.x = CameraEulerAnglesX - anglesX;
            transform.rotation = Quaternion.Euler(v3Angle);
            videoUITriggerHolder.transform.rotation = Quaternion.Euler(v3Angle);
            lastCameraRotationY = CameraRotationY;
            lastCameraRotationX = CameraRotationX;
        }
        public void Rotate()
        {
            if (lockButton.IsLockMode)
                return;
            
            // The video keeps the angles it does not turn by.
            Vector3 v3Angle = transform.eulerAngles;

            bool shouldRecenter = ShouldRecenter();
            bool shouldRotateY = ShouldRotateY();
            bool shouldRotateX = ShouldRotateX();

            if (shouldRecenter)
            {
                // The head turns back to yaw 0, and the video with it.
                Recenter();
                v3Angle.y = 0;
            }
            if (shouldRotateY)
            {
                // only rotate video for vr mode
                v3Angle.y = CameraEulerAnglesY;
            }
            if (shouldRotateX)
            {
                v3Angle.x = CameraEulerAnglesX;
            }
            
            // The baseline is saved only when something turned, so small movements add up until a
            // threshold is crossed. E.g. three changes of 0.04 in y trigger on the third click for
            // other render types.
            if (shouldRotateY || shouldRotateX || shouldRecenter)
            {
                transform.rotation = Quaternion.Euler(v3Angle);
                videoUITriggerHolder.transform.rotation = Quaternion.Euler(v3Angle);

                lastCameraRotationY = CameraRotationY;
                lastCameraRotationX = CameraRotationX;
            }
        }

        /// <summary>
        /// Gives 0 when there is no camera; the other camera getters read UsedCamera without that
        /// check.
        /// </summary>
        public float CameraRotationX
        {
            get
            {
                if (videoPlayScene.UsedCamera != null)
                {
                    return videoPlayScene.UsedCamera.transform.rotation.x;
                }
                return 0.0f;
            }
        }

        public float LastCameraRotationX
        {
            get
            {
                return this.lastCameraRotationX;
            }
        }

        public float CameraRotationY
        {
            get
            {
                return videoPlayScene.UsedCamera.transform.rotation.y;
            }
        }

        public float LastCameraRotationY
        {
            get
            {
                return this.lastCameraRotationY;
            }
        }


        /// <summary>
        /// Unity Euler angles, in degrees from 0 to 360.
        /// </summary>
        public float CameraEulerAnglesX
        {
            get
            {
                return videoPlayScene.UsedCamera.transform.eulerAngles.x;
            }
        }

        public float CameraEulerAnglesY
        {
            get
            {
                return videoPlayScene.UsedCamera.transform.eulerAngles.y;
            }
        }
	}
}
