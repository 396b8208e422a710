using UnityEngine;
using System.Collections;
using VRStandardAssets.Utils;
using VRPlayer.Utils;
using VRPlayer.MedaiPlayer;
using System.Collections.Generic;

namespace VRPlayer.Scenes
{
	public class LoadingScene : BaseScene
	{
        public float loadingTime = 1.5f;
        public GameObject moonplayerTitle;
        public GameObject moonplayerChinaTitle;

        private float loadingTextAlphaInterval = 0.01f;

        private bool sceneTransition = false;
        private float loadingTextAlphaTarget;

        private string intentVideoPath = null;
        private string videoId = null;
        private string airPlayVideoPath = null;

        public GameObject gvrCameraHolderLoadngScene = null;
        public Camera gvrCameraLoadngScene = null;
        public VRCameraFade gvrCameraFadeLoadngScene = null;

        protected override void Awake()
        {
            base.Awake();
            if(moonplayerTitle == null) {
                throw new MissingComponentException("MoonplayerTitle not attached!");
            }

            if(moonplayerChinaTitle == null) {
                throw new MissingComponentException("MoonplayerChinaTitle not attached!");
            }

            bool isCN = LocaleLuaguageUtils.isCN();
            moonplayerChinaTitle.SetActive(isCN);
            moonplayerTitle.SetActive(!isCN);

            if(!PlayerPrefs.HasKey("FIRST_OPEN_APP")) {
                PlayerPrefs.SetString("FIRST_OPEN_APP", "FIRST_OPEN_APP");
                PluginUtils.Umeng.Event("unity_first_open_app");
            }


            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("language", Application.systemLanguage.ToString());
            PluginUtils.Umeng.Event("unity_multi_language", dict);
        }

        private void Start()
        {
            #if UNITY_ANDROID
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            intentVideoPath = jo.Call<string>("getIntentVideoPath");
            string server = null;
            videoId = jo.Call<string>("getFeaturedVideoId");
            airPlayVideoPath = jo.Call<string>("getAirPlayVideoPath");
            server = jo.Call<string>("getServer");
            if(!string.IsNullOrEmpty(server)) {
                VideoSourceWrapper.Instance.AirPlayDataService.LoadedAirPlayServer = server;
            }

            VideoBrowseStyle videoBrowseStyle = VideoBrowseStyle.FlatStyle;
            if(PlayerPrefs.HasKey("BROWSE_STYLE_PREF_KEY")) {
                videoBrowseStyle = PlayerPrefs.GetString("BROWSE_STYLE_PREF_KEY").TryParseEnum(VideoBrowseStyle.FlatStyle);
                VideoSourceWrapper.Instance.SetVideoBrowseStyle(videoBrowseStyle);
            }

            // analytics
            string eventName = "browse_style";
            Dictionary<string, object> eventProperties = new Dictionary<string, object>();
            eventProperties.Add("style", videoBrowseStyle.ToString());
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventProperties);

            eventName = "user_login";
            eventProperties = new Dictionary<string, object>();
            eventProperties.Add("store", "store_kuan");
            eventProperties.Add("sdk", ClientDeviceUtils.GetVRSDKType());
            eventProperties.Add("device", ClientDeviceUtils.GetDeviceType());
            UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventProperties);
                
            // answers
            eventName = "browse_style";
            eventProperties = new Dictionary<string, object>();
            eventProperties.Add("style", videoBrowseStyle.ToString());
            Fabric.Answers.Answers.LogCustom(eventName, eventProperties);

            eventName = "user_login";
            eventProperties = new Dictionary<string, object>();
            eventProperties.Add("store", "store_kuan");
            eventProperties.Add("sdk", ClientDeviceUtils.GetVRSDKType());
            eventProperties.Add("device", ClientDeviceUtils.GetDeviceType());
            Fabric.Answers.Answers.LogCustom(eventName, eventProperties);
            #endif
                
            // analytics
            PluginUtils.Umeng.Event("unity_launch_vr");

            StartCoroutine(TryLoadMainMenu());
        }

        private IEnumerator TryLoadMainMenu()
        {
            // intent direct to VideoPlayScene
            if(intentVideoPath != null && VideoSourceWrapper.Instance.LocalDataService.GenerateIntentVideoByPath(intentVideoPath)) {
                EnterVideoPlayerNow();
            } else if(!string.IsNullOrEmpty(airPlayVideoPath) && VideoSourceWrapper.Instance.LocalDataService.GenerateIntentVideoByPath(airPlayVideoPath)) {
                EnterVideoPlayerNow();
            } else if(!string.IsNullOrEmpty(videoId)) {
                yield return StartCoroutine(VideoSourceWrapper.Instance.SampleDataService.RequestFeatureVideoDataById(videoId));
                // A failed request gives no video: on to the main menu instead of waiting for good.
                if(!VideoSourceWrapper.Instance.IsIntentType()) {
                    yield return EnterMainMenu();
                }
            } else {
                yield return EnterMainMenu();
            }
        }

        protected override void Update()
        {
            if(!string.IsNullOrEmpty(videoId) && !sceneTransition 
               && VideoSourceWrapper.Instance.IsIntentType()) {
                sceneTransition = true;
                EnterVideoPlayerNow();
            }
        }

        private IEnumerator EnterMainMenu()
        {
            yield return new WaitForSeconds(2);
            UsedCameraFade.OnFadeComplete += SceneUtils.LoadMainMenu;
            UsedCameraFade.FadeOut(1f, false);
        }

        private void EnterVideoPlayerNow()
        {
            UsedCameraFade.OnFadeComplete += SceneUtils.LoadVideoPlayer;
            UsedCameraFade.FadeOut(1f, false);
        }
	}
}
