/*
 * Fetches featured content over HTTP with Unity's WWW inside coroutines and stores it in the
 * FEATURED_VIDEO category of the shared VideoSourceManager. RequestFeatureData loads the category
 * list, then each category's videos in turn, picks each video's default source and adds the
 * category with its videos, while the listener, if set, hears about the start, each category's
 * success and errors. The getters read back from that same VideoCategory and treat all categories
 * as one flat list for index access. Request URLs carry lang=0 when LocaleLuaguageUtils.isCN
 * returns true and lang=1 otherwise.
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
	public class FeaturedDataService
	{
		private string CATEGORIES ;

		private VideoSourceManager videoSourceManager;

		private string FEATURED_VIDEOS;

		private string FEATURED_VIDEO;

		/// <summary>
		/// The URLs are built once here, so a later locale change does not reach them;
		/// FEATURED_VIDEOS ends in category_id= and gets each category's id appended.
		/// </summary>
		public FeaturedDataService (VideoSourceManager manager)
		{
            CATEGORIES = HttpConstant.SERVER_ADDRESS + "video/categories/?lang=" + currentLanguage;
            FEATURED_VIDEOS = HttpConstant.SERVER_ADDRESS + "/video/videos/?lang=" + currentLanguage + "&category_id=";
            FEATURED_VIDEO = HttpConstant.SERVER_ADDRESS + "/video/videos/";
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

		private FeaturedDataServiceListener listener;

		public void SetDataServiceListener(FeaturedDataServiceListener listener) {
			this.listener = listener;
		}

		/// <summary>
		/// Must be run as a coroutine; set the listener before starting it if progress callbacks
		/// are wanted.
		/// </summary>
		public IEnumerator RequestFeatureData() {
            if (listener != null) {
				listener.OnStartLoad ();
            }

			Uri asyncTaskUrl = new Uri (CATEGORIES);
		
			WWW www = new WWW (asyncTaskUrl.AbsoluteUri);

			yield return www;

			// A failed category request reports the error and ends the load; a failed
			// per-category request reports it and the load goes on with the next category.
			if (string.IsNullOrEmpty(www.error)) {

				FeaturedCategories jsonObjectListFeaturedCategories = FeaturedCategories.CreateFromJSON (www.text);

				// Categories are fetched one after another, each waiting for the previous
				// response, and the previous WWW is disposed before the next one is created.
				foreach (FeaturedCategory categoty in jsonObjectListFeaturedCategories.results) {

					asyncTaskUrl = new Uri (FEATURED_VIDEOS + categoty.id);
					www.Dispose();
					www = new WWW (asyncTaskUrl.AbsoluteUri);
                    yield return www;
					if (!string.IsNullOrEmpty(www.error)) {
						if (listener != null) {
							listener.OnLoadDataError(www.error);
						}
						continue;
					}
					FeaturedVideos jsonObjectListFeaturedVideos = FeaturedVideos.CreateFromJSON(www.text);

                    // Success is reported once per loaded category, before that category's videos
                    // are stored.
                    if (listener != null)
                    {
                        listener.OnLoadDataSuccess();
					}

					// Each video gets its default source before storage, because Path and the
					// equality checks read CurrentSource.
					foreach (FeaturedVideoMedia video in jsonObjectListFeaturedVideos.results) {
						video.InitJsonConvertDefaultSource ();
					}

					AddFeaturedCategoryToCategory (categoty, jsonObjectListFeaturedVideos.results);
				}
            }
            else if (listener != null) {
				listener.OnLoadDataError(www.error);
            }
			www.Dispose();
        }

        /// <summary>
        /// Coroutine; the fetched video is exposed through IntentVideo only after the request
        /// completes. A failed request leaves IntentVideo unchanged.
        /// </summary>
        public IEnumerator RequestFeatureVideoDataById(string videoId) {
			// The id goes into the path segment, and the language follows the same rule as the
			// other URLs.
			Uri asyncTaskUrl = new Uri (FEATURED_VIDEO + videoId + "/?lang=" + currentLanguage);
			WWW www = new WWW(asyncTaskUrl.AbsoluteUri);

			yield return www;
			if (string.IsNullOrEmpty(www.error)) {
				FeaturedVideoMedia video =  JsonUtility.FromJson<FeaturedVideoMedia>(www.text);
				video.InitJsonConvertDefaultSource ();
				videoSourceManager.IntentVideo = video;
			}
		
		}

		/// <summary>
		/// Returns a new list of the keys, so changing it does not change the stored categories.
		/// </summary>
		public List<FeaturedCategory> GetFeaturedCategories() {
			VideoCategory videoCategory = videoSourceManager.VideoCategoryDict()[MediaType.FEATURED_VIDEO];
			return new List<FeaturedCategory>(videoCategory.FeaturedCatgoriesDict.Keys);
		}

		public List<BaseVideoMedia> GetFeaturedVideosByCategory(FeaturedCategory featuredCategory) {
			VideoCategory videoCategory = videoSourceManager.VideoCategoryDict()[MediaType.FEATURED_VIDEO];
			return videoCategory.FeaturedCatgoriesDict[featuredCategory];
		}

		/// <summary>
		/// Treats the categories as one list in the order GetFeaturedCategories gives: with counts
		/// 3 and 5, index 4 passes the first category (offset 3) and returns item 1 of the second.
		/// An index at or beyond the total returns a new empty BaseVideoMedia instead of throwing.
		/// </summary>
		public BaseVideoMedia GetFeaturedVideoAtIndex(int index) {

			List<FeaturedCategory> categories = GetFeaturedCategories();

			int categoriesCount = categories.Count;

			int carculateIndex = 0; 

			for (int i = 0; i < categoriesCount; i++) {

				List<BaseVideoMedia> contentItems = GetFeaturedVideosByCategory (categories [i]);

				if (index < carculateIndex + contentItems.Count) {
					return contentItems[index - carculateIndex];
				}

				carculateIndex += contentItems.Count;
			}

			return new BaseVideoMedia();
		}

		/// <summary>
		/// Sum of the video counts across all categories, which is the bound for
		/// GetFeaturedVideoAtIndex.
		/// </summary>
		public int GetCurrentPageFeaturedVideoCount(){
			List<FeaturedCategory> categories = GetFeaturedCategories();

			int categoriesCount = categories.Count;

			int totalCount = 0; 

			for (int i = 0; i < categoriesCount; i++) {

				List<BaseVideoMedia> contentItems = GetFeaturedVideosByCategory (categories [i]);

				totalCount += contentItems.Count;
			}
			return totalCount;
		}

		/// <summary>
		/// Throws KeyNotFoundException when the manager has no FEATURED_VIDEO category, and that
		/// exception ends the RequestFeatureData coroutine.
		/// </summary>
		private void AddFeaturedCategoryToCategory (FeaturedCategory featured, List<FeaturedVideoMedia> videos) {

			if (!(videoSourceManager.VideoCategoryDict().ContainsKey (MediaType.FEATURED_VIDEO))) {
				throw new KeyNotFoundException ();
			}

			VideoCategory videoCategory = videoSourceManager.VideoCategoryDict()[MediaType.FEATURED_VIDEO];
			videoCategory.AddFeaturedCategoryAndVideos (featured, videos);
		}

		/// <summary>
		/// True once at least one category has been added.
		/// </summary>
		public bool IsLoadedFeatured {
			get {
				VideoCategory videoCategory = videoSourceManager.VideoCategoryDict () [MediaType.FEATURED_VIDEO];
				return videoCategory.FeaturedCatgoriesDict != null && videoCategory.FeaturedCatgoriesDict.Count != 0;
			}
		}
	}
}
