/*
 * A progress bar that shows and sets the video renderer distance from the translate value saved in
 * PlayerPrefs, working out the fill again every frame.
 */
using UnityEngine;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRVideoGUIInteractiveItem))]
    public class VideoScreenProgress : BaseProgressBar
    {
        protected override void PostStart()
        {
            float translate = PlayerPrefs.GetFloat("VIDEO_RENDERER_TRANSLATE");
            // For example, a translate of 0, which is also what a missing key reads as, gives 1 -
            // 0.4 / 7.4, about 0.946.
            progressBarImage.fillAmount = 1 - ((translate - (-0.4f)) / (1f - (-6.4f)));
        }

        void Update(){
            PostStart();
        }

        protected override void ProcessClick(float progress)
        {
            videoController.adjustVideoRenderTranslate(1 - progress);
            PluginUtils.Umeng.Event("unity_distance");
        }
    }
}
