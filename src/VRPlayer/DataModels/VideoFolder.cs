/*
 * One folder of local videos, known by its path and display name, with a duplicate-free video list
 * kept by Path equality in the same way as VideoCategory's list.
 */
using System;
using System.Collections.Generic;

namespace VRPlayer.DataModels
{
    public class VideoFolder
	{
		public string PathName { get; private set; }

		public string FolderName { get; private set; }

        public List<BaseVideoMedia> VideoMediaList { get; private set; }

        public VideoFolder (string pathName, string folderName)
		{
			PathName = pathName;
			FolderName = folderName;
            VideoMediaList = new List<BaseVideoMedia> ();
		}

        public void AddVideo(BaseVideoMedia videoMedia)
        {
            if (!VideoMediaList.Contains(videoMedia))
            {
                VideoMediaList.Add(videoMedia);
            }
        }

        /// <summary>
        /// Updates the stored copy equal by Path with the incoming thumbnail and duration; an
        /// unknown video changes nothing.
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
    }
}
