/*
 * Toggles the video list between folder and flat browsing. Start draws the icons and layout that
 * match VideoSourceWrapper's current style. A click, which is ignored in the featured category,
 * flips the stored style, redraws the icons and the CategoryController layout, and asks
 * MainMenuCanvas to reload. It then reports the new style to Unity Analytics and Answers. The icon
 * shown is always the style a click would switch to: flat style shows the folder icon and folder
 * style shows the flat icon.
 */
using Fabric.Answers;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.MedaiPlayer;
using VRPlayer.Constants;

namespace VRPlayer.GUIs
{
    /// <summary>
    /// Makes Unity add the VRInteractiveItem that OnEnable subscribes to.
    /// </summary>
    [RequireComponent(typeof (VRInteractiveItem))]
    public class SwitchBrowseStyleButton : MonoBehaviour
    {
        public Image folderIcon;
        public Image flatIcon;
        public MainMenuCanvas mainMenuCanvas;
        public CategoryController categoryController;

        private VRInteractiveItem vrInteractiveItem;

        /// <summary>
        /// Throws at load if an inspector reference is unset, so the render and click paths need no
        /// null checks.
        /// </summary>
        void Awake()
        {
            if (folderIcon == null)
            {
                throw new MissingComponentException("FolderIcon not attached!");
            }
            if (flatIcon == null)
            {
                throw new MissingComponentException("FlatIcon not attached!");
            }
            if (mainMenuCanvas == null)
            {
                throw new MissingComponentException("MainMenuCanvas not attached!");
            }
            if (categoryController == null) {
                throw new MissingComponentException("CategoryController not attached!");
            }
        }

        void OnEnable()
        {
            vrInteractiveItem = GetComponent<VRInteractiveItem>();
            vrInteractiveItem.OnClick += HandleClick;
        }

        void OnDisable()
        {
            vrInteractiveItem.OnClick -= HandleClick;
        }

        void Start()
        {
            // If neither IsFolderStyle nor IsFlatStyle is true, Start changes no icons and draws
            // no layout.
            if (VideoSourceWrapper.Instance.IsFolderStyle())
            {
                RenderFolderStyleUI();
            }
            else if (VideoSourceWrapper.Instance.IsFlatStyle())
            {
                RenderFlatStyleUI();
            }
        }
        public void RenderFlatStyleUI()
        {
            // Checking activeSelf first means SetActive is only called when the icon's state
            // actually changes.
            if (!folderIcon.gameObject.activeSelf)
            {
                folderIcon.gameObject.SetActive(true);
            }

            if (flatIcon.gameObject.activeSelf)
            {
                flatIcon.gameObject.SetActive(false);
            }
            categoryController.RenderFlatStyleUI();
        }

        public void RenderFolderStyleUI()
        {
            if (folderIcon.gameObject.activeSelf)
            {
                folderIcon.gameObject.SetActive(false);
            }

            if (!flatIcon.gameObject.activeSelf)
            {
                flatIcon.gameObject.SetActive(true);
            }
            // Clears the selected folder before CategoryController draws the folder view; the flat
            // path leaves the current folder as it is.
            VideoSourceWrapper.Instance.SetCurrentFolder(null);
            categoryController.RenderFolderStyleUI();
        }

        private void HandleClick()
        {
            // The return comes before the Umeng event, so clicks in the featured category log
            // nothing and change nothing.
            if (VideoSourceWrapper.Instance.GetCurrentCategory() == DataModels.MediaType.FEATURED_VIDEO)
            {
                return;
            }

            PluginUtils.Umeng.Event("unity_click_switch_browser_mode");

            // The else-if flips the style exactly once; if neither style is set, the reload and
            // analytics below still run.
            if (VideoSourceWrapper.Instance.IsFlatStyle())
            {
                VideoSourceWrapper.Instance.SetVideoBrowseStyle(VideoBrowseStyle.FolderStyle);
                RenderFolderStyleUI();

            } else if (VideoSourceWrapper.Instance.IsFolderStyle())
            {
                VideoSourceWrapper.Instance.SetVideoBrowseStyle(VideoBrowseStyle.FlatStyle);
                RenderFlatStyleUI();
            }
            mainMenuCanvas.ReloadingItems();

            // The style is read after the flip, so "set_to" records the newly chosen style, for
            // example FolderStyle after leaving flat style.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("set_to", VideoSourceWrapper.Instance.GetVideoBrowseStyle().ToString());
            UnityEngine.Analytics.Analytics.CustomEvent("browse_style_click", parameters);
            parameters = new Dictionary<string, object>();
            parameters.Add("set_to", VideoSourceWrapper.Instance.GetVideoBrowseStyle().ToString());
            Answers.LogCustom("browse_style_click", parameters);

        }
    }
}
