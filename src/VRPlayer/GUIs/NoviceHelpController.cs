using UnityEngine;
using UnityEngine.UI;

using VRPlayer.Scenes;
using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;

using VRStandardAssets.Utils;
using VRPlayer.i18n;

namespace VRPlayer.GUIs
{
    public class NoviceHelpController : MonoBehaviour
    {
        private const float CAMERA_FADE_DURATION = 1f;

        public NoviceHelpScene scene;

        public MainMenuVideoItem videoItem;

        //guide image and under title.
        public GameObject setup1, setup2;
        public GameObject progress;

        //item of button.
        public VRInteractiveItem nextSetupVrItem, skipSetupVrItem;

        public Text skipText, setup1HintText, setup2HintText, nextText, progressHint;

        private bool IsInitVideoItem = false;

        //the key about whether first use player.
        private const string NOVICE_HELP_KEY = "NOVICE_HELP";
        
        private bool IsToPlay = false;
        private string videoId = null;

        private void Awake()
        {
            if (progress == null)
            {
                throw new MissingComponentException("Progress not attached!");
            }
            if (scene == null)
            {
                throw new MissingComponentException("Scene not attached!");
            }
            if (setup1HintText == null)
            {
                throw new MissingComponentException("Setup1HintText not attached!");
            }
            if (nextText == null)
            {
                throw new MissingComponentException("NextText not attached!");
            }
            if (progressHint == null)
            {
                throw new MissingComponentException("ProgressHint not attached!");
            }
            if (setup2HintText == null)
            {
                throw new MissingComponentException("Setup2HintText not attached!");
            }
            if (videoItem == null)
            {
                throw new MissingComponentException("VideoItem not attached!");
            }
            if (setup1 == null)
            {
                throw new MissingComponentException("Setup 1 not attached!");
            }    
            if (setup2 == null)
            {
                throw new MissingComponentException("Setup 2 not attached!");
            }    
            if (nextSetupVrItem == null)
            {
                throw new MissingComponentException("NextSetupVrItem  not attached!");
            }    
            if (skipSetupVrItem == null)
            {
                throw new MissingComponentException("SkipSetupVrItem  not attached!");
            }    
        }

        private void Start()
        {
            // set language text.
            setup1HintText.text = Translation.GetLanguage("NOVICE_SETUP_1_HINT");
            nextText.text = Translation.GetLanguage("NOVICE_SETUP_1_BUTTON_HINT");
            setup2HintText.text = Translation.GetLanguage("NOVICE_SETUP_2_HINT");
            skipText.text = Translation.GetLanguage("NOVICE_SKIP");
            progressHint.text = Translation.GetLanguage("LOADING");

            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            videoId = jo.Call<string>("getFeaturedVideoId");
            string videoPath = jo.Call<string>("getIntentVideoPath");
            if (!string.IsNullOrEmpty(videoPath) || !string.IsNullOrEmpty(videoId))
            {
                IsToPlay = true;

                // whether from out of the cinema, change the text.
                setup1HintText.text = Translation.GetLanguage("NOVICE_SETUP_1_HINT_TO_PLAY");
            }

            // if network is not reachable, get into the loading scene.
            if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork &&
                Application.internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                EnterLoadingScene();
                return;
            }

            // if first use, request novice video info, or get into the loading scene.
            if (PlayerPrefs.HasKey(NOVICE_HELP_KEY))
            {
                EnterLoadingScene();
            }
            else
            {
                progress.SetActive(true);
                StartCoroutine(VideoSourceWrapper.Instance.NoviceHelpDataService.RequestNoviceVideo());
            }

#if UNITY_ANDROID
            //umeng analyse
            System.Collections.Generic.Dictionary<string, string> attributes = new System.Collections.Generic.Dictionary<string, string>();
            attributes.Add("step", 1 + "");
            PluginUtils.Umeng.Event("unity_novice_help", attributes);
#endif


        }

        //get into the loading scene.
        void EnterLoadingScene()
        {
            setup1.SetActive(false);
            setup2.SetActive(false);
            VRPlayer.Utils.SceneUtils.LoadLoading();
        }

        // init novice video item.
        void Update()
        {
            if (VideoSourceWrapper.Instance.NoviceHelpVideo != null && !IsInitVideoItem)
            {
                progress.SetActive(false);
                videoItem.SetMediaVideo(VideoSourceWrapper.Instance.NoviceHelpVideo);
                videoItem.SetMediaVideoIndex(0);
                videoItem.GetComponent<BoxCollider>().enabled = true;
                videoItem.gameObject.SetActive(true);
                IsInitVideoItem = true;
            }
        }

        // handle click event .
        private void OnEnable()
        {
            nextSetupVrItem.OnClick += NextClick;
            skipSetupVrItem.OnClick += SkipClick;
        }

        // remove click handlers.
        private void OnDisable()
        {
            nextSetupVrItem.OnClick -= NextClick;
            skipSetupVrItem.OnClick -= SkipClick;
        }

        // Skip or click video on novice mode
        private void SkipClick()
        {

#if UNITY_ANDROID
            //umeng analyse
            PluginUtils.Umeng.Event("unity_novice_skip");
#endif


            PlayerPrefs.DeleteKey("NOVICEING");
            PlayerPrefs.SetString(NOVICE_HELP_KEY, NOVICE_HELP_KEY);

            if (IsToPlay)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                videoId = jo.Call<string>("getFeaturedVideoId");
                if (!string.IsNullOrEmpty(videoId))
                {
                    StartCoroutine(VideoSourceWrapper.Instance.SampleDataService.RequestFeatureVideoDataById(videoId));
                    scene.UsedCameraFade.OnFadeComplete += VRPlayer.Utils.SceneUtils.LoadVideoPlayer;
                    scene.UsedCameraFade.FadeOut(CAMERA_FADE_DURATION, false);
                    return;
                }

                string videoPath = jo.Call<string>("getIntentVideoPath");
                if (videoPath != null && VideoSourceWrapper.Instance.LocalDataService.GenerateIntentVideoByPath(videoPath))
                {
                    scene.UsedCameraFade.OnFadeComplete += VRPlayer.Utils.SceneUtils.LoadVideoPlayer;
                    scene.UsedCameraFade.FadeOut(CAMERA_FADE_DURATION, false);
                }
                else
                {
                    // No video to open after all: on to the Loading scene, as without one.
                    VRPlayer.Utils.SceneUtils.LoadLoading();
                }
            }
            else
            {
                VRPlayer.Utils.SceneUtils.LoadLoading();
            }
        }

        private void NextClick()
        {
            PlayerPrefs.SetString("NOVICEING", "NOVICEING");
            setup1.SetActive(false);
            setup2.SetActive(true);

#if UNITY_ANDROID
            //umeng analyse
            System.Collections.Generic.Dictionary<string, string> attributes = new System.Collections.Generic.Dictionary<string, string>();
            attributes.Add("step", 2 + "");
            PluginUtils.Umeng.Event("unity_novice_help", attributes);
#endif
        }
    }
}
