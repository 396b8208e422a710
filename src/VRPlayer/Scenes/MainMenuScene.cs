using UnityEngine;
using VRPlayer.Utils;
using VRPlayer.GUIs;
using VRPlayer.MedaiPlayer;
using VRStandardAssets.Utils;

namespace VRPlayer.Scenes
{
	/// <summary>
	/// Main menu scene: it checks its inspector links, polls VideoSourceWrapper for an outside
	/// chain every 3 seconds after a 2-second delay, shows the dialog once one arrives, and maps
	/// the cancel input to folder-back or the Android back action.
	/// </summary>
	public class MainMenuScene : VRInteractionScene
	{
        public Dialog dialog;
        public CylinderListController cylinderListController;

        public MainMenuScene()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            if(dialog == null) {
                throw new MissingComponentException("Dialog not attached!");
            }

            if(cylinderListController == null) {
                throw new MissingComponentException("cylinderListController not attached!");
            }
        }

        private void Start()
        {
            // InvokeRepeating calls by method name, so renaming RequestOutsideChain silently stops
            // the polling.
            InvokeRepeating("RequestOutsideChain", 2f, 3f);
        }

        private void RequestOutsideChain()
        {
            // The request is skipped while the component or its GameObject is not active and
            // enabled.
            if(isActiveAndEnabled) {
                VideoSourceWrapper.Instance.RequestOutsideChain();
            }
        }
        
        protected override void Update()
        {
            base.Update();
            // Checked every frame: the dialog is activated again on each frame that OutsideChain
            // is non-null.
            if(VideoSourceWrapper.Instance.OutsideChain != null) {
                dialog.gameObject.SetActive(true);
            }
        }

        private void OnEnable()
        {
            // Subscribed on enable and removed on disable, so a disabled menu never reacts to
            // cancel and no handler outlives the component.
            UsedVRInput.OnCancel += HandleCancel;
            UsedVRInput.OnLongCancel += HandleLongCancel;
        }

        private void OnDisable()
        {
            UsedVRInput.OnCancel -= HandleCancel;
            UsedVRInput.OnLongCancel -= HandleLongCancel;
        }
        
        private void HandleCancel()
        {
            // Inside a folder in folder style, back returns to the folder list as the top bar's
            // back button does. Otherwise back goes to the Android activity.
            if(VideoSourceWrapper.Instance.IsFolderStyle() && VideoSourceWrapper.Instance.GetCurrentFolder() != null) {
                cylinderListController.topController.HandleBackClick();
            } else {
                // The using block disposes the Java class handle after the current Android
                // activity is asked to handle back.
                using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("onBackPressed");
                }
            }
        }

        private void HandleLongCancel()
        {
        }
	}
}
