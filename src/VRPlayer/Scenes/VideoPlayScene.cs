/*
 * Video playback scene built on the VR interaction scene. It checks that its six label fields are
 * assigned, fills them with localized text and maps the cancel input to a camera fade-out followed
 * by loading the main menu. Awake runs the base setup first, so the VRInput used in OnEnable
 * already exists. The cancel handlers are attached while the object is enabled and removed when it
 * is disabled.
 */
using UnityEngine;
using VRPlayer.GUIs;
using VRPlayer.i18n;
using VRStandardAssets.Utils;
using VRPlayer.Utils;
using UnityEngine.UI;

namespace VRPlayer.Scenes
{
    /* VR 播放場景實作
     * 
     */
    public class VideoPlayScene : VRInteractionScene
    {

        /// <summary> 場景漸層離開的時間 </summary>
        private const float CAMERA_FADE_DURATION = 1.0f;

        public Text homeButtonText;
        public Text noSubtitleText;
        public Text noSubtitleDescription;
        public Text zoomScreenText;
        public Text fastfowardText;
        public Text repositionText;

        /// <summary>
        /// base.Awake throws first if its components are missing, so these label checks run only
        /// once the interaction components exist. The first unassigned label in this order stops
        /// Awake.
        /// </summary>
        protected override void Awake()
        {
            // 父類註冊
            base.Awake();

            //檢查 UI
            if (homeButtonText == null)
            {
                throw new MissingComponentException("HomeButton Text not attached!");
            }
            if (noSubtitleText == null)
            {
                throw new MissingComponentException("No Subtitle Text not attached!");
            }
            if (noSubtitleDescription == null)
            {
                throw new MissingComponentException("No Subtitle Description not attached!");
            }
            if (zoomScreenText == null)
            {
                throw new MissingComponentException("ZoomScreen Text not attached!");
            }
            if (fastfowardText == null)
            {
                throw new MissingComponentException("Fastfoward Text not attached!");
            }
            if (repositionText == null)
            {
                throw new MissingComponentException("Reposition Text not attached!");
            }
        }


        // Use this for initialization
        void Start()
        {
            //多國語系
            homeButtonText.text = Translation.GetLanguage("GALLERY");
            // The keys are the same strings held by the Languages constants of the same names.
            // Start runs after Awake, so every label has already passed its null check.
            noSubtitleText.text = Translation.GetLanguage("NO_SUBTITLE");
            noSubtitleDescription.text = Translation.GetLanguage("NO_SUBTITLE_DESCRIPTION");
            zoomScreenText.text = Translation.GetLanguage("NUX_ZOOM_SCREEN");
            fastfowardText.text = Translation.GetLanguage("NUX_FAST_FORWARD");
            repositionText.text = Translation.GetLanguage("NUX_REPOSITION");
        }


        /// <summary>
        /// Unity calls Awake before OnEnable on the same object, so UsedVRInput is already set here
        /// whenever Awake succeeded.
        /// </summary>
        private void OnEnable()
        {
            this.UsedVRInput.OnCancel += HandleCancel;
            this.UsedVRInput.OnLongCancel += HandleLongCancel;
        }

        /// <summary>
        /// Mirrors OnEnable, so a disabled scene no longer reacts to cancel and repeated enable and
        /// disable cycles do not stack handlers.
        /// </summary>
        private void OnDisable()
        {
            this.UsedVRInput.OnCancel -= HandleCancel;
            this.UsedVRInput.OnLongCancel -= HandleLongCancel;
        }

        /// <summary>
        /// The completion handler is removed before it is added, so repeated presses during the
        /// fade load the main menu once.
        /// </summary>
        private void HandleCancel()
        {
            //视频播放场景中加入，点击返回键退到主菜单
            // The menu loads only after the one-second fade has finished.
            this.UsedCameraFade.OnFadeComplete -= SceneUtils.LoadMainMenu;
            // -= with a method group removes an equal delegate only if one is present, so on the
            // first press it does nothing and the += adds the single subscription.
            this.UsedCameraFade.OnFadeComplete += SceneUtils.LoadMainMenu;

            this.UsedCameraFade.FadeOut(CAMERA_FADE_DURATION, false);
        }

        private void HandleLongCancel()
        {
        }
    }
}
