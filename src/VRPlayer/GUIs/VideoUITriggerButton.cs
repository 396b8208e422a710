/*
 * On click, toggles the video controller UI, choosing the direction from the alpha of the show-UI
 * hint icon, and records a menu analytics event. Gazing at the button resets the shared inactivity
 * timer each frame. Awake throws if the controller, the scene or either hint icon is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using VRStandardAssets.Utils;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRVideoGUIInteractiveItem))]
    public class VideoUITriggerButton : MonoBehaviour 
    {
        public VideoPlayController videoController;
        public VideoPlayScene videoPlayScene;

        public RawImage hintShowUIIcon;
        public RawImage hintHideUIIcon;

        private VRVideoGUIInteractiveItem vrInteractiveItem;

        void Awake()
        {
            if (videoController == null)
            {
                throw new MissingComponentException("VideoPlayController not attached!");
            }

            if (videoPlayScene == null)
            {
                throw new MissingComponentException("VideoPlayScene not attached!");
            }

            if (hintShowUIIcon == null)
            {
                throw new MissingComponentException("Hint Show UI Icon not attached!");
            }

            if (hintHideUIIcon == null)
            {
                throw new MissingComponentException("Hint Hide UI Icon not attached!");
            }
        }
        
        private void OnEnable()
        {
            vrInteractiveItem = GetComponent<VRVideoGUIInteractiveItem>();
            vrInteractiveItem.OnClick += HandleClick;
        }

        private void OnDisable()
        {
            vrInteractiveItem.OnClick -= HandleClick;
        }

        void Update()
        {
            if (vrInteractiveItem.IsOver)
            {
                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();    
            }
        }

        private void HandleClick()
        {
            // An alpha at or below 0.1 on the show-UI icon leads to deactivating the controller
            // UI, and anything above leads to activating it. For example, 0.05 deactivates and 0.5
            // activates.
            if (hintShowUIIcon.color.a <= 0.1f)
            {
                // When the NOVICEING key exists in PlayerPrefs, the click returns early and skips
                // both the deactivation and the analytics event.
                if(PlayerPrefs.HasKey("NOVICEING"))
                {
                    return;
                }
                
                videoController.DeactivateControllerUI(true);
            }
            else
            {
                videoController.ActivateControllerUI(true);

                // Resetting the timer here makes ShouldDeactivateControllerUI report false for the
                // next five seconds.
                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
            }
			PluginUtils.Umeng.Event("unity_menu");
        }
        
        /// <summary>
        /// Returns null until OnEnable has run.
        /// </summary>
        public VRInteractiveItem GetVRInteractiveItem
        {
            get
            {
                return vrInteractiveItem;
            }
        }
    }
}
