/*
 * Runs a recenter countdown each time its object is enabled. OnEnable subscribes to the circular
 * progress and starts it; when the countdown finishes, the video container is rotated to 0, the
 * object disables itself and an analytics event is logged. Disabling, whether from the finish or
 * from outside, resets the progress and removes the subscription, so each enable cycle holds a
 * single handler.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.i18n;

namespace VRPlayer.GUIs {
    public class RecenterController : MonoBehaviour {

        public Text hint;
        public CountDownCircularProgress progress;
        public MedaiPlayer.VideoContainer videoContainer;

        // Use this for initialization
        void Awake () {
            if (hint == null) {
                throw new MissingComponentException ("Hint not attached!");
            }

            if (progress == null) {
                throw new MissingComponentException ("CountDown Progress not attached!");
            }
            
            if (videoContainer == null) {
                throw new MissingComponentException ("VideContainer not attached!");
            }
        }

        // Use this for initialization
        void Start () {
            hint.text = Translation.GetLanguage ("RECENTER_HINT");
        }

        void OnEnable () {
            progress.OnProgressFinish += OnProgressFinish;
            progress.StartCountDown ();
        }

        void OnDisable () {
            progress.Reset ();
            progress.OnProgressFinish -= OnProgressFinish;
        }

        void OnProgressFinish () {
            videoContainer.ForceRotate (0);
            // Deactivating here triggers OnDisable, which resets the countdown for the next time.
            this.gameObject.SetActive (false);
            
            PluginUtils.Umeng.Event ("unity_recenter");
        }

        public CountDownCircularProgress getProgress () {
            return progress;
        }
    }
}
