/*
 * Wraps a Java DataServiceMedium object, created with the current Unity activity, and exposes its
 * service lifecycle and refresh calls through IDataServiceMedium. The single instance is created
 * on the first access to Instance, by the static constructor of a nested holder class. Each method
 * forwards to the Java method of the same meaning, and does nothing if the Java object was not
 * created; in that case IsSearching returns false. Apart from IsSearching, results come back
 * through the AndroidDataServiceMediumCallback proxy registered with SetDataServiceMediumCallback
 * rather than as return values.
 */
using UnityEngine;
using VRPlayer.DataModels;
using VRPlayer.Utils;

namespace VRPlayer.Plugins {
	public class DataServicePlugin : IDataServiceMedium
	{
		/// <summary>
		/// The holder's static constructor runs on the first read of instance, which delays
		/// creating the Java object until Instance is used. The runtime runs that type
		/// initialization only once.
		/// </summary>
		private static class SingletonHolder
		{
			public static DataServicePlugin instance;

			static SingletonHolder()
			{
				instance = new DataServicePlugin();
			}
		}
		
		private AndroidJavaObject mActivityContext;					//Current unity activity
		private AndroidJavaObject mDataServiceMediumPlugin;		//Call Java object
		
		public static DataServicePlugin Instance {
			get {
				return SingletonHolder.instance;
			}
		}
		
		/// <summary>
		/// Private, so the only instance is the one the holder creates.
		/// </summary>
		private DataServicePlugin()
		{
			// The current activity is read from Unity's player class and passed to the Java
			// constructor as its context.
			AndroidJavaClass jc  = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			if(jc != null) {
				this.mActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
				this.mDataServiceMediumPlugin = new AndroidJavaObject("com.vallanor.moonplayer.dataservice.DataServiceMedium", mActivityContext);
			}
		}
		
		#region Start refresh data service
		public void StartRefresh ()
		{
			if(this.mDataServiceMediumPlugin != null) {
				this.mDataServiceMediumPlugin.Call("startRefresh");
			}
		}
		#endregion
		
		#region Stop Refresh Data Service 
		public void StopRefresh() {
			if(this.mDataServiceMediumPlugin != null) {
				this.mDataServiceMediumPlugin.Call("stopRefresh");
			}
		}
		#endregion
		
		public void StartService() {
			if(this.mDataServiceMediumPlugin != null) {
				this.mDataServiceMediumPlugin.Call("startService");
			}
		}
		
		public void StopService() {
			if(mDataServiceMediumPlugin != null) {
				this.mDataServiceMediumPlugin.Call("stopService");
			}
		}
		
		public void BindService() {
			if(mDataServiceMediumPlugin != null) {
				this.mDataServiceMediumPlugin.Call("bindService");
			}
		}
		
		public void UnbindService() {
			if(this.mDataServiceMediumPlugin != null) {
				this.mDataServiceMediumPlugin.Call("unbindService");
			}
		}
		
		public bool IsSearching( ) {
			if(this.mDataServiceMediumPlugin != null) {
				return this.mDataServiceMediumPlugin.Call<bool>("isSearching");
			}
			return false;
		}
		
		public void GetVideosByCallback() {
			if(this.mDataServiceMediumPlugin != null) {
				this.mDataServiceMediumPlugin.Call("getVideosByCallback");
			}
		}
		
		/// <summary>
		/// Hands the C# proxy to Java so that later Java events reach the C# handlers.
		/// </summary>
		public void SetDataServiceMediumCallback(AndroidDataServiceMediumCallback callback) {
			if(this.mDataServiceMediumPlugin != null) {
				this.mDataServiceMediumPlugin.Call("setDataServiceMediumCallback", callback);
			}
		}
		
	}

}
