/*
 * Settings button that sends the player to the novice help scene. A click clears two saved
 * PlayerPrefs keys, then fades the scene camera out and lets the fade-complete event load that
 * scene. The click handler is attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRPlayer.Utils;
using VRPlayer.i18n;

namespace VRPlayer.GUIs {
    public class GuideButton: MonoBehaviour {

        public VideoPlayScene scene;

        private VRVideoGUIInteractiveItem vrInteractiveItem;
        private Text text;

        void Awake () {
            if (scene == null) {
                throw new MissingComponentException ("Scene not attached!");
            }  
        }

        // Use this for initialization
        void Start () {
            text = this.GetComponentInChildren<Text> ();
            text.text = Translation.GetLanguage ("SETTING_HELP");
        }
    
        private void OnEnable () {
            vrInteractiveItem = this.GetComponent<VRVideoGUIInteractiveItem> ();
            vrInteractiveItem.OnClick += HandleClick;
        }

        private void HandleClick () {
            PlayerPrefs.DeleteKey ("NOVICEING");
            PlayerPrefs.DeleteKey ("NOVICE_HELP");

            // The handler is subscribed before the fade starts so the completion event cannot be
            // missed.
            scene.UsedCameraFade.OnFadeComplete += SceneUtils.NoviceHelpScene;
            scene.UsedCameraFade.FadeOut (1);
        }

        private void OnDisable () {
            vrInteractiveItem.OnClick -= HandleClick;
        }
    }
}
