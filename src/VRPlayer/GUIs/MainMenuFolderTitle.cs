/*
 * Keeps a Text showing the current folder's name while the video source is in folder style, and
 * falls back to the localized root title when no folder is current. Awake sets the initial text.
 * Update re-reads the folder every frame and writes the Text only when the name changes.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.DataModels;
using VRPlayer.i18n;
using VRPlayer.MedaiPlayer;


namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(Text))]
    public class MainMenuFolderTitle : MonoBehaviour
    {
        private Text folderTitle;
        private string lastTitle;

        private void Awake()
        {
            folderTitle = GetComponent<Text>();
            if (VideoSourceWrapper.Instance.IsFolderStyle())
            {
                VideoFolder folder = VideoSourceWrapper.Instance.GetCurrentFolder();
                if (folder == null)
                {
                    folderTitle.text = Translation.GetLanguage("ROOT_FOLDER_TITLE");
                }
                else
                {
                    folderTitle.text = folder.FolderName;
                }
                lastTitle = folderTitle.text;
            }
        }

        void Update()
        {
            if (!VideoSourceWrapper.Instance.IsFolderStyle())
            {
                return;
            }
            string name = Translation.GetLanguage("ROOT_FOLDER_TITLE");
            VideoFolder folder = VideoSourceWrapper.Instance.GetCurrentFolder();
            if (folder != null)
            {
                name = folder.FolderName;
            }
            // Comparing against lastTitle avoids reassigning the same text on every frame.
            if (name != lastTitle)
            {
                folderTitle.text = name;
                lastTitle = name;
            }
        }
    }
}
