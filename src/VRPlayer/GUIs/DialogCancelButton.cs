/*
 * Cancel button of the OutsideChain dialog: a click hides the dialog and clears both OutsideChain
 * and OutsideChainVideo on the shared VideoSourceWrapper.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.MedaiPlayer;
using VRPlayer.Utils;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    public class DialogCancelButton : BaseDialogButton
    {
        public GameObject dialog;

        void Awake()
        {
            if (dialog == null)
            {
                throw new MissingComponentException("Diloag Gameobject not attached!");
            }
        }

        protected override void HandleClick()
        {
            dialog.SetActive(false);
            VideoSourceWrapper.Instance.OutsideChain = null;
            VideoSourceWrapper.Instance.OutsideChainVideo = null;
        }
    }
}
