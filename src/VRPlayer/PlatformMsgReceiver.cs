/*
 * Receives JSON string messages from native code addressed to this object by method name and
 * passes them to the local data service. A video-list message is parsed by IOSDataServicePlugin
 * into LocalVideoMedia items, which are delivered when parsing succeeds, and the search is then
 * marked complete. An open-video message is parsed into NativeMsg and turned into an intent video,
 * and the player scene loads only if that succeeds.
 */
using UnityEngine;
using VRPlayer.DataModels;
using System.Collections.Generic;
using VRPlayer.Utils;
using VRPlayer.MedaiPlayer;
using VRPlayer.Plugins;

namespace VRPlayer
{
    public class PlatformMsgReceiver : MonoBehaviour
    {
        public void OnVideosInfo(string videosInfo)
        {
            _OnVideosInfo(videosInfo);
        }

        void _OnVideosInfo(string videosInfo)
        {
            List<LocalVideoMedia> localVideoMedias = IOSDataServicePlugin.JsonToVideoMediaList(videosInfo);
            if (localVideoMedias != null)
            {
                VideoSourceWrapper.Instance.LocalDataService.OnGetVideosCompleted(localVideoMedias);
            }
            // Completion is reported even when parsing returned null, so a search still finishes
            // on malformed input.
            VideoSourceWrapper.Instance.LocalDataService.OnSearchCompleted();
        }

        public void OnEnterFromNative(string msg)
        {
            _OnEnterFromNative(msg);
        }

        void _OnEnterFromNative(string msg)
        {
            NativeMsg deSerializeNativeMessage = new NativeMsg();
            deSerializeNativeMessage = JsonUtility.FromJson<NativeMsg>(msg);

            int timeStamp = 0;
            int duration = 0;
            // A missing or non-numeric field leaves the value at 0, because TryParse sets its out
            // value to 0 when it fails.
            int.TryParse(deSerializeNativeMessage.timeStamp, out timeStamp);
            int.TryParse(deSerializeNativeMessage.duration, out duration);

            bool generatedSuccesss = VideoSourceWrapper.Instance.LocalDataService.GenerateIntentVideoByPath(deSerializeNativeMessage.videoPath, timeStamp, duration);
            if (generatedSuccesss)
            {
                SceneUtils.LoadVideoPlayer();
            }
        }

        /// <summary>
        /// Field names must match the JSON keys for JsonUtility to fill them. Numbers arrive as
        /// strings and are parsed afterwards.
        /// </summary>
        private class NativeMsg
        {
            public string videoTitle;
            public string videoPath;
            public string timeStamp;
            public string duration;
        }
    }
}
