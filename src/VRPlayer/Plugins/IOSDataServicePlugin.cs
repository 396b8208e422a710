/*
 * Bridges to native iOS code. GetVideosInfo calls the statically linked _GetVideoInfos function,
 * and JsonToVideoMediaList turns a JSON reply shaped like {"videos":[...]} into a list. In this
 * program that reply reaches PlatformMsgReceiver.OnVideosInfo, which calls the converter. Instance
 * is created lazily through a holder class, although the public constructor also allows separate
 * instances.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using VRPlayer.DataModels;
namespace VRPlayer.Plugins
{
    public class IOSDataServicePlugin
    {
        /// <summary>
        /// "__Internal" binds to a function linked into the app binary itself rather than to a
        /// separate library.
        /// </summary>
        [DllImport("__Internal")]
        static extern void _GetVideoInfos();

        private class IOSVideoJsonObj
        {
            public LocalVideoMedia[] videos;
        }


        public IOSDataServicePlugin()
        {
        }

        public static IOSDataServicePlugin Instance
        {
            get
            {
                return SingletonHolder.instance;
            }
        }

        public void GetVideosInfo()
        {
            _GetVideoInfos();
        }


        public static List<LocalVideoMedia> JsonToVideoMediaList(string videosJson)
        {
            IOSVideoJsonObj videos = new IOSVideoJsonObj();
            videos = JsonUtility.FromJson<IOSVideoJsonObj>(videosJson);
            // Null is returned both when parsing gives nothing and when the JSON has no videos
            // array. Otherwise the array is copied into a new list.
            if (videos == null || videos.videos == null)
            {
                return null;
            }
            return new List<LocalVideoMedia>(videos.videos);
        }

        private static class SingletonHolder
        {
            public static IOSDataServicePlugin instance;

            static SingletonHolder()
            {
                instance = new IOSDataServicePlugin();
            }
        }
    }

    
}
