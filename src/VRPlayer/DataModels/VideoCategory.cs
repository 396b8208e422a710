/*
 * Holds one category's videos: a duplicate-free flat list for local videos and a map from each
 * featured category to its videos. Both collections are created in the constructor and have
 * private setters that nothing else here uses, so callers can keep references to them. Duplicates
 * are judged by BaseVideoMedia.Equals, that is by Path.
 */
using System;
using System.Collections.Generic;
using VRPlayer.Constants;

namespace VRPlayer.DataModels
{
	public class VideoCategory
	{
		public VideoCategory ()
		{
            VideoMediaList = new List<BaseVideoMedia> ();
            FeaturedCatgoriesDict = new Dictionary<FeaturedCategory, List<BaseVideoMedia>>();
		}

        public Dictionary<FeaturedCategory, List<BaseVideoMedia>> FeaturedCatgoriesDict {
            get;
            private set;
        }

        public List<BaseVideoMedia> VideoMediaList { get; private set;}

        public void AddVideo(BaseVideoMedia videoMedia)
        {
            if (!VideoMediaList.Contains(videoMedia))
            {
                VideoMediaList.Add(videoMedia);
            }
        }

        /// <summary>
        /// Copies the three display fields onto the stored instance equal by Path, so references
        /// already held elsewhere see the change; with no match nothing changes.
        /// </summary>
        public void UpdateVideo(BaseVideoMedia videoMedia)
        {
            int index = VideoMediaList.IndexOf(videoMedia);
            if (index >= 0 && index < VideoMediaList.Count)
            {
                VideoMediaList[index].ThumbnailPath = videoMedia.ThumbnailPath;
                VideoMediaList[index].Thumbnail = videoMedia.Thumbnail;
                VideoMediaList[index].Duration = videoMedia.Duration;
            }
        }

		/// <summary>
		/// Used for featured only
		/// </summary>
		public void AddFeaturedCategoryAndVideos (FeaturedCategory featured, List<FeaturedVideoMedia> videos) {
			// A video whose Path is already in this category is dropped; the category key compares
			// by reference, and Dictionary.Add throws ArgumentException if the same object is
			// added twice.
			List<BaseVideoMedia> videoArrayList = new List<BaseVideoMedia>();

            foreach (FeaturedVideoMedia video in videos) {
                if (!videoArrayList.Contains(video)) {
				    videoArrayList.Add (video);
                }
			}

			FeaturedCatgoriesDict.Add (featured, videoArrayList);
		}

    }
}
