/*
 * Hides its GameObject at Start when the current SDK name appears in deactivateSDKTypes. The
 * current name is fixed to "gvr", so with the default list the object stays active.
 */
using UnityEngine;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    public class DeactivateByVRSDK : MonoBehaviour
    {
        public string[] deactivateSDKTypes = new string[] { "ovr", "mvr" };
        private string currentSDKType;

        void Start()
        {
            currentSDKType = "gvr";

            foreach (var item in deactivateSDKTypes)
            {
                if (currentSDKType == item)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
