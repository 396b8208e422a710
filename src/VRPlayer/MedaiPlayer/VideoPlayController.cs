/*
 * Plays the current video inside the VR scene. It loads the video into a PlayCtrl player, turns on
 * the one renderer object that matches the video's RenderType, and keeps the on-screen controls in
 * step with the player state on every frame. Awake checks the inspector links and picks the GVR
 * stereo renderers. Start plays the video and restores the saved screen distance. Update then
 * handles the end of playback, auto-hiding of the controls, touchpad swipes that move the screen
 * or seek, the gaze reticle, and reloads when the chosen definition changes. Clicks from the
 * scene's VR input toggle the controller UI through fades that share one in-progress flag.
 * Stopping reports play statistics, may send metadata once per Play, and stores the last watched
 * position, which the player's ready event uses to resume.
 */
using Fabric.Answers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using VRPlayer.DataModels;
using VRPlayer.GUIs;
using VRPlayer.Constants;
using VRPlayer.Scenes;
using VRPlayer.Utils;
using VRStandardAssets.Utils;
using System.Collections;
using System.Collections.Generic;
namespace VRPlayer.MedaiPlayer
{
    public class VideoPlayController : MonoBehaviour
    {
        #region Properties
        /// <summary>
        /// Maximum length passed to the title abbreviation in SetVideoTitle.
        /// </summary>
        private const int VIDEO_TITLE_LENGTH = 19;
        /// <summary>
        /// Alpha added or removed per frame by the fade coroutines, so a full fade takes about ten
        /// frames.
        /// </summary>
        private const float UI_ALPHA_CHANGE_SPEED = 0.1f;
        /// <summary>
        /// Lower bound for the renderer's local z offset. Swipes and adjustVideoRenderTranslate map
        /// into the range between this value and MAX_VIDEO_RENDERER_TRANSLATE.
        /// </summary>
        public const float MIN_VIDEO_RENDERER_TRANSLATE = -0.4f;
        public const float MAX_VIDEO_RENDERER_TRANSLATE = 7f;
        /// <summary>
        /// Z step applied on each Update frame while a vertical swipe exceeds
        /// MOVE_SCREEN_THRESHOLD.
        /// </summary>
        private const float TRANSLATE_RENDER_VALUE = 0.08f;
        /// <summary>
        /// Finger movement above this value on the y axis moves the screen. The same limit on
        /// MaxVerticalMovement stops a click from toggling the controller UI.
        /// </summary>
        private const int MOVE_SCREEN_THRESHOLD = 150;
        /// <summary>
        /// Finger movement above this value on the x axis seeks. The same limit on
        /// MaxHorizontalMovement stops a click from toggling the controller UI.
        /// </summary>
        private const int REWIND_THRESHOLD = 80;
        private const float TALRIRIX_MOVE_SCREEN_THRESHOLD = 0.1f;
        private const float TALRIRIX_REWIND_THRESHOLD = 0.3f;
        private const float HVR_REWIND_THRESHOLD = 50.0f;
        private const float HVR_MOVE_SCREEN_THRESHOLD = 50.0f;
        public PlayCtrl mediaPlayCtrl;
        public SubtitleController subtitleCtl;
        public VideoPlayScene videoPlayScene;
        public UnLockController unLockController;
        public LockButton lockButton;
        public Text videoTitle;
        public VideoPlayButton videoPlayButton;
        public VideoProgressBar videoProgressBar;
        public VideoProjectionPanel videoProjectionPanel;
        public VideoStereoPanel videoStereoPanel;
        public VideoDefinitionButton videoLDButton;
        public VideoDefinitionButton videoSDButton;
        public VideoDefinitionButton videoHDButton;
        public VideoDefinitionButton videoFHDButton;
        public VideoDefinitionButton video4KButton;
        public VideoProjectionButton video2DButton;
        public VideoProjectionButton video180Button;
        public VideoProjectionButton video360Button;
        public VideoStereoButton videoNormalButton;
        public VideoStereoButton videoLeftRightButton;
        public VideoStereoButton videoUpDownButton;
        /// <summary>
        /// Seconds counted by Timing while the player is PLAYING. Stop reports this count as
        /// totalTime for the media type in use.
        /// </summary>
        private long calculateTotalPlayTime = 0;

        //used for videoCtrl Interact
        private bool controllerUITransition = false;
        public GameObject videoRenderer; //renderer for show movie
        public GameObject monoRenderer; //renderer for no stereo movie
        public GameObject stereoRenderer; //renderer for stereo movie
        public GameObject stereoRendererOU;
        public GameObject gvrStereoRenderer; //gvrRenderer for stereo movie
        public GameObject gvrStereoRendererOU;
        /// <summary>
        /// The used* renderer fields are what RenderUI maps and toggles. Awake points each of them
        /// at its GVR counterpart.
        /// </summary>
        private GameObject usedStereoRenderer;
        private GameObject usedStereoRendererOU;
        public GameObject panoramicRenderer; //renderer for panoramic movie
        public GameObject panoramicStereoRenderer; //renderer for panoramic stereo movie
        public GameObject panoramicStereoRendererSBS; //renderer for panoramic stereo movie
        public GameObject gvrPanoramicStereoRenderer; //panoramic renderer for stereo movie
        public GameObject gvrPanoramicStereoRendererSBS;
        private GameObject usedPanoramicStereoRenderer;
        private GameObject usedPanoramicStereoRendererSBS;
        public GameObject oneEightyRenderer; //renderer for oneEighty movie
        public GameObject oneEightyStereoRenderer; //renderer for oneEighty stereo movie
        public GameObject oneEightyStereoRendererOU;
        public GameObject gvrOneEightyStereoRenderer; //oneEighty renderer for stereo movie
        public GameObject gvrOneEightyStereoRendererOU;
        private GameObject usedOneEightyStereoRenderer;
        private GameObject usedOneEightyStereoRendererOU;

        /// <summary>
        /// Auto-property, so Unity does not serialize it from the inspector. Code must assign it
        /// before Start runs, or Start throws.
        /// </summary>
        public GameObject gvrReticleImage { get; set; }
        public GameObject dummyScreen;
        public Text videoDefinitionButton;
        /// <summary>
        /// Time.time of the last swipe seek. Update uses it to keep seeks at least 0.2 s apart, and
        /// resets it to -1000 when no swipe is active so that the first seek of a new swipe passes
        /// at once.
        /// </summary>
        private float lastFastForwardSeekTime;
        /// <summary>
        /// Start time of the current swipe gesture. A negative value means no gesture has started,
        /// so the next seek reads the player position as its base.
        /// </summary>
        private float firstFastForwardSeekTime;
        /// <summary>
        /// Accumulated seek target in milliseconds for the current gesture. Consecutive seeks build
        /// on this target instead of re-reading the player position.
        /// </summary>
        private int expectedFastForwardTime;
        /// <summary>
        /// Current local position of videoRenderer. Only z changes, and its value is saved under
        /// VIDEO_RENDERER_TRANSLATE.
        /// </summary>
        private Vector3 videoRendererTranslate;
        /// <summary>
        /// Reticle shown while the eye raycaster points at an interactive item. Set from
        /// gvrReticleImage in Start.
        /// </summary>
        private GameObject usedReticleImage;

        public GameObject vrControllerUI;
        public GameObject vrBackgroundUI;
        public GameObject extendPanel;
        public GameObject recenterButton;
        /// <summary>
        /// Keeps UploadMetadata to at most one send per Play. Play resets it to false.
        /// </summary>
        private bool isMetadataUploaded = false;
        /// <summary>
        /// Render type the played-seconds counter belongs to. When CurrentVideo.RenderType differs,
        /// Update restarts the count.
        /// </summary>
        private string lastRenderType;
        /// <summary>
        /// Seconds of frame time summed in Update since Play or since the last render-type change.
        /// It drives the metadata thresholds and the reported played seconds and percentage.
        /// </summary>
        private double playedSecondsInLastRenderType;
        /// <summary>
        /// Definition that was in use when playback was last loaded. Update compares it with the
        /// current source quality to detect a switch and reload.
        /// </summary>
        private VideoDefinitionType lastDefinitionType;

        // Metadata reported after playing video at least 60% or 60 seconds.
        private double validAbsolutePlayedSeconds = 60;
        /// <summary>
        /// A fraction, not a percent: 0.6 is multiplied by the duration in seconds.
        /// </summary>
        private double validPercentagePlayedSeconds = 0.6;
        private BaseVideoMedia currentVideo = null;

        private MediaType CurrentCategory
        {
            // Falls back to LOCAL_VIDEO when no VideoSourceWrapper instance exists, so Stop's
            // is_airplay flag is false in that case.
            get
            {
                if (VideoSourceWrapper.Instance == null)
                {
                    return MediaType.LOCAL_VIDEO;
                }
                else
                {
                    return VideoSourceWrapper.Instance.GetCurrentCategory();
                }
            }
        }
        #endregion

        #region Awake
        /// <summary>
        /// Checks every required inspector link and throws MissingComponentException for the first
        /// one that is missing. This stops the component before OnEnable, Start or Update can
        /// dereference a null link.
        /// </summary>
        void Awake()
        {
            if (extendPanel == null)
            {
                throw new MissingComponentException("ExtendPanel not attached!");
            }

            if (lockButton == null)
            {
                throw new MissingComponentException("LockButton not attached!");
            }

            if (videoDefinitionButton == null)
            {
                throw new MissingComponentException("DefinitionButton not attached!");
            }

            if (mediaPlayCtrl == null)
            {
                throw new MissingComponentException("MediaPlayerCtrl not attached!");
            }

            if (videoTitle == null)
            {
                throw new MissingComponentException("Video title text not attached!");
            }

			if (vrControllerUI == null)
			{
				throw new MissingComponentException("Video Controller UI not attached!");
			}

            if (vrBackgroundUI == null)
            {
                throw new MissingComponentException("Background UI not attached!");
            }

			if (videoPlayScene == null)
			{
				throw new MissingComponentException("VideoPlayScene not attached!");
			}

			if (unLockController == null)
			{
				throw new MissingComponentException("UnLockController not attached!");
			}

			if (videoRenderer == null)
            {
                throw new MissingComponentException("Video Renderer not attached!");
            }
            if (monoRenderer == null)
            {
                throw new MissingComponentException("MonoRenderer not attached!");
            }

            if (panoramicRenderer == null)
            {
                throw new MissingComponentException("PanoramicRenderer not attached!");
            }

            if (oneEightyRenderer == null)
            {
                throw new MissingComponentException("OneEightyRenderer not attached!");
            }

            if (videoPlayButton == null)
            {
                throw new MissingComponentException("VideoPlayButton not attached!");
            }

            if (videoProgressBar == null)
            {
                throw new MissingComponentException("VideoProgressBar not attached!");
            }

            if (videoLDButton == null)
            {
                throw new MissingComponentException("videoLDButton not attached!");
            }

            if (videoSDButton == null)
            {
                throw new MissingComponentException("videoSDButton not attached!");
            }

            if (videoHDButton == null)
            {
                throw new MissingComponentException("videoHDButton not attached!");
            }

            if (videoFHDButton == null)
            {
                throw new MissingComponentException("videoFHDButton not attached!");
            }

            if (video4KButton == null)
            {
                throw new MissingComponentException("video4KButton not attached!");
            }

            if (video2DButton == null)
            {
                throw new MissingComponentException("Video2DButton not attached!");
            }

            if (video180Button == null)
            {
                throw new MissingComponentException("Video180Button not attached!");
            }

            if (video360Button == null)
            {
                throw new MissingComponentException("Video360Button not attached!");
            }

            if (videoNormalButton == null)
            {
                throw new MissingComponentException("VideoNormalButton not attached!");
            }

            if (videoLeftRightButton == null)
            {
                throw new MissingComponentException("VideoLeftRightButton not attached!");
            }

            if (videoUpDownButton == null)
            {
                throw new MissingComponentException("VideoUpDownButton not attached!");
            }

            if (videoProjectionPanel == null)
            {
                throw new MissingComponentException("VideoProjectionPanel not attached!");
            }

            if (videoStereoPanel == null)
            {
                throw new MissingComponentException("VideoStereoPanel not attached!");
            }

            if (recenterButton == null)
            {
                throw new MissingComponentException("Recenter not attached!");
            }

            if (gvrStereoRenderer == null)
            {
                throw new MissingComponentException("GVR StereoRenderer not attached!");
            }

            if (gvrStereoRendererOU == null)
            {
                throw new MissingComponentException("GVR StereoRenderer OU not attached!");
            }

            if (gvrOneEightyStereoRenderer == null)
            {
                throw new MissingComponentException("GVR OneEightyStereoRenderer not attached!");
            }

            if (gvrOneEightyStereoRendererOU == null)
            {
                throw new MissingComponentException("GVR OneEightyStereoRenderer OU not attached!");
            }

            if (gvrPanoramicStereoRenderer == null)
            {
                throw new MissingComponentException("GVR PanoramicStereoRenderer not attached!");
            }

            if (gvrPanoramicStereoRendererSBS == null)
            {
                throw new MissingComponentException("GVR PanoramicStereoRenderer SBS not attached!");
            }

            // The GVR renderers are the ones RenderUI switches, because its map and its array read
            // only these used* fields.
            usedStereoRenderer = gvrStereoRenderer;
            usedStereoRendererOU = gvrStereoRendererOU;
            usedOneEightyStereoRenderer = gvrOneEightyStereoRenderer;
            usedOneEightyStereoRendererOU = gvrOneEightyStereoRendererOU;
            usedPanoramicStereoRenderer = gvrPanoramicStereoRenderer;
            usedPanoramicStereoRendererSBS = gvrPanoramicStereoRendererSBS;
        }
        #endregion

        #region current video
        /// <summary>
        /// Refreshes the cached video from the wrapper. Call this when the wrapper's current video
        /// changes, because the CurrentVideo getter only refetches while the cache is null.
        /// </summary>
        public void UpdateCurrentVideo()
        {
            currentVideo = VideoSourceWrapper.Instance.GetCurrentVideoMedia();
        }

        public BaseVideoMedia CurrentVideo
        {
            // Fetches lazily: while the cache is null, each read asks the wrapper again, so a null
            // result is retried on the next access.
            get
            {
                if (currentVideo == null)
                {
                    currentVideo = VideoSourceWrapper.Instance.GetCurrentVideoMedia();
                }
                return currentVideo;
            }
            set
            {
                currentVideo = value;
            }
        }
        #endregion

        #region vrControllerUI
        /// <summary>
        /// Waits for any running fade to finish, then takes the shared flag. Both canvases are made
        /// active at alpha 0 and raised together once per frame. The final assignment sets both to
        /// exactly 1, since repeated float steps of 0.1 may not land on 1.
        /// </summary>
        private IEnumerator FadeInControllerUI()
        {
            while (controllerUITransition)
            {
                yield return null;
            }
            controllerUITransition = true;
            vrControllerUI.SetActive(true);
            vrBackgroundUI.SetActive(true);
            vrControllerUI.GetComponent<CanvasGroup>().alpha = 0.0f;
            vrBackgroundUI.GetComponent<CanvasGroup>().alpha = 0.0f;
            while (vrControllerUI.GetComponent<CanvasGroup>().alpha < 1.0f)
            {
                vrControllerUI.GetComponent<CanvasGroup>().alpha += UI_ALPHA_CHANGE_SPEED;
                vrBackgroundUI.GetComponent<CanvasGroup>().alpha += UI_ALPHA_CHANGE_SPEED;
                yield return null;
            }
            vrControllerUI.GetComponent<CanvasGroup>().alpha = 1.0f;
            vrBackgroundUI.GetComponent<CanvasGroup>().alpha = 1.0f;
            controllerUITransition = false;
        }

        /// <summary>
        /// Mirrors the fade-in. The reticle is hidden first, both alphas fall once per frame, and
        /// only after both reach 0 are the objects deactivated. IsControllerUIActive therefore
        /// stays true for the whole fade-out.
        /// </summary>
        private IEnumerator FadeOutControllerUI()
        {
            while (controllerUITransition)
            {
                yield return null;
            }
            controllerUITransition = true;
            if (usedReticleImage != null)
            {
                usedReticleImage.gameObject.SetActive(false);
            }
            while (vrControllerUI.GetComponent<CanvasGroup>().alpha > 0.0f)
            {
                vrControllerUI.GetComponent<CanvasGroup>().alpha -= UI_ALPHA_CHANGE_SPEED;
                vrBackgroundUI.GetComponent<CanvasGroup>().alpha -= UI_ALPHA_CHANGE_SPEED;
                yield return null;
            }
            vrControllerUI.GetComponent<CanvasGroup>().alpha = 0.0f;
            vrBackgroundUI.GetComponent<CanvasGroup>().alpha = 0.0f;
            vrControllerUI.SetActive(false);
            vrBackgroundUI.SetActive(false);
            controllerUITransition = false;
        }

        /// <summary>
        /// Does nothing while the UI is already active. With transition false, the alpha is set to
        /// 1 before activation so the UI never appears at the alpha a fade-out left behind. The
        /// extend panel is closed because HandleClick ignores clicks while that panel is showing.
        /// </summary>
        public void ActivateControllerUI(bool transition)
        {
            if (!IsControllerUIActive())
            {
                if (transition)
                {
                    StartCoroutine(FadeInControllerUI());
                }
                else
                {
                    vrControllerUI.GetComponent<CanvasGroup>().alpha = 1.0f;
                    vrBackgroundUI.GetComponent<CanvasGroup>().alpha = 1.0f;
                    vrControllerUI.SetActive(true);
                    vrBackgroundUI.SetActive(true);
                }
                // Uses the same wrapper whose ShouldDeactivateControllerUI check in Update decides
                // when to hide the UI automatically.
                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
				extendPanel.SetActive (false);
            }
        }

        /// <summary>
        /// Does nothing unless the UI is active. With transition false, the reticle and both
        /// canvases are hidden at once and alpha is reset to 0 for the next activation.
        /// </summary>
        public void DeactivateControllerUI(bool transition)
        {
            if (IsControllerUIActive())
            {
                if (transition)
                {
                    StartCoroutine(FadeOutControllerUI());
                }
                else
                {
                    if (usedReticleImage != null)
                    {
                        usedReticleImage.gameObject.SetActive(false);
                    }
                    vrControllerUI.SetActive(false);
                    vrBackgroundUI.SetActive(false);
                    vrControllerUI.GetComponent<CanvasGroup>().alpha = 0.0f;
                    vrBackgroundUI.GetComponent<CanvasGroup>().alpha = 0.0f;
                }
            }
        }

        public bool IsControllerUITransition()
        {
            return controllerUITransition;
        }

        /// <summary>
        /// Reads activeSelf of the controller UI object. A fade-in sets this immediately when it
        /// starts, and a fade-out clears it only when it ends.
        /// </summary>
        public bool IsControllerUIActive()
        {
            return vrControllerUI.activeSelf;
        }
        #endregion

        #region RenderUI
        public bool IsPaused
        {
            get
            {
                return VideoCurrentState == PlayCtrl.PLAYER_STATE.PAUSED;
            }
        }

        public bool IsEnded
        {
            get
            {
                return VideoCurrentState == PlayCtrl.PLAYER_STATE.END;
            }
        }

        /// <summary>
        /// Runs on every Update frame as well as twice in Play, so it only changes a renderer's
        /// active state when it differs from the target state.
        /// </summary>
        private void RenderUI()
        {
            if (CurrentVideo == null)
            {
                return;
            }

            // Keys are the RenderType strings. A RenderType outside these nine keys makes the
            // indexer below throw KeyNotFoundException.
            Dictionary<string, GameObject> renderMap = new Dictionary<string, GameObject>()
            {
              {"mono", this.monoRenderer},
              {"stereo_sbs", this.usedStereoRenderer},
              {"stereo_ou", this.usedStereoRendererOU},
              {"panoramic", this.panoramicRenderer},
              {"panoramic_stereo_sbs", this.usedPanoramicStereoRendererSBS},
              {"panoramic_stereo_ou", this.usedPanoramicStereoRenderer},
              {"one_eighty", this.oneEightyRenderer},
              {"one_eighty_stereo_sbs", this.usedOneEightyStereoRenderer},
              {"one_eighty_stereo_ou", this.usedOneEightyStereoRendererOU}
            };
            var expectedRenderer = renderMap[CurrentVideo.RenderType];
            // Every mapped renderer is visited. The one matching expectedRenderer is switched on
            // and all others are switched off. For example, "one_eighty" leaves only
            // oneEightyRenderer active.
            GameObject[] renderers = {this.monoRenderer,
                this.usedStereoRenderer, this.usedStereoRendererOU,
                this.panoramicRenderer, this.usedPanoramicStereoRendererSBS, this.usedPanoramicStereoRenderer,
                this.oneEightyRenderer, this.usedOneEightyStereoRenderer, this.usedOneEightyStereoRendererOU};
            System.Array.ForEach(renderers, renderer =>
            {
                if (renderer != null)
                {
                    var shouldActive = renderer == expectedRenderer;
                    if (renderer.activeSelf != shouldActive)
                    {
                        renderer.SetActive(shouldActive);
                    }
                }
            });

            // Each projection, stereo and definition button receives the same value, and its own
            // Props handling decides how it shows that value.
            videoPlayButton.Props = new VideoPlayButton.PropsType(
              VideoCurrentState,
              IsPaused,
              IsEnded
            );
            videoProgressBar.Props = new VideoProgressBar.PropsType(
              VideoCurrentState,
              SeekPosition,
              VideoDuration
            );

            var renderType = CurrentVideo.RenderType;
            video2DButton.Props = new VideoProjectionButton.PropsType(
              renderType
            );
            video180Button.Props = new VideoProjectionButton.PropsType(
              renderType
            );
            video360Button.Props = new VideoProjectionButton.PropsType(
              renderType
            );
            videoNormalButton.Props = new VideoStereoButton.PropsType(
              renderType
            );
            videoLeftRightButton.Props = new VideoStereoButton.PropsType(
              renderType
            );
            videoUpDownButton.Props = new VideoStereoButton.PropsType(
              renderType
            );
            videoProjectionPanel.Props = new VideoProjectionPanel.PropsType(
              renderType
            );
            videoStereoPanel.Props = new VideoStereoPanel.PropsType(
              renderType
            );

            // The definition controls are updated only for featured videos that have a source
            // list. For any other video, videoDefinitionButton keeps whatever active state it
            // already had.
            if (CurrentVideo is FeaturedVideoMedia && ((FeaturedVideoMedia)CurrentVideo).Sources != null)
            {
                var sampleVideo = (FeaturedVideoMedia)CurrentVideo;
                videoDefinitionButton.gameObject.SetActive(true);
                videoDefinitionButton.text = sampleVideo.CurrentSource.Transform();
                videoHDButton.Props = new VideoDefinitionButton.PropsType(
                  sampleVideo.CurrentSource.quality
                );
                videoLDButton.Props = new VideoDefinitionButton.PropsType(
                  sampleVideo.CurrentSource.quality
                );
                videoSDButton.Props = new VideoDefinitionButton.PropsType(
                  sampleVideo.CurrentSource.quality
                );
                videoFHDButton.Props = new VideoDefinitionButton.PropsType(
                  sampleVideo.CurrentSource.quality
                );
                video4KButton.Props = new VideoDefinitionButton.PropsType(
                  sampleVideo.CurrentSource.quality
                );
            }
        }
        #endregion

        #region VREvent
        /// <summary>
        /// Returns false for a click that ends a large swipe, since that swipe already moved the
        /// screen or seeked. For example, a MaxVerticalMovement of -200 has an absolute value above
        /// 150 and blocks the toggle. Otherwise it returns true only when the UI is hidden and no
        /// fade is running.
        /// </summary>
        bool ShouldActivateControllerUI()
        {
            if (Mathf.Abs(videoPlayScene.UsedVRInput.MaxVerticalMovement) > MOVE_SCREEN_THRESHOLD ||
                Mathf.Abs(videoPlayScene.UsedVRInput.MaxHorizontalMovement) > REWIND_THRESHOLD)
            {
                return false;
            }

            if (!IsControllerUIActive() && !controllerUITransition)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same swipe filter as ShouldActivateControllerUI. It also keeps the UI open
        /// while the gaze rests on a VRVideoGUIInteractiveItem whose CanDeactivateWhenGazing is
        /// false.
        /// </summary>
        bool ShouldDeactivateControllerUI()
        {
            if (Mathf.Abs(videoPlayScene.UsedVRInput.MaxVerticalMovement) > MOVE_SCREEN_THRESHOLD ||
                Mathf.Abs(videoPlayScene.UsedVRInput.MaxHorizontalMovement) > REWIND_THRESHOLD)
            {
                return false;
            }
            VRVideoGUIInteractiveItem currentInteractive =
              videoPlayScene.UsedVREyeRaycaster.CurrentInteractible as VRVideoGUIInteractiveItem;

            if (IsControllerUIActive())
            {
                if (currentInteractive == null || currentInteractive.CanDeactivateWhenGazing)
                {
                    if (!controllerUITransition)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        void OnEnable()
        {
            // The scene's VR input may be null, in which case clicks are not handled. The player's
            // ready event is always subscribed.
            if (videoPlayScene.UsedVRInput != null)
            {
                videoPlayScene.UsedVRInput.OnClick += HandleClick;
            }
            mediaPlayCtrl.OnReady += HandleMediaPlayerCtrlReady;
        }

        /// <summary>
        /// The handlers are always removed, as OnEnable adds them again. While a component is being
        /// disabled its enabled flag is already false, so the cleanup below runs only when the
        /// GameObject is deactivated or destroyed.
        /// </summary>
        void OnDisable()
        {
            if (videoPlayScene.UsedVRInput != null)
            {
                videoPlayScene.UsedVRInput.OnClick -= HandleClick;
            }
            mediaPlayCtrl.OnReady -= HandleMediaPlayerCtrlReady;
            if (this.enabled)
            {
                UnLoadStop();
                mediaPlayCtrl.OnVideoFirstFrameReady = null;
                if (VideoSourceWrapper.Instance != null)
                {
                    VideoSourceWrapper.Instance.IntentVideo = null;
                    VideoSourceWrapper.Instance.OutsideChainVideo = null;
                }
            }
            // Sent whether or not the cleanup above ran. SendMessageUpwards calls any method named
            // pauseUnity on this object and its ancestors.
            gameObject.SendMessageUpwards("pauseUnity");
        }

        /// <summary>
        /// In lock mode, the first click hides the controls and sets IsClickExitLockMode, and the
        /// next click unlocks. Outside lock mode, clicks are ignored while NOVICEING is set, during
        /// a fade, or while the extend panel is open. Otherwise they toggle the controller UI.
        /// </summary>
        void HandleClick()
        {
            if (lockButton.IsLockMode)
            {
                if (!lockButton.IsClickExitLockMode)
                {
                    lockButton.IsClickExitLockMode = true;
                    DeactivateControllerUI(true);
                }
                else
                {
                    lockButton.IsClickExitLockMode = false;
                    unLockController.UnLock();
                }
                return;
            }
            if (PlayerPrefs.HasKey("NOVICEING"))
            {
                return;
            }
            if (controllerUITransition)
            {
                return;
            }
			if (extendPanel.activeSelf)
			{
				return;
			}
            if (ShouldActivateControllerUI())
            {
                ActivateControllerUI(true);
            }
            else if (ShouldDeactivateControllerUI())
            {
                DeactivateControllerUI(true);
            }
        }

        /// <summary>
        /// Hides the UI at once, starts playback, then restores the screen distance saved by swipes
        /// or adjustVideoRenderTranslate. It falls back to 3.7 when no value has been saved.
        /// </summary>
        void Start()
        {
            if (gvrReticleImage == null)
            {
                throw new MissingComponentException("GVR Reticle Image not attached!");
            }
            usedReticleImage = gvrReticleImage;

            DeactivateControllerUI(false);
            Play();
            float defaultValue = 3.7f;
            if (PlayerPrefs.HasKey("VIDEO_RENDERER_TRANSLATE"))
            {
                defaultValue = PlayerPrefs.GetFloat("VIDEO_RENDERER_TRANSLATE");
            }
            videoRendererTranslate = new Vector3(0, 0, defaultValue);
            videoRenderer.transform.localPosition = videoRendererTranslate;
            StartCoroutine(Timing());
        }

        /// <summary>
        /// Samples the state once per second of scaled time. The count therefore grows by whole
        /// seconds and can miss part of a second around state changes.
        /// </summary>
        IEnumerator Timing()
        {
            while (true)
            {
                if (VideoCurrentState == PlayCtrl.PLAYER_STATE.PLAYING)
                {
                    calculateTotalPlayTime++;
                }
                yield return new WaitForSeconds(1.0f);
            }
        }

        /// <summary>
        /// Decodes percent-escapes before shortening. For example, "My%20Movie" becomes "My Movie".
        /// </summary>
        private void SetVideoTitle()
        {
            string title = CurrentVideo.Name;

            videoTitle.text = StringUtils.GetTitleAbbreviate(System.Uri.UnescapeDataString(title), VIDEO_TITLE_LENGTH);
        }

        /// <summary>
        /// Positions are in milliseconds. The player resumes only when the saved position is more
        /// than 5 s in and more than 5 s before the end. With a duration of 600000, a LastWatched
        /// of 120000 seeks there, while 3000 or 597000 starts from the beginning.
        /// </summary>
        private void HandleMediaPlayerCtrlReady()
        {
            if (CurrentVideo.LastWatched > 5000 && CurrentVideo.LastWatched < CurrentVideo.Duration - 5000)
            {
                SeekTo(CurrentVideo.LastWatched);
            }
        }

        /// <summary>
        /// Reverses Play's swap: the dummy screen stays up until the player reports its first
        /// frame.
        /// </summary>
        private void HandleMediaPlayerCtrlFirstFrameReady()
        {
            videoRenderer.SetActive(true);
            dummyScreen.SetActive(false);
        }

        /// <summary>
        /// Maps progress linearly onto the z range. For example, 0 gives -0.4, 1 gives 7, and 0.5
        /// gives 7.4 * 0.5 - 0.4 = 3.3. Progress outside 0..1 is not clamped. The value is saved
        /// under the key Start reads.
        /// </summary>
        public void adjustVideoRenderTranslate(float progress)
        {
            float translateZ = (MAX_VIDEO_RENDERER_TRANSLATE - MIN_VIDEO_RENDERER_TRANSLATE)
                * progress + MIN_VIDEO_RENDERER_TRANSLATE;
            videoRendererTranslate = new Vector3(0, 0, translateZ);
            VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
            videoRenderer.transform.localPosition = videoRendererTranslate;
            PlayerPrefs.SetFloat("VIDEO_RENDERER_TRANSLATE", translateZ);
        }

        public void Play()
        {
            // The PlayerPrefs key marks that the first-play event has been sent, so it is sent
            // only once per set of saved preferences.
            if (!PlayerPrefs.HasKey("FIRST_PLAY_VR_VIDEO"))
            {
                PlayerPrefs.SetString("FIRST_PLAY_VR_VIDEO", "FIRST_PLAY_VR_VIDEO");
                PluginUtils.Umeng.Event("unity_first_play_vr_video");
            }

            SetVideoTitle();
            RenderUI();
            // Shows the dummy screen in place of the renderer until
            // HandleMediaPlayerCtrlFirstFrameReady swaps them back.
            videoRenderer.SetActive(false);
            dummyScreen.SetActive(true);
            // The callback is set before Load so that the first-frame notification for this load
            // is not missed.
            mediaPlayCtrl.OnVideoFirstFrameReady = HandleMediaPlayerCtrlFirstFrameReady;
            mediaPlayCtrl.Load(CurrentVideo.Path);
            mediaPlayCtrl.Play();
            // Runs a second time so the controls reflect the player state after Load and Play.
            RenderUI();

            // Records the definition being loaded, so Update's comparison does not reload this
            // same source again.
            if (CurrentVideo is FeaturedVideoMedia)
            {
                lastDefinitionType = ((FeaturedVideoMedia)CurrentVideo).CurrentSource.quality;
            }
            lastRenderType = CurrentVideo.RenderType;
            // Each Play starts a fresh played-seconds count and allows one new metadata upload.
            playedSecondsInLastRenderType = 0;
            isMetadataUploaded = false;
            subtitleCtl.needFixSubtitleIndex = true;
        }

        void Update()
        {
            // This branch runs on every frame while the state is END. UploadMetadata and
            // ActivateControllerUI have their own guards, so repeat calls do nothing. When
            // NOVICEING is set, the video is played again.
            if (VideoCurrentState == PlayCtrl.PLAYER_STATE.END)
            {
                if (lockButton.IsLockMode)
                {
                    lockButton.IsClickExitLockMode = false;
                    unLockController.UnLock();
                }
                UploadMetadata();//总是自动upload
                ActivateControllerUI(true);//最后需要调出操作界面
                if (PlayerPrefs.HasKey("NOVICEING"))
                {
                    Play();
                }
            }
            else
            {
                if (IsControllerUIActive())
                {
                    // Auto-hide happens without a fade and only while the circular progress is in
                    // its NORMAL state. It never happens while NOVICEING is set.
                    if (VideoControllerUIStateWrapper.Instance.ShouldDeactivateControllerUI())
                    {
                        if (videoPlayScene.UsedCircularProgress != null &&
                          videoPlayScene.UsedCircularProgress.CurrentProgressState == RadialProgressBarState.NORMAL)
                        {
                            if (!PlayerPrefs.HasKey("NOVICEING"))
                            {
                                DeactivateControllerUI(false);
                            }
                        }
                    }
                }
            }

            // A held finger outside lock mode moves the screen or seeks. Any other frame resets
            // the seek gesture state in the else branch.
            if (videoPlayScene.UsedVRInput != null && videoPlayScene.UsedVRInput.IsFingerOn && !lockButton.IsLockMode)
            {
                Vector2 fingerMovement = videoPlayScene.UsedVRInput.CurrentFingerMovement;
                // Swiping up moves the screen closer and swiping down moves it away, by 0.08 per
                // frame. The bound is checked before stepping, so z can stop up to one step past
                // it. For example, -0.35 becomes -0.43.
                if (fingerMovement.y > MOVE_SCREEN_THRESHOLD &&
                  videoRendererTranslate.z > MIN_VIDEO_RENDERER_TRANSLATE)
                {
                    videoRendererTranslate += new Vector3(0, 0, -TRANSLATE_RENDER_VALUE);
                    VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
                }

                if (fingerMovement.y < -MOVE_SCREEN_THRESHOLD &&
                  videoRendererTranslate.z < MAX_VIDEO_RENDERER_TRANSLATE)
                {
                    videoRendererTranslate += new Vector3(0, 0, TRANSLATE_RENDER_VALUE);
                    VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
                }

                videoRenderer.transform.localPosition = videoRendererTranslate;
                PlayerPrefs.SetFloat("VIDEO_RENDERER_TRANSLATE", videoRendererTranslate.z);

                // Seeks at most once every 0.2 s while the horizontal movement exceeds 80.
                if (Mathf.Abs(fingerMovement.x) > REWIND_THRESHOLD &&
                  Time.time - lastFastForwardSeekTime > .2f /*gap between two seeking, UI requirement :)*/)
                {
                    float aHorizontalForce = Mathf.Abs(fingerMovement.x);
                    // A stronger swipe gives a longer jump. Below 100 gives 5 s, below 140 gives
                    // 10 s, below 180 gives 20 s, below 220 gives 40 s, below 260 gives 60 s, and
                    // anything else gives 120 s. For example, an x of 150 gives 20000 ms.
                    int timeInMilliSeconds = aHorizontalForce < 100 ? 5000 :
                      aHorizontalForce < 140 ? 10000 :
                      aHorizontalForce < 180 ? 20000 :
                      aHorizontalForce < 220 ? 40000 :
                      aHorizontalForce < 260 ? 60000 : 120000;
                    // A positive x seeks backward and a negative x seeks forward. For example, x =
                    // -120 gives +10000 ms.
                    int seekTimeOffset = timeInMilliSeconds * (fingerMovement.x > 0 ? -1 : 1);

                    // The first seek of a gesture starts from the player's position. Later seeks
                    // add to the accumulated target. For example, from 60000, two x = -120 steps
                    // seek to 70000 and then 80000, even if the player has not yet reported the
                    // first seek.
                    if (firstFastForwardSeekTime < 0)
                    {
                        expectedFastForwardTime = SeekPosition;
                        firstFastForwardSeekTime = Time.time;
                    }
                    expectedFastForwardTime += seekTimeOffset;
                    lastFastForwardSeekTime = Time.time;
                    SeekTo(expectedFastForwardTime);
                    VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
                }
            }
            else
            {
                lastFastForwardSeekTime = -1000;
                firstFastForwardSeekTime = -1000;
                expectedFastForwardTime = 0;
            }

            // The reticle is shown only while the gaze hits an interactive item, and its active
            // state is changed only when needed.
            VRInteractiveItem currentInteractive = videoPlayScene.UsedVREyeRaycaster.CurrentInteractible;

            if (currentInteractive != null)
            {
                if (usedReticleImage != null)
                {
                    if (!usedReticleImage.gameObject.activeSelf)
                    {
                        usedReticleImage.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                if (usedReticleImage != null && usedReticleImage.gameObject.activeSelf)
                {
                    usedReticleImage.gameObject.SetActive(false);
                }
            }

            RenderUI();

            // A render-type change restarts the played-seconds count, so the thresholds and
            // reports refer to time spent in the current type only. The count adds frame time in
            // every player state, including paused.
            if (lastRenderType != CurrentVideo.RenderType)
            {
                lastRenderType = CurrentVideo.RenderType;
                playedSecondsInLastRenderType = 0;
            }
            playedSecondsInLastRenderType += Time.deltaTime;

            if (CurrentVideo is FeaturedVideoMedia)
            {
                FeaturedVideoMedia sampleVideo = (FeaturedVideoMedia)CurrentVideo;
                // A definition change detected here triggers a full reload. UnLoadStop reports
                // statistics and saves LastWatched, and Play loads the video again and records the
                // new quality.
                if (sampleVideo.CurrentSource != null && lastDefinitionType != sampleVideo.CurrentSource.quality)
                {
                    lastDefinitionType = sampleVideo.CurrentSource.quality;
                    Pause();
                    UnLoadStop();
                    Play();
                }
            }
            // For local videos, InitAudioTrackInfo is retried on every frame until it stores a
            // non-empty track list.
            if (CurrentVideo is LocalVideoMedia)
            {
                LocalVideoMedia localVideo = (LocalVideoMedia)CurrentVideo;
                if (localVideo.AudioTracks == null || localVideo.AudioTracks.Length == 0)
                {
                    InitAudioTrackInfo();
                }
            }
        }

        /// <summary>
        /// Clamps the target in milliseconds to the range 0 to VideoDuration. For example, -3000
        /// becomes 0, and 700000 against a duration of 600000 becomes 600000. It also marks the
        /// subtitles for resynchronizing after the jump.
        /// </summary>
        public void SeekTo(int time)
        {
            if (time <= 0)
            {
                time = 0;
            }
            else if (time >= VideoDuration)
            {
                time = VideoDuration;
            }
            mediaPlayCtrl.SeekTo(time);
            subtitleCtl.needFixSubtitleIndex = true;
        }

        public int SeekPosition
        {
            get
            {
                return mediaPlayCtrl.GetSeekPosition();
            }
        }

        public void Pause()
        {
            mediaPlayCtrl.Pause();
        }

        public void Resume()
        {
            mediaPlayCtrl.Resume();
        }

        /// <summary>
        /// Stores the player's audio track list on the current local video. It also copies the
        /// InfoInline of the track whose Index matches the selected stream. If no index matches,
        /// CurrentAudioTrack keeps its previous value.
        /// </summary>
        public void InitAudioTrackInfo()
        {
            TrackItem[] infos = mediaPlayCtrl.getAudioTrackInfo();
            if (infos == null)
            {
                return;
            }

            if (!(CurrentVideo is LocalVideoMedia))
            {
                return;
            }

            LocalVideoMedia localVideo = (LocalVideoMedia)CurrentVideo;
            localVideo.AudioTracks = infos;

            int streamIndex = mediaPlayCtrl.getAudioSelectedTrack();
            foreach (TrackItem info in infos)
            {
                if (info.Index == streamIndex)
                {
                    localVideo.CurrentAudioTrack = info.InfoInline;
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the position before switching the track, then seeks back to that position. This
        /// seek calls the player directly, without SeekTo's clamping or subtitle flag.
        /// </summary>
        public void selectTrack(int stream)
        {
            int now = mediaPlayCtrl.GetCurrentPosition();
            mediaPlayCtrl.selectTrack(stream);
            mediaPlayCtrl.SeekTo(now);
        }

        /// <summary>
        /// Sends at most once per Play, only for local videos, and never for AirPlay. It requires
        /// more played time than 60% of the duration in seconds or more than 60 s. For example, an
        /// 80000 ms video passes after 48 s, while a 10-minute video passes after 60 s.
        /// </summary>
        private void UploadMetadata()
        {
            if (isMetadataUploaded)
            {
                return;
            }
            if (CurrentVideo == null)
            {
                return;
            }
            if (CurrentVideo is AirPlayVideoMedia)
            {
                return;
            }
            if (CurrentVideo is LocalVideoMedia)
            {
                if (playedSecondsInLastRenderType >
                  CurrentVideo.Duration / 1000.0 * validPercentagePlayedSeconds ||
                  playedSecondsInLastRenderType > validAbsolutePlayedSeconds)
                {
                    isMetadataUploaded = true;
                    VideoMetadataWrapper.Instance.SendMetadata((LocalVideoMedia)CurrentVideo, playedSecondsInLastRenderType);
                }
            }
        }

        /// <summary>
        /// Stop runs first, so its statistics and LastWatched are read from the loaded player
        /// before it is unloaded.
        /// </summary>
        public void UnLoadStop()
        {
            Stop();
            mediaPlayCtrl.UnLoad();
        }

        /// <summary>
        /// Reports analytics only when a video is set. The player is stopped and the subtitle state
        /// reset in every case.
        /// </summary>
        void Stop()
        {
            if (CurrentVideo != null)
            {
                // A fraction rather than a percent. For example, 30 s played of a 120000 ms video
                // gives 0.25. With a duration of 0, the double division yields Infinity or NaN.
                double watchedPercentage = playedSecondsInLastRenderType / (CurrentVideo.Duration / 1000.0);
                PluginUtils.Umeng.Event("unity_player_video", new Dictionary<string, string>() {
                    {"video_path", CurrentVideo.Path}
                });

                if (CurrentVideo is LocalVideoMedia)
                {
                    PluginUtils.Umeng.Event("unity_play_local_time", new Dictionary<string, string>()
                    {
                        {"totalTime", calculateTotalPlayTime +""}
                    });
                    PluginUtils.Umeng.Event("unity_local_plays");
                }
                else if (CurrentVideo is AirPlayVideoMedia)
                {
                    PluginUtils.Umeng.Event("unity_play_airplay_time", new Dictionary<string, string>()
                    {
                        {"totalTime", calculateTotalPlayTime +""}
                    });
                    PluginUtils.Umeng.Event("unity_airplay_plays");
                }
                else if (CurrentVideo is FeaturedVideoMedia)
                {
                    PluginUtils.Umeng.Event("unity_play_sample_time", new Dictionary<string, string>()
                    {
                        {"totalTime", calculateTotalPlayTime +""}
                    });
                    PluginUtils.Umeng.Event("unity_smaple_plays");
                }
                Analytics.CustomEvent("play_video", new Dictionary<string, object>{
                    {"duration", CurrentVideo.Duration},
                    {"renderType", CurrentVideo.RenderType},
                    {"sdk", ClientDeviceUtils.GetVRSDKType()},
                    {"device", ClientDeviceUtils.GetDeviceType()},
                    {"is_airplay", CurrentCategory == MediaType.AIR_PLAY_VIDEO}
                });
                Analytics.CustomEvent("video_played_seconds", new Dictionary<string, object>{
                    {CurrentVideo.RenderType, playedSecondsInLastRenderType},
                    {"is_airplay", CurrentCategory == MediaType.AIR_PLAY_VIDEO}
                });
                Analytics.CustomEvent("video_played_percentage", new Dictionary<string, object>{
                    {CurrentVideo.RenderType, watchedPercentage}
                });
                Answers.LogCustom("play_video", new Dictionary<string, object>{
                    {"duration", CurrentVideo.Duration},
                    {"renderType", CurrentVideo.RenderType},
                    {"sdk", ClientDeviceUtils.GetVRSDKType()},
                    {"device", ClientDeviceUtils.GetDeviceType()}
                });
                Answers.LogCustom("video_played_seconds", new Dictionary<string, object>{
                    {CurrentVideo.RenderType, playedSecondsInLastRenderType}
                });
                Answers.LogCustom("video_played_percentage", new Dictionary<string, object>{
                    {CurrentVideo.RenderType, watchedPercentage}
                });
                // Gives the metadata upload one last check before the player is stopped and
                // unloaded.
                UploadMetadata();
                // Saves the position in milliseconds that HandleMediaPlayerCtrlReady uses to
                // resume on the next load.
                CurrentVideo.LastWatched = SeekPosition;
            }
            mediaPlayCtrl.Stop();
            subtitleCtl.ResetLoadingSubtitleState();
        }

        /// <summary>
        /// Read from the player in milliseconds on each access and never cached. SeekTo uses it as
        /// its upper bound.
        /// </summary>
        public int VideoDuration
        {
            get
            {
                return mediaPlayCtrl.GetDuration();
            }
        }

        public Texture2D VideoTexture
        {
            get
            {
                return mediaPlayCtrl.GetVideoTexture();
            }
        }

        public int VideoWidth
        {
            get
            {
                return mediaPlayCtrl.GetVideoWidth();
            }
        }

        public int VideoHeight
        {
            get
            {
                return mediaPlayCtrl.GetVideoHeight();
            }
        }

        /// <summary>
        /// Every state check in this class goes through this property, so each read queries the
        /// player afresh.
        /// </summary>
        public PlayCtrl.PLAYER_STATE VideoCurrentState
        {
            get
            {
                return mediaPlayCtrl.GetCurrentState();
            }
        }

        public int VideoInfo
        {
            get
            {
                return mediaPlayCtrl.GetVideoInfo();
            }
        }
    }
}
