/*
 * Downloads the single guide video description in a coroutine, picks its default source and stores
 * it as the manager's NoviceHelpVideo. The request URL is built once in the constructor and
 * carries lang=0 when LocaleLuaguageUtils.isCN returns true and lang=1 otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRPlayer.MedaiPlayer;
using VRPlayer.Constants;
using VRPlayer.Utils;

namespace VRPlayer.DataModels
{
	public class NoviceHelpDataService
	{
		private string NOVICE_HELP;

		private VideoSourceManager videoSourceManager;

		public NoviceHelpDataService(VideoSourceManager manager) {
            NOVICE_HELP = HttpConstant.SERVER_ADDRESS + "guide/video/?lang=" + currentLanguage;
            this.videoSourceManager = manager;
		}

		private static int currentLanguage {
			get {
				if (LocaleLuaguageUtils.isCN ()) {
					return 0;
				}
				return 1;
			}
		}

		/// <summary>
		/// Must be run as a coroutine; the WWW is disposed whether or not the request succeeds.
		/// </summary>
		public IEnumerator RequestNoviceVideo() {
			Uri noviceVideoUri = new Uri (NOVICE_HELP);
			WWW www = new WWW(noviceVideoUri.AbsoluteUri);
			yield return www;
			// A failed or empty response leaves NoviceHelpVideo unchanged.
			if(string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text)){
				FeaturedVideoMedia video =  JsonUtility.FromJson<FeaturedVideoMedia>(www.text);
				video.InitJsonConvertDefaultSource ();
				videoSourceManager.NoviceHelpVideo = video;
			}
			www.Dispose();
		}
	}
}
