/*
 * Implements one gaze-clickable category tab of the main menu, where each tab instance has a
 * buttonType and references to all three tab labels. On Start it dims every label and highlights
 * the one for the category held by VideoSourceWrapper. On click it logs analytics and, unless its
 * own label is already highlighted, it highlights that label, shows or hides the refresh and
 * browse-style buttons for the category, stores the category with index 0 and asks MainMenuCanvas
 * to reload. Which tab is selected is recorded only in label alpha: 1 means selected and 0.4 means
 * not.
 */
using Fabric.Answers;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.VR;
using UnityEngine.SceneManagement;
using VRStandardAssets.Utils;
using VRPlayer.DataModels;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;

namespace VRPlayer.GUIs
{
    /// <summary>
    /// Makes Unity add a VRInteractiveItem alongside this component, which OnEnable needs for its
    /// click event.
    /// </summary>
    [RequireComponent(typeof (VRInteractiveItem))]
    public class MainMenuCategoryButton : MonoBehaviour
    {
        /// <summary>
        /// Picks which label, which MediaType and which refresh/browse-style visibility HandleClick
        /// applies; the three label references are the same for every tab.
        /// </summary>
        public MainMenuCategoryButtonType buttonType;

        public MainMenuCanvas mainMenuCanvas;

        private VRInteractiveItem m_VRInteractiveItem;

        public Text localVideoCategoryText;

        public Text featuredVideoCategoryText;

        public Text airPlayCategoryText;

        public GameObject refreshButton;

        public GameObject switchBrowseStyleButton;

        /// <summary>
        /// Alpha 0.4 marks an unselected label, and it must stay at or below the 0.999 threshold
        /// that SwitchButton uses to detect a selected label.
        /// </summary>
        private Color transparentColor = new Color(1f, 1f, 1f, 0.4f);

        public enum MainMenuCategoryButtonType
        {
            LocalVideoCategoryButton,
            FeaturedVideoCategoryButton,
            AirPlayCategoryButton
        }

        /// <summary>
        /// Throws if any inspector reference is unset, so the later handlers use these fields
        /// without null checks.
        /// </summary>
        private void Awake()
        {
            if (refreshButton == null) {
                throw new MissingComponentException("Refresh Button not attached!");
            }

            if (switchBrowseStyleButton == null) {
                throw new MissingComponentException("Switch Browse Style not attached!");
            }

            if (mainMenuCanvas == null)
            {
                throw new MissingComponentException("MainMenuCanvas not attached!");
            }

            if (localVideoCategoryText == null)
            {
                throw new MissingComponentException("AllCategoryText not attached!");
            }

            if (featuredVideoCategoryText == null)
            {
                throw new MissingComponentException("VideoCategoryText not attached!");
            }

            if (airPlayCategoryText == null)
            {
                throw new MissingComponentException("CameraCategoryText not attached!");
            }
        }
            
        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable keeps a disabled tab from getting clicks
        /// and avoids adding the handler twice after a re-enable.
        /// </summary>
        private void OnEnable()
        {
            m_VRInteractiveItem = GetComponent<VRInteractiveItem>();
            m_VRInteractiveItem.OnClick += HandleClick;
        }

        private void OnDisable()
        {
            m_VRInteractiveItem.OnClick -= HandleClick;
        }

        void Start()
        {
            DisableAllButtons();
            // If the current category matches none of these cases, all three labels stay dimmed.
            switch (VideoSourceWrapper.Instance.GetCurrentCategory())
            {
                case MediaType.LOCAL_VIDEO:
                    localVideoCategoryText.color = Color.white;
                    break;
                case MediaType.FEATURED_VIDEO:
                    featuredVideoCategoryText.color = Color.white;
                    break;
                case MediaType.AIR_PLAY_VIDEO:
                    airPlayCategoryText.color = Color.white;
                    break;
            }
        }

        private void DisableAllButtons()
        {
            localVideoCategoryText.color = transparentColor;
            featuredVideoCategoryText.color = transparentColor;
            airPlayCategoryText.color = transparentColor;
        }

        /// <summary>
        /// A label at alpha 1 (white) gives 1 &gt; 0.999 and returns false; a label at 0.4 dims all
        /// three labels, turns this one white and returns true.
        /// </summary>
        private bool SwitchButton(UnityEngine.UI.Text text)
        {
            if (text.color.a > 0.999)
            {
                //The button is already selected, avoid double loading the same category.
                return false;
            }
            DisableAllButtons();
            text.color = Color.white;
            return true;
        }

        private void LoadingVideoForCategory(MediaType category)
        {
            // The category and the reset index are both written before ReloadingItems runs, so the
            // reload starts at the first item of the new category.
            VideoSourceWrapper.Instance.SetCurrentCategory(category);
            VideoSourceWrapper.Instance.SetIndex(0);
            mainMenuCanvas.ReloadingItems();
        }

        private void HandleClick()
        {
            // Both analytics events are sent on every click, even on the tab that is already
            // selected; only the category work below depends on SwitchButton.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("category", buttonType.ToString());
            UnityEngine.Analytics.Analytics.CustomEvent("category_click", parameters);
            parameters = new Dictionary<string, object>();
            parameters.Add("category", buttonType.ToString());
            Answers.LogCustom("category_click", parameters);

            switch (buttonType)
            {

                case MainMenuCategoryButtonType.LocalVideoCategoryButton:
                    {
                        if (SwitchButton(localVideoCategoryText))
                        {
                            // Local videos show both the refresh and browse-style buttons,
                            // featured videos hide both, and AirPlay shows only browse-style.
                            refreshButton.SetActive(true);
                            switchBrowseStyleButton.SetActive(true);
                            LoadingVideoForCategory(MediaType.LOCAL_VIDEO);
                            PluginUtils.Umeng.Event("unity_click_local_video");
                        }
                    }
                    break;


                case MainMenuCategoryButtonType.FeaturedVideoCategoryButton:
                    {
                        if (SwitchButton(featuredVideoCategoryText))
                        {
                            refreshButton.SetActive(false);
                            switchBrowseStyleButton.SetActive(false);
                            LoadingVideoForCategory(MediaType.FEATURED_VIDEO);
                            PluginUtils.Umeng.Event("unity_click_featured_video");
                        }
                    }
                    break;


                case MainMenuCategoryButtonType.AirPlayCategoryButton:
                    {
                        if (SwitchButton(airPlayCategoryText))
                        {
                            refreshButton.SetActive(false);
                            switchBrowseStyleButton.SetActive(true);
                            LoadingVideoForCategory(MediaType.AIR_PLAY_VIDEO);
                            PluginUtils.Umeng.Event("unity_click_airplayer");
                        }
                    }
                    break;


            }
        }

    }
}
