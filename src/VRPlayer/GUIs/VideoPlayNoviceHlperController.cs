using UnityEngine;
using UnityEngine.UI;

using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRPlayer.Utils;

using VRStandardAssets.Utils;
using VRPlayer.i18n;

namespace VRPlayer.GUIs
{
    /// <summary>
    /// The guide inside the player, shown while NOVICEING is set (the guide scene showed steps 1
    /// and 2). One hint at a time; the next button moves on, and on the last step it ends the
    /// guide and goes to the main menu, or back to the video the app was opened on.
    /// </summary>
    public class VideoPlayNoviceHlperController : MonoBehaviour
    {
        private const float CAMERA_FADE_DURATION = 1f;

        // the hints of steps 3 to 7, in order.
        private static readonly string[] SETUP_HINTS = {
            "NOVICE_SETUP_3_HINT", "NOVICE_SETUP_4_HINT", "NOVICE_SETUP_5_HINT",
            "NOVICE_SETUP_6_HINT", "NOVICE_SETUP_7_HINT"
        };
        private const int FIRST_SETUP_NUMBER = 3;
        // the index of step 6, which recentres.
        private const int RECENTER_SETUP = 3;

        public VideoPlayController videoController;

        // the panel holding the hint and the next button.
        public GameObject guidePanel;
        public Text hintText, nextText;
        public VRVideoGUIInteractiveItem nextSetupVrItem;

        /// <summary>
        /// Set by BaseScene rather than the inspector, so it is checked in Start instead of Awake.
        /// </summary>
        public RecenterController gvrRecenterController { get; set; }

        private VideoPlayScene scene;
        private int setup = 0;

        private void Awake()
        {
            // BaseScene finds this controller on the scene's own object.
            scene = this.GetComponent<VideoPlayScene>();
            if (scene == null)
            {
                throw new MissingComponentException("VideoPlayScene not attached!");
            }
            if (videoController == null)
            {
                throw new MissingComponentException("VideoPlayController not attached!");
            }
            if (guidePanel == null)
            {
                throw new MissingComponentException("GuidePanel not attached!");
            }
            if (hintText == null)
            {
                throw new MissingComponentException("HintText not attached!");
            }
            if (nextText == null)
            {
                throw new MissingComponentException("NextText not attached!");
            }
            if (nextSetupVrItem == null)
            {
                throw new MissingComponentException("NextSetupVrItem not attached!");
            }
        }

        private void Start()
        {
            if (gvrRecenterController == null)
            {
                throw new MissingComponentException("GvrRecenterController not attached!");
            }

            // out of the guide, hide it and stop listening.
            if (!PlayerPrefs.HasKey(PlayerPrefKey.NOVICEING))
            {
                guidePanel.SetActive(false);
                this.enabled = false;
                return;
            }

            guidePanel.SetActive(true);
            ShowSetup();
        }

        // at the recenter step, the hint follows the recenter countdown.
        private void Update()
        {
            if (setup == RECENTER_SETUP)
            {
                hintText.text = Translation.GetLanguage(gvrRecenterController.gameObject.activeSelf ? "NOVICE_SETUP_6_HINT_2" : "NOVICE_SETUP_6_HINT");
            }
        }

        // handle click event.
        private void OnEnable()
        {
            nextSetupVrItem.OnClick += NextClick;
        }

        // remove click handlers.
        private void OnDisable()
        {
            nextSetupVrItem.OnClick -= NextClick;
        }

        private void ShowSetup()
        {
            hintText.text = Translation.GetLanguage(SETUP_HINTS[setup]);

            if (setup < SETUP_HINTS.Length - 1)
            {
                nextText.text = Translation.GetLanguage("NOVICE_SETUP_1_BUTTON_HINT");
            }
            else if (VideoSourceWrapper.Instance.IntentVideo != null)
            {
                nextText.text = Translation.GetLanguage("NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY");
            }
            else
            {
                nextText.text = Translation.GetLanguage("NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN");
            }

#if UNITY_ANDROID
            //umeng analyse
            System.Collections.Generic.Dictionary<string, string> attributes = new System.Collections.Generic.Dictionary<string, string>();
            attributes.Add("step", (setup + FIRST_SETUP_NUMBER) + "");
            PluginUtils.Umeng.Event("unity_novice_help", attributes);
#endif
        }

        private void NextClick()
        {
            if (setup < SETUP_HINTS.Length - 1)
            {
                setup++;
                ShowSetup();
            }
            else
            {
                FinishGuide();
            }
        }

        // end the guide, then leave through the camera fade.
        private void FinishGuide()
        {
            PlayerPrefs.DeleteKey(PlayerPrefKey.NOVICEING);
            PlayerPrefs.SetString(PlayerPrefKey.NOVICE_HELP, PlayerPrefKey.NOVICE_HELP);

            // hiding the panel also stops further clicks during the fade.
            guidePanel.SetActive(false);

            if (VideoSourceWrapper.Instance.IntentVideo != null)
            {
                scene.UsedCameraFade.OnFadeComplete += ReloadVideoPlayer;
            }
            else
            {
                scene.UsedCameraFade.OnFadeComplete += SceneUtils.LoadMainMenu;
            }
            scene.UsedCameraFade.FadeOut(CAMERA_FADE_DURATION, false);
        }

        // VideoPlayController clears IntentVideo in OnDisable when the scene goes away, so it is
        // stopped and disabled here first; the reloaded player then plays the opened video.
        private void ReloadVideoPlayer()
        {
            videoController.UnLoadStop();
            videoController.enabled = false;
            SceneUtils.LoadVideoPlayer();
        }
    }
}
