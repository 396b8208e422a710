/*
 * Implements a refresh button. On gaze click it sends a Umeng "unity_click_refresh" event whose
 * type reflects the current category: AirPlay, featured reported as "sample", and anything else
 * reported as local. It then starts VideoSourceWrapper's refresh routine as a coroutine on this
 * component. Awake requires mainMenuCanvas to be assigned.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using VRPlayer.MedaiPlayer;
using System.Collections.Generic;
using VRPlayer.Constants;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof (VRInteractiveItem))]
    public class RefreshVideoSource : MonoBehaviour
    {
        private VRInteractiveItem mVRInteractiveItem;
        public MainMenuCanvas mainMenuCanvas;
        private void Awake()
        {
            if (mainMenuCanvas == null)
            {
                throw new MissingComponentException("MainMenuCanvas not attached!");
            }
        }

        void Start()
        {

        }

        /// <summary>
        /// The handler is added here and removed in OnDisable, so clicks are only handled while
        /// this object is active.
        /// </summary>
        void OnEnable()
        {
            mVRInteractiveItem = GetComponent<VRInteractiveItem>();
            mVRInteractiveItem.OnClick += HandleClick;
        }

        void OnDisable()
        {
            mVRInteractiveItem.OnClick -= HandleClick;
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void HandleClick()
        {
            // The category is read for each branch; LOCAL_VIDEO and any other value fall through
            // to the local event.
            if (VideoSourceWrapper.Instance.GetCurrentCategory() == DataModels.MediaType.AIR_PLAY_VIDEO)
            {
                var parameters = new Dictionary<string, string>(); parameters.Add("type", "unity_click_refresh_airplay");PluginUtils.Umeng.Event("unity_click_refresh", parameters);
            }
            else if (VideoSourceWrapper.Instance.GetCurrentCategory() == DataModels.MediaType.FEATURED_VIDEO)
            {
                var parameters = new Dictionary<string, string>(); parameters.Add("type", "unity_click_refresh_sample");PluginUtils.Umeng.Event("unity_click_refresh", parameters);
            }
            else
            {
                var parameters = new Dictionary<string, string>(); parameters.Add("type", "unity_click_refresh_local");PluginUtils.Umeng.Event("unity_click_refresh", parameters);
            }
            // The coroutine runs on this MonoBehaviour, so Unity stops it if this GameObject is
            // deactivated or destroyed before the refresh finishes.
            StartCoroutine(VideoSourceWrapper.Instance.StartRefresh());
        }
    }
}
