/*
 * Implements a Java callback interface through AndroidJavaProxy so that the Java data service can
 * call into C#. Java invokes the handler methods by name. Each one converts Java video objects
 * into LocalVideoMedia with transformToVideoMedia and forwards the result to the
 * IDataServiceMediumCallBack given at construction. While that callback is null, the notifications
 * are dropped, although onGetVideosCompleted still converts the whole list first.
 */
using UnityEngine;
using VRPlayer.DataModels;
using System.Collections.Generic;
using System.IO;

namespace VRPlayer.Plugins {
	public class AndroidDataServiceMediumCallback : AndroidJavaProxy {
		
		private IDataServiceMediumCallBack  callBack = null;
		
		/// <summary>
		/// The string must be the fully qualified name of the Java interface, or Java cannot use
		/// this proxy as its callback.
		/// </summary>
		public AndroidDataServiceMediumCallback (IDataServiceMediumCallBack  dataServiceCallBack) : base("com.vallanor.moonplayer.dataservice.IDataServiceMediumCallback") {
			this.callBack = dataServiceCallBack;
		}
		
		/// <summary>
		/// The lower-case name matches the Java interface method, which the proxy dispatches by
		/// name.
		/// </summary>
		void onPublishVideoMedia (AndroidJavaObject videoMedia) {
			if(this.callBack != null) {

				LocalVideoMedia publishedVideo = this.transformToVideoMedia(videoMedia);
				this.callBack.OnPublishVideoMedia(publishedVideo);

			}
		}

		void onUpdateThumbnail (AndroidJavaObject videoMedia) {
			if(this.callBack != null) {

				this.callBack.OnUpdateThumbnailData(this.transformToVideoMedia(videoMedia));

			}
		}

		void onSearchCompleted () {
			if(this.callBack != null) {
				
				this.callBack.OnSearchCompleted();
				
			}
		}

		void onGetVideosCompleted(AndroidJavaObject videoMedias) {
			// The Java list is read with size and get. Each element is disposed after being copied
			// so its JNI reference is released inside the loop.
			int size = videoMedias.Call<int>("size");
			List<LocalVideoMedia> getVideoMediaList = new List<LocalVideoMedia>();

			for(int i=0; i<size; i++) {
				AndroidJavaObject videoMedia = videoMedias.Call<AndroidJavaObject>("get", new object[]{i});
				getVideoMediaList.Add(this.transformToVideoMedia(videoMedia));
				videoMedia.Dispose();
			}

			if(this.callBack != null) {
				
				this.callBack.OnGetVideosCompleted(getVideoMediaList);
				
			}

		}


		/// <summary>
		/// Receives a Java notification and intentionally does nothing with it.
		/// </summary>
		void onNotExistVideoMedia(AndroidJavaObject videoMedia) {
			
		}
		
		private LocalVideoMedia transformToVideoMedia(AndroidJavaObject videoMedia) {
			string id = videoMedia.Call<string>("getId");
			string name = videoMedia.Call<string>("getName");
			string parentPath = videoMedia.Call<string>("getParentPath");
			string thumbnailPath = videoMedia.Call<string>("getThumbnailPath");
			long duration = videoMedia.Call<long>("getDuration");
			string hashValue = videoMedia.Call<string>("getHashValue");
			long fileSize = videoMedia.Call<long>("getFileSize");
			
			LocalVideoMedia newVideoMedia = new LocalVideoMedia();
			newVideoMedia.Id = id;
			newVideoMedia.Name = name;
			// A directory separator is appended, so "/sdcard/Movies" becomes "/sdcard/Movies/" and
			// can be joined directly with a file name.
			newVideoMedia.ParentPath = parentPath + Path.DirectorySeparatorChar;
			newVideoMedia.ThumbnailPath = thumbnailPath;
			newVideoMedia.HashValue = hashValue;
			newVideoMedia.Duration = duration;
			newVideoMedia.FileSize = fileSize;
			
			return newVideoMedia;
		}
		

   
	}
}
