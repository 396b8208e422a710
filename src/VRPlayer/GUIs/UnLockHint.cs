/*
 * Fills the Text on its own object with the localized hint for leaving lock mode; it fetches the
 * component in Awake and sets the text in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.i18n;

namespace VRPlayer.GUIs {
    public class UnLockHint :  MonoBehaviour {

        private Text textHint;

        void Awake () {
            textHint = GetComponent<Text> ();
        }

        // Use this for initialization
        void Start () {
            textHint.text = Translation.GetLanguage ("SETTING_EXIT_LOCK_MODE");
        }
    }
}
