/*
 * Takes a folder-style menu from inside a folder back to its root level when the gaze-interactive
 * item is clicked. It translates its own Text label at Start if one is present, and subscribes
 * HandleClick only while enabled. On click it clears the current folder and asks MainMenuCanvas to
 * rebuild its items.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.i18n;
using VRPlayer.MedaiPlayer;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRInteractiveItem))]
    public class BackToRootFolderButton : MonoBehaviour
    {
        private VRInteractiveItem m_VRInteractiveItem;
        public MainMenuCanvas m_MainMenuCanvas;

        // UI texts for language
        private Text text;

        private void Awake()
        {
            // Check variables
            if (m_MainMenuCanvas == null)
            {
                throw new MissingComponentException("MainMenuCanvas not attached!");
            }

            // Check UI texts
            text = GetComponent<Text>();
        }

        private void Start()
        {
            // Translation text for language
            if (text != null)
            {
                text.text = Translation.GetLanguage("GALLERY");
            }
        }

        private void OnEnable()
        {
            m_VRInteractiveItem = GetComponent<VRInteractiveItem>();
            m_VRInteractiveItem.OnClick += HandleClick;
        }

        private void OnDisable()
        {
            m_VRInteractiveItem.OnClick -= HandleClick;
        }

        private void HandleClick()
        {
            // Already at the root, so nothing is cleared and the menu is not rebuilt.
            if (VideoSourceWrapper.Instance.GetCurrentFolder() == null)
            {
                return;
            }

            // The folder is cleared first because MainMenuCanvas chooses folder or video prefabs
            // from the current folder when it re-creates items after the reload.
            VideoSourceWrapper.Instance.SetCurrentFolder(null);
            m_MainMenuCanvas.ReloadingItems();
        }
    }
}
