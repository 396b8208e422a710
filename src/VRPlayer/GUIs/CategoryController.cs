/*
 * Switches the menu's flat-style and folder-style object sets, and its back, refresh and
 * browse-style buttons, from the browse style, current folder and current category held by
 * VideoSourceWrapper. Start applies the initial style once. FixedUpdate reapplies the object
 * visibility on every fixed step, and Update sets the three buttons each frame, so the visible
 * state follows changes made elsewhere without any notification. Awake requires the three button
 * references but not the two arrays.
 */
using UnityEngine;
using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.GUIs
{
    public class CategoryController : MonoBehaviour
    {
        public GameObject backToRootFolderButton;
        public GameObject[] objectInFlatStyle;
        public GameObject[] objectInFolderStyle;
        public GameObject refreshButton;
        public GameObject switchBrowseStyleButton;

        private void Awake()
        {
            if (backToRootFolderButton == null)
            {
                throw new MissingComponentException("BackToRootFolderButton not attached!");
            }

            if (refreshButton == null)
            {
                throw new MissingComponentException("Refresh Button not attached!");
            }

            if (switchBrowseStyleButton == null)
            {
                throw new MissingComponentException("Switch Browse Style not attached!");
            }
        }

        private void Start()
        {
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
            renderStyleUI(false);
        }

        public void RenderFolderStyleUI()
        {
            // Entering folder style resets to the root, then picks the objects from whatever
            // folder is current after that reset.
            VideoSourceWrapper.Instance.SetCurrentFolder(null);
            renderStyleUI(VideoSourceWrapper.Instance.GetCurrentFolder() != null);
        }

        /// <summary>
        /// The two arrays are always set opposite to each other: true shows the folder objects and
        /// hides the flat ones. Null entries are skipped.
        /// </summary>
        private void renderStyleUI(bool isInFolder)
        {
            foreach (GameObject obj in objectInFolderStyle)
            {
                if (obj != null)
                {
                    obj.SetActive(isInFolder);
                }
            }

            foreach (GameObject obj in objectInFlatStyle)
            {
                if (obj != null)
                {
                    obj.SetActive(!isInFolder);
                }
            }
        }

        private void FixedUpdate()
        {
            // Folder objects show only while browsing inside a folder in folder style; at the root
            // of folder style, as in flat style, the flat set is shown.
            var isInFolder = VideoSourceWrapper.Instance.GetCurrentFolder() != null &&
                       VideoSourceWrapper.Instance.IsFolderStyle();
            renderStyleUI(isInFolder);
        }

        private void Update()
        {
            // The back button is changed only in folder style; in flat style it keeps whatever
            // state it last had.
            if (VideoSourceWrapper.Instance.IsFolderStyle())
            {
                if (VideoSourceWrapper.Instance.GetCurrentFolder() == null)
                {
                    backToRootFolderButton.SetActive(false);
                }
                else
                {
                    backToRootFolderButton.SetActive(true);
                }
            }

            // Inside a folder, refresh is offered but switching style is not; otherwise featured
            // videos hide both buttons and every other category shows both.
            if (VideoSourceWrapper.Instance.IsFolderStyle() &&
                VideoSourceWrapper.Instance.GetCurrentFolder() != null)
            {
                refreshButton.SetActive(true);
                switchBrowseStyleButton.SetActive(false);
            }
            else if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.LOCAL_VIDEO)
            {
                refreshButton.SetActive(true);
                switchBrowseStyleButton.SetActive(true);
            }
            else if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.FEATURED_VIDEO)
            {
                refreshButton.SetActive(false);
                switchBrowseStyleButton.SetActive(false);
            }
            else
            {
                refreshButton.SetActive(true);
                switchBrowseStyleButton.SetActive(true);
            }
        }
    }
}
