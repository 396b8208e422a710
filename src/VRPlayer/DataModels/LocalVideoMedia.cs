/*
 * A video on the device whose Path is always ParentPath followed by Name, so its PlayerPrefs keys
 * and its equality follow the file location. The fields are public so JsonUtility can read and
 * write them.
 */
using System;
using UnityEngine;
using VRPlayer.Constants;
using VRPlayer.Utils;

namespace VRPlayer.DataModels
{
	[Serializable]
	public class LocalVideoMedia : BaseVideoMedia
	{
		public string videoName;

		public string parentPath;

		public string hashValue;

		public long fileSize;

		/// <summary>
		/// Name and ParentPath are set before anything reads Path; Thumbnail starts as null.
		/// </summary>
		public LocalVideoMedia(String id, string name, String parentPath, String thumbnailPath, string hashValue,long duration, long fileSize)
		{
			this.Id=id;
			this.Name = name;
			this.ParentPath = parentPath;
			Debug.Log (ParentPath);
			this.ThumbnailPath = thumbnailPath;
			this.HashValue = hashValue;
			this.FileSize = fileSize;
			this.Duration = duration;
			this.Thumbnail = null;
		}

		public LocalVideoMedia() {
			if (Subtitles != null)
            {
                foreach (string subtitle in Subtitles)
                {
                    if (StringUtils.GetBriefFileName(subtitle).Equals(StringUtils.GetBriefFileName(Name)))
                    {
                        CurrentSubtitle = subtitle;
                        break;
                    }
                }
            }
		}

		public override string Name 
		{ 
			get 
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		public string ParentPath 
		{ 
			get 
			{
				return parentPath;
			}
			set
			{
				this.parentPath = value;
			}
		}

		public string HashValue
		{ 
			get 
			{
				return hashValue;
			}
			set
			{
				hashValue = value;
			}
		}

		public long FileSize 
		{ 
			get 
			{
				return fileSize;
			}
			set
			{
				this.fileSize = value;
			}
		}

		/// <summary>
		/// Rebuilt on every read by plain concatenation, so ParentPath needs its trailing
		/// separator; a value given to the setter lasts only until the next read.
		/// </summary>
		public override String Path 
		{ 
			get 
			{
				this.path =  ParentPath+Name;
				return path;
			}
			set
			{
				this.path = value;
			}
		}
	}
}
