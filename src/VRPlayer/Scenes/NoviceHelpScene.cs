/*
 * Help scene whose cancel input hands the back action to the current Android activity; the handler
 * is attached in OnEnable and detached in OnDisable, so it only runs while the component is
 * enabled.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using VRPlayer.Utils;

namespace VRPlayer.Scenes
{
	public class NoviceHelpScene : VRInteractionScene
	{
        public NoviceHelpScene()
        {
        }

        private void OnEnable()
        {
            UsedVRInput.OnCancel += HandleCancel;
        }

        private void OnDisable()
        {
            UsedVRInput.OnCancel -= HandleCancel;
        }
        
        private void HandleCancel()
        {

            using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("onBackPressed");
            }
        }
	}
}
