/*
 * On Start, sets the VR render scale to 1 and QualitySettings.antiAliasing to 1.
 */
using UnityEngine;

namespace VRStandardAssets.Utils
{
    public class VRRenderScale : MonoBehaviour
    {
        private void Start()
        {
            UnityEngine.VR.VRSettings.renderScale = 1f;
            QualitySettings.antiAliasing = 1;
        }
    }
}
