/*
 * Talks to a local streaming server through Unity WWW coroutines and feeds the videos it lists
 * into a shared VideoSourceManager. ConnectToServer must run first: it fetches the server config
 * into ConnectedServer, then posts to the list endpoint. ParseLocalStreamingDataV6 then turns the
 * reply into AirPlayVideoMedia items, tags each with that server and adds it to the manager's
 * categories and folders. RefreshAirplayData and RequestOutsideChain do nothing until
 * ConnectedServer is set. An optional DataServiceListener hears about each stage, and the
 * Serializable classes below mirror the server's JSON for JsonUtility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.DataModels
{
    public class AirPlayDataService
   {

        /// <summary>
        /// Shared destination for parsed videos and for the outside-chain result; it is given once
        /// by the constructor and never null-checked here.
        /// </summary>
        private VideoSourceManager manager;
        private List<LocalStreamingServerFloder> floders;
        /// <summary>
        /// Optional observer; every callback is guarded by a null check, so leaving it unset only
        /// silences notifications.
        /// </summary>
        private DataServiceListener listener;
        public AirPlayDataService(VideoSourceManager manager)
        {
            this.manager = manager;
           
		}

        public string LoadedAirPlayServer{
            get;
            set;
        }

        /// <summary>
        /// Non-null once ConnectToServer has parsed a config; it stays set even if the later list
        /// request fails, and nothing in this class clears it.
        /// </summary>
        public LocalStreamingServerConfig ConnectedServer{
            get;
            set;
        }

        /// <summary>
        /// Holds the last WWW error from either request in ConnectToServer; it is not reset after a
        /// later success.
        /// </summary>
        public string AirPlayError{
            get;
            set;
        }

        public void SetDataServiceListener(DataServiceListener listener)
        {
            this.listener = listener;
        }

        /// <summary>
        /// 连接airplay服务器并加载本地列表
        /// </summary>
        public IEnumerator ConnectToServer(string _location)
        {
			// new Uri throws for a malformed or relative string before any request is sent, so
			// callers must pass an absolute address.
			Uri location = new Uri (_location);

            UnityEngine.WWW www = new UnityEngine.WWW(location.AbsoluteUri);
            // Yielding a WWW suspends the coroutine until the download ends, so this method only
            // works when run through StartCoroutine.
            yield return www;

            // Connection failure: the error is stored, shown as a toast and sent as an analytics
            // event together with the requested location. Then the listener is told and the
            // coroutine stops with ConnectedServer untouched.
            if (!string.IsNullOrEmpty (www.error)) {
                AirPlayError=www.error;
                PluginUtils.ToastUtils.Instance.ShowToast(www.error);
                string eventId=UmengEventType.UNITY_AIRPLAYER_ERROR;
                Dictionary<string,string> keyValues=new Dictionary<string,string>();
                keyValues.Add(UmengEventType.UNITY_AIRPLAYER_ERROR_ERROR_CONTENT,this.AirPlayError+" "+_location);
                PluginUtils.Umeng.Event(eventId,keyValues);


                if (listener != null) {
                    listener.OnConnectError(www.error);
                }
                yield break;
            }

            // JsonUtility fills only public fields whose names match the JSON keys; a missing key
            // keeps its default, for example version 0.
            this.ConnectedServer = LocalStreamingServerConfig.CreateFromJSON(www.text);

            if (listener != null) {
                listener.OnConnectSuccess();
            }

            // Supplying a post body makes WWW send a POST; the one-byte body causes that, and the
            // Version header is sent with the value 1.
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Version", "1");
            www = new UnityEngine.WWW(this.ConnectedServer.listEndpoint,new byte[1],headers);
            yield return www;

            // A list failure is reported through OnLoadDataError, not OnConnectError, because
            // OnConnectSuccess has already fired for this connection.
            if (!string.IsNullOrEmpty(www.error))
            {
                AirPlayError = www.error;
                PluginUtils.ToastUtils.Instance.ShowToast(www.error);
                 string eventId=UmengEventType.UNITY_AIRPLAYER_ERROR;
                Dictionary<string,string> keyValues=new Dictionary<string,string>();
                keyValues.Add(UmengEventType.UNITY_AIRPLAYER_ERROR_ERROR_CONTENT,this.AirPlayError+" "+_location);
                PluginUtils.Umeng.Event(eventId,keyValues);

                if (listener != null) {
                    listener.OnLoadDataError(www.error);
                }
                yield break;
            }
                
            // The listener hears OnLoadDataSuccess from the parser only when the reply's code is
            // 1.
            ParseLocalStreamingDataV6(www);
        }


       /// <summary>
       /// Polls the connected server's outsidechain path once. Request errors, a null parse result
       /// and code 5006 are all dropped without any callback or toast.
       /// </summary>
       public IEnumerator RequestOutsideChain(){
            if (this.ConnectedServer != null)
            {
                UnityEngine.WWW www = new UnityEngine.WWW(this.ConnectedServer.address+"/outsidechain");
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    OutsideChainResult outsideChainResult = OutsideChainResult.CreateFromJSON(www.text);
                    if (outsideChainResult != null && outsideChainResult.code!=5006)
                    {
                        
                        PluginUtils.Umeng.Event(UmengEventType.UNITY_RECEIVE_PC_PUSH);
                        // Replaces whatever outside-chain video the manager held. The new video
                        // gets a fresh GUID as Id and the origin URL as Name.
                        this.manager.OutsideChain=outsideChainResult.result;
                        this.manager.OutsideChainVideo=new BaseVideoMedia();
                        this.manager.OutsideChainVideo.Id=Guid.NewGuid().ToString();
                        this.manager.OutsideChainVideo.Name=outsideChainResult.result.origin_url;
                        // Path is set only when the result has at least one URL, and only the
                        // first is used; with none, Path keeps the value BaseVideoMedia gives it.
                        if (outsideChainResult.result.urls != null && outsideChainResult.result.urls.Count > 0)
                        {
                            this.manager.OutsideChainVideo.Path=outsideChainResult.result.urls[0];
                        }
                        
                    }
                }
            }
       }


        /// <summary>
        /// Posts again to the list endpoint of the server that is already connected; without one it
        /// returns at once and fires no callbacks.
        /// </summary>
        public IEnumerator RefreshAirplayData()
        {
            if (ConnectedServer!=null) 
            {
                if (listener != null) {
                    listener.OnStartSearch();
                }

                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Version", "1");
                UnityEngine.WWW www = new UnityEngine.WWW(this.ConnectedServer.listEndpoint, new byte[1], headers);
                yield return www;
                // A failed request is ignored here with no error callback, but OnSearchCompleted
                // still fires below so the listener can leave its search state.
                if (string.IsNullOrEmpty(www.error)) {
                    ParseLocalStreamingDataV6(www);
                }

                if (listener != null) {
                    listener.OnSearchCompleted();
                }
            }
        }

        /// <summary>
        ///解析version 6服务端返回结果
        /// </summary>
        public void ParseLocalStreamingDataV6(UnityEngine.WWW www)
        {
            AirPlayResult airPlayResult=AirPlayResult.CreateFromJSON(www.text);

            // Any code other than 1 returns without changing the manager and without calling the
            // listener.
            if (airPlayResult.code != 1) {
                return;
            }

            foreach (AirPlayVideoMedia item in airPlayResult.result)
            {
                // RemoteServer must be set before the item leaves this loop, because Path and
                // CurrentSubtitle throw while it is null; its version also decides how Path is
                // built.
                item.RemoteServer=ConnectedServer;
                item.InitSubtitle(item.Subtitles);

                // Each item is registered twice: in the AIR_PLAY_VIDEO category and in the folder
                // the manager derives from it. Parsing the same list again repeats both calls for
                // every item.
                this.manager.AddVideoToCategory(item, MediaType.AIR_PLAY_VIDEO);
                VideoFolder videoFolder = this.manager.GetFolderFromVideo(item);
                videoFolder.AddVideo(item);
            }

            if (listener != null) {
                listener.OnLoadDataSuccess();
            }
        }

        /// <summary>
        /// True once a server config has been parsed, whether or not its video list loaded.
        /// </summary>
        public bool AirPlayConnected() {
            return this.ConnectedServer != null;
        }
    }
    
/// <summary>
/// 本地流服务器返回的Json目录对象
/// </summary>
[Serializable]
public class LocalStreamServerFloders
{
    public List<LocalStreamingServerFloder> floders;
}



[Serializable]
public class LocalStreamingServerFloder
{
    public List<string> files;
    public List<string> subtitles;
}



/// <summary>
/// Server description returned by the connect request. version selects how AirPlayVideoMedia.Path
/// is built, address is the base for relative paths and for outsidechain, and listEndpoint is the
/// POST target for the video list.
/// </summary>
[Serializable]
	public class LocalStreamingServerConfig
	{
		public int version;
		public string address;
		public string serverName;
		public string serverUuid;
		public string listEndpoint;
		public static LocalStreamingServerConfig CreateFromJSON(string jsonString)
		{
			return UnityEngine.JsonUtility.FromJson<LocalStreamingServerConfig>(jsonString);
		}
	}
	
    /// <summary>
    /// 外链返回的对象
    /// </summary>
    [Serializable]
    public class OutsideChainResult{
        /// <summary>
        /// RequestOutsideChain treats 5006 as the only code that means no push.
        /// </summary>
        public int code;
        public string message;
        public OutsideChain result;
        public static OutsideChainResult CreateFromJSON(string jsonString)
        {
            return UnityEngine.JsonUtility.FromJson<OutsideChainResult>(jsonString);
        }
    }

	/// <summary>
	/// 本地流服务器返回的Json列表对象
	/// </summary>
	[Serializable]
    public class AirPlayResult{
        /// <summary>
        /// ParseLocalStreamingDataV6 accepts only code 1; result holds the video entries.
        /// </summary>
        public int code;
        public string message;
        public List<AirPlayVideoMedia> result;
        public static AirPlayResult CreateFromJSON(string jsonString)
        {
            return UnityEngine.JsonUtility.FromJson<AirPlayResult>(jsonString);
        }
    }


    [Serializable]
    public class OutsideChain
{
    public string origin_url;
    public List<string> urls;
}	


	
    

    /// <summary>
    /// 本地流服务器返回的Json文件对象
    /// </summary>
    [Serializable]
    public class LocalStreamingVideoMetadata
    {
        public List<object> programs;
        public List<Stream> streams;
        public Format format;

		public static LocalStreamingVideoMetadata CreateFromJSON(string jsonString)
		{
			return UnityEngine.JsonUtility.FromJson<LocalStreamingVideoMetadata>(jsonString);
		}

        [Serializable]
        public class Format
        {
            public double duration;
            public long size;
        }

        [Serializable]
        public class Stream
        {
            public int index;
			public string codec_name;
			public string codec_type;
			public int width;
			public int height;
        }
    }

    /// <summary>
    /// WEB端服务器视频对象
    /// </summary>
 	[Serializable]
    public class AirPlayVideoMedia : BaseVideoMedia
    {
        /// <summary>
        /// These are public fields so that JsonUtility can fill them from the list reply; filePath
        /// is what Path returns for servers outside versions 1 to 5.
        /// </summary>
        public string parentPath;
        public string filePath;
		public long fileSize;
		
		public long FileSize{
			get{ return fileSize;}
			set{ fileSize = value;}
		}

		/// <summary>
		/// 获取视频所在文件夹的服务器路径
		/// </summary>
		/// <returns>The parent path.</returns>
		public string ParentPath{
			get{ return parentPath;}
			set{ parentPath = value;}
		}

		/// <summary>
        /// 正在连接的服务器信息
        /// </summary>
        /// <value>The remote server.</value>
        public LocalStreamingServerConfig RemoteServer{
            get;
            set;
        }

		/// <summary>
		/// The getter returns the stored duration times 1000, while the setter stores its value
		/// unscaled: a stored 90 reads back as 90000.
		/// </summary>
		override
		public long Duration { 
			get{ return duration*1000;}
			set{ this.duration = value; }
		}

		/// <summary>
		/// This is null when no server is attached, and a null here would make the Uri constructors
		/// in Path and CurrentSubtitle throw.
		/// </summary>
		public String RemoteServerAddress {
			get { return this.RemoteServer == null ? null : this.RemoteServer.address; }
		}
		/// <summary>
		/// For versions 1 to 5, the stored relative path is joined onto the server address by Uri
		/// resolution, so a leading slash replaces the address's own path. Any other version
		/// returns filePath, including 0 when the JSON lacks the key. The setter writes the base
		/// value, which the getter reads only for versions 1 to 5.
		/// </summary>
		override
		public String Path {
			get { 
				if(RemoteServer == null) {
					throw new Exception("RemoteServer Not Null");
				}
				if (RemoteServer.version >= 1 && RemoteServer.version <= 5) {
					return new Uri(new Uri(RemoteServerAddress), base.Path).AbsoluteUri;
				} else {
					return this.filePath;
				}
			}
			set { base.Path = value; }
		}

		override
		public String CurrentSubtitle{
			get { 
				if(RemoteServer == null) {
					throw new Exception("RemoteServer Not Null");
				}
				// When no subtitle is chosen, this returns null before Path is evaluated.
				if (this.currentSubtitle == null) {
					return null;
				}
				// 倒数'/'的index
				int lastSlashIndex = Path.LastIndexOf('/');
				// 去除文件名部分
				string directoryPath = Path.Substring(0, lastSlashIndex + 1);
				// Keeps Path up to and including its last slash and appends the subtitle name, so
				// a path ending in dir/movie.mp4 with subtitle movie.srt becomes dir/movie.srt.
				// With no slash, LastIndexOf gives -1, the prefix is empty and the name alone is
				// resolved against the address.
				return new Uri(new Uri(RemoteServerAddress), directoryPath + currentSubtitle).AbsoluteUri;
			}
		}

		/// <summary>
		/// Builds an item without JSON. The given path goes to the base value, which is resolved
		/// against the server address only when the server's version is 1 to 5.
		/// </summary>
		public static AirPlayVideoMedia Create(string id,string name,string path,string thumbnailPath,LocalStreamingServerConfig connectedServer,List<string> subtitles)
		{
			AirPlayVideoMedia airPlayVideoMedia = new AirPlayVideoMedia();
			airPlayVideoMedia.Id = id;
			airPlayVideoMedia.Name = name;
			airPlayVideoMedia.Path = path;
			airPlayVideoMedia.ThumbnailPath = thumbnailPath;
			airPlayVideoMedia.RemoteServer = connectedServer;
            airPlayVideoMedia.InitSubtitle(subtitles);
			return airPlayVideoMedia;
		}
    }
}
