/*
 * OK button of the same dialog. A click hides the dialog and clears OutsideChain. Outside the
 * player scene, it also logs an analytics event and fades the scene's camera out over one second,
 * loading the video player scene when the fade completes.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRPlayer.Utils;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    public class DialogOkButton : BaseDialogButton
    {
        public GameObject dialog;
        public bool isPlayerScene;
        public BaseScene scene;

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
            // Only OutsideChain is cleared here; OutsideChainVideo stays set, unlike on cancel.
            VideoSourceWrapper.Instance.OutsideChain = null;

            if (isPlayerScene)
            {
            }
            else
            {
                PluginUtils.Umeng.Event("unity_receive_success_play");
                // scene is used only in this branch, so it must be assigned whenever isPlayerScene
                // is false.
                scene.UsedCameraFade.OnFadeComplete += SceneUtils.LoadVideoPlayer;
                scene.UsedCameraFade.FadeOut(1f, false);
            }
        }
    }
}
