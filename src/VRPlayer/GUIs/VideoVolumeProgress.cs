/*
 * A progress bar tied to the device stream volume. Every frame it reads the current and maximum
 * volume, saves the current one in PlayerPrefs and sets the fill to their ratio. A click sets both
 * the player volume and the stream volume.
 */
using UnityEngine;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRVideoGUIInteractiveItem))]
    public class VideoVolumeProgress : BaseProgressBar
    {

        int maxVolume;

        protected override void PostStart()
        {
            maxVolume = PluginUtils.VolumeUtil.getStreamMaxVolume();
            int currentVol = PluginUtils.VolumeUtil.getStreamVolume();
            float lastVol = PlayerPrefs.GetFloat("VOLUME_VALUE");
            if(currentVol >= lastVol || currentVol <= lastVol || lastVol > maxVolume){
                lastVol = currentVol;
                PlayerPrefs.SetFloat("VOLUME_VALUE", lastVol);
                // For example, a current volume of 5 with a maximum of 15 gives a fill of about
                // 0.333.
                progressBarImage.fillAmount = (lastVol / maxVolume);
            }
        }

        void Update(){
            PostStart();
        }

        protected override void ProcessClick(float progress)
        {
            videoController.mediaPlayCtrl.SetVolume(progress);
            // The cast truncates toward zero: a maximum of 15 and a progress of 0.5 give 7, and
            // that integer is saved, while the player receives the raw 0.5.
            int vol = (int)(maxVolume * progress);
            PluginUtils.VolumeUtil.setStreamVolume(vol);
            PlayerPrefs.SetFloat("VOLUME_VALUE", vol);
			PluginUtils.Umeng.Event("unity_volume");
        }
    }
}
