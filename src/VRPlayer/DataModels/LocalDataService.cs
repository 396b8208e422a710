/*
 * Connects the native data service plugin to the shared VideoSourceManager for videos stored on
 * the device. Construction starts and binds the plugin and registers a callback built around this
 * object. OnPublishVideoMedia and OnGetVideosCompleted add each incoming video both to the
 * LOCAL_VIDEO category and to its folder, and thumbnail updates are copied onto the stored copies.
 * The two coroutines only notify the listener and start the plugin call, and
 * GenerateIntentVideoByPath turns a file path into a LocalVideoMedia set as the manager's
 * IntentVideo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.Plugins;
using VRPlayer.Utils;

namespace VRPlayer.DataModels
{
	public class LocalDataService : IDataServiceMediumCallBack
	{
		private VideoSourceManager manager;

        private LocalDataServiceListener listener;

		/// <summary>
		/// The plugin is started and bound first, and only then gets the callback that wraps this
		/// service.
		/// </summary>
		public LocalDataService (VideoSourceManager manager) {
			this.manager = manager;
            DataServicePlugin.Instance.StartService();
            DataServicePlugin.Instance.BindService();
            AndroidDataServiceMediumCallback callback = new AndroidDataServiceMediumCallback(this);
            DataServicePlugin.Instance.SetDataServiceMediumCallback(callback);
        }

        public void SetDataServiceListener (LocalDataServiceListener listener)
        {
            this.listener = listener;
        }

        public DataServicePlugin DataServicePluginInstance
        {
            get {
                return DataServicePlugin.Instance;
            }
        }

        public IOSDataServicePlugin IOSDataServicePluginInstance
        {
            get {
				return IOSDataServicePlugin.Instance;
            }
        }

        /// <summary>
        /// The video goes into the category and into the folder returned by GetFolderFromVideo;
        /// VideoFolder.AddVideo skips it if its Path is already present.
        /// </summary>
        public void OnPublishVideoMedia(LocalVideoMedia videoMedia)
        {
            manager.AddVideoToCategory(videoMedia, MediaType.LOCAL_VIDEO);
            VideoFolder videoFolder = manager.GetFolderFromVideo(videoMedia);
            videoFolder.AddVideo(videoMedia);
        }

        /// <summary>
        /// Finds the stored entries equal by Path and copies ThumbnailPath, Thumbnail and Duration
        /// onto them; a video not yet stored is left out of both updates.
        /// </summary>
        public  void OnUpdateThumbnailData (LocalVideoMedia videoMedia)
		{
            VideoCategory videoCategory = manager.VideoCategoryDict ()[MediaType.LOCAL_VIDEO];
            videoCategory.UpdateVideo(videoMedia);
            VideoFolder videoFolder = manager.GetFolderFromVideo(videoMedia);
            videoFolder.UpdateVideo(videoMedia);
        }

		public  void OnSearchCompleted ()
		{
            if (listener != null)
            {
                listener.OnSearchCompleted();
            }
        }

		/// <summary>
		/// Publishes every video first, then reports success once for the whole batch.
		/// </summary>
		public void OnGetVideosCompleted (List<LocalVideoMedia> videoMedias)
		{
			foreach (LocalVideoMedia video in videoMedias) {
				this.OnPublishVideoMedia (video);
			}

            if (listener != null)
            {  
                listener.OnLoadDataSuccess();
            }

        }

		public  bool GenerateIntentVideoByPath (string intentVideoPath)
		{
			return GenerateIntentVideoByPath (intentVideoPath, 0, 0);
		}

		/// <summary>
		/// Splits at the last '/': "/videos/a.mp4" gives Name "a.mp4" and ParentPath "/videos/", so
		/// Path rebuilds the input; with no '/', the whole string becomes Name and ParentPath is
		/// empty. A new Guid becomes the Id.
		/// </summary>
		public  bool GenerateIntentVideoByPath (string intentVideoPath, int timeStamp, int duration)
		{
			if (string.IsNullOrEmpty (intentVideoPath)) {
				return false;
			}
            int lastIndexOf = intentVideoPath.LastIndexOf ('/');
			string intentVideoName = intentVideoPath.Substring (lastIndexOf + 1);

			LocalVideoMedia intentVideo = new LocalVideoMedia ();
			intentVideo.Id=System.Guid.NewGuid().ToString();
			intentVideo.Name = intentVideoName;
			intentVideo.ParentPath = intentVideoPath.Substring (0, lastIndexOf +1);
			// Duration must be set before LastWatched, because the setter clamps to Duration:
			// timeStamp 120000 with duration 90000 stores 90000. With timeStamp 0 both are
			// skipped, and any resume position already saved for this Path stays.
			if (timeStamp != 0) {
				intentVideo.Duration = duration;
				intentVideo.LastWatched = timeStamp;
			}

            manager.IntentVideo = intentVideo;

            return true;
		}

		/// <summary>
		/// Notifies the listener, starts the plugin refresh and ends after one frame without
		/// waiting for any result.
		/// </summary>
		public  IEnumerator RefreshLocalVideo ()
		{
            if (listener != null)
            {
                listener.OnStartSearch();
            }

            DataServicePluginInstance.StartRefresh ();
			yield return null;
		}

		/// <summary>
		/// Same pattern as RefreshLocalVideo, but asks the plugin for the video list.
		/// </summary>
		public IEnumerator LoadingLocalVideo ()
		{
            if (listener != null)
            {
                listener.OnStartLoad();
            }

            DataServicePluginInstance.GetVideosByCallback ();
			yield return null;
		}
    }
}
