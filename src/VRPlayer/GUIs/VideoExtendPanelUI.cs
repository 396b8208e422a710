/*
 * Panel that lists either subtitles or audio tracks under a localized title. Each init method sets
 * the title and the ExtendCanvas mode, reloads the canvas items and keeps the extend UI
 * interactive. Update closes the panel once the extend UI state says to deactivate and the scene's
 * circular progress is present and hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRPlayer.i18n;

namespace VRPlayer.GUIs {
    public class VideoExtendPanelUI : MonoBehaviour {

        public GameObject container;
        public Text extendTitle;
        public ExtendCanvas extendCanvas;
        public VRPlayer.Scenes.VideoPlayScene videoPlayScene;

        const float UI_ALPHA_CHANGE_SPEED = 0.1f;
        bool extendUITransition = false;

        void Awake () {
            if (container == null) {
                throw new MissingComponentException ("Container not attached!");
            }

            if (extendTitle == null) {
                throw new MissingComponentException ("Extend Title not attached!");
            }

            if (extendCanvas == null) {
                throw new MissingComponentException ("Extend Canvas not attached!");
            }
        }

        void OnEnable () {
            // Moves the container 0.001 down in world y while the panel is active. OnDisable adds
            // the same amount back, so each enable and disable pair leaves the container where it
            // started.
            container.transform.position = new Vector3(container.transform.position.x, container.transform.position.y - 0.001f, container.transform.position.z);
        }

        void OnDisable () {
            container.transform.position = new Vector3(container.transform.position.x, container.transform.position.y + 0.001f, container.transform.position.z);
        }

        public void initSubtitleTitle () {
            extendTitle.text = Translation.GetLanguage ("SUBTITLE_TITLE");
            extendCanvas.CurrentExtendModel = ExtendCanvas.ExtendModel.SUBTITLE;
            extendCanvas.ReloadingItems ();
            VideoExtendUIStateWrapper.Instance.ActivateUIInteractive ();
        }

        public void initTrackTitle () {
            extendTitle.text = Translation.GetLanguage ("TRACK_TITLE");
            extendCanvas.CurrentExtendModel = ExtendCanvas.ExtendModel.TRACK;
            extendCanvas.ReloadingItems ();
            VideoExtendUIStateWrapper.Instance.ActivateUIInteractive ();
        }
        
        void Update () {
            // All four conditions must hold; without a circular progress the panel stays open.
            if (IsExtendUIActive() &&
                VideoExtendUIStateWrapper.Instance.ShouldDeactivateControllerUI() && 
                videoPlayScene.UsedCircularProgress != null &&
                videoPlayScene.UsedCircularProgress.CurrentProgressState == CircularProgress.PROGRESS_STATE.HIDE) {
                this.gameObject.SetActive (false);
            }
        }

        public bool IsExtendUIActive () {
            return this.gameObject.activeSelf;
        }
    }
}
