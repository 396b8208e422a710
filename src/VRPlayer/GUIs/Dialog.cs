using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRPlayer.MedaiPlayer;
using VRPlayer.Utils;

namespace VRPlayer.GUIs
{
    /// <summary>
    /// Confirm dialog for playing a link shared from outside the app, with labels taken from the
    /// translation table.
    /// </summary>
    public class Dialog : MonoBehaviour
    {
        public Text title;
        public Text content;
        public Text cancel;
        public Text ok;

        // Use this for initialization
        void Awake()
        {
            if (title == null)
            {
                throw new MissingComponentException("Dialog Title not attached!");
            }
            if (content == null)
            {
                throw new MissingComponentException("Dialog Content not attached!");
            }
            if (cancel == null)
            {
                throw new MissingComponentException("Dialog Cancel not attached!");
            }
            if (ok == null)
            {
                throw new MissingComponentException("Dialog Ok not attached!");
            }
        }

        void OnEnable()
        {
            title.text = i18n.Translation.GetLanguage("DIALOG_TITLE");
            cancel.text = i18n.Translation.GetLanguage("DIALOG_CANCEL");
            ok.text = i18n.Translation.GetLanguage("DIALOG_OK");
            Update();
        }

        void Update()
        {
            // A link pushed while the dialog is open replaces the one shown, as it replaces the one
            // OK plays. With no pending link, the content text keeps whatever it was set to in the
            // scene.
            if (VideoSourceWrapper.Instance.OutsideChain != null)
            {
                content.text = VideoSourceWrapper.Instance.OutsideChain.origin_url;
            }
        }
    }
}
