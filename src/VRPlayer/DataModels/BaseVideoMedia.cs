/*
 * Holds the data for one playable video and keeps two per-video settings, the resume position and
 * the render type, in PlayerPrefs under keys built from Path plus a suffix. LastWatched and
 * RenderType read PlayerPrefs lazily, fall back to 0 or "mono" when the entry is missing or
 * unusable, and write back only on change. SetProjection and SetStereo rewrite RenderType through
 * lookup tables that change one axis, projection or stereo layout, and keep the other. Equality
 * and hashing depend only on Path, so list lookups in VideoCategory and VideoFolder treat two
 * objects with the same Path as one video.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VRPlayer.Constants;
using VRPlayer.Utils;

namespace VRPlayer.DataModels
{
	[Serializable]
	public class BaseVideoMedia
	{		
		/// <summary>
		/// Public fields are what JsonUtility reads and writes; the virtual properties below wrap
		/// them so subclasses can redirect them to other fields.
		/// </summary>
		public string id;

		public string name;

		public string thumbnailPath;

		public long duration;

		public string path;

		/// <summary>
		/// Cache of the resume position; the LastWatched getter overwrites it from PlayerPrefs on
		/// every read.
		/// </summary>
		private int lastWatched;

		/// <summary>
		/// Null until RenderType is first read or set; once filled, the base getter returns it
		/// without touching PlayerPrefs.
		/// </summary>
		protected string renderType;

		public List<String> subtitles;

		public List<String> Subtitles {
			get { return subtitles; }
			set { subtitles= value; }
		}

        public TrackItem[] AudioTracks { get; set; }

		protected string currentSubtitle;

		public virtual string CurrentSubtitle {
			get { return currentSubtitle; }
			set { currentSubtitle = value; }
		}

		public string CurrentAudioTrack { get; set; }

		public virtual string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		
		public virtual string Name 
		{ 
			get 
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public virtual string ThumbnailPath 
		{ 
			get 
			{
				return thumbnailPath;
			}
			set
			{
				thumbnailPath = value;
			}
		}

		/// <summary>
		/// A property rather than a public field, so JsonUtility leaves it out; it holds the loaded
		/// texture.
		/// </summary>
		public Texture2D Thumbnail { get; set; }
		
		public virtual long Duration 
		{ 
			get 
			{
				return duration;
			}
			set
			{
				duration = value;
			}
		}

		public virtual String Path 
		{ 
			get 
			{
				return path;
			}
			set
			{
				path = value;
			}
		}

		/// <summary>
		/// PlayerPrefs key for the resume position; every object with the same Path shares it, and
		/// a null Path gives just ":LastWatched".
		/// </summary>
		public virtual string LastWatchedHashCode
		{ 
			get 
			{
				return Path + ":LastWatched";
			}				
		}

		public virtual string RenderTypeHashCode
		{ 
			get 
			{
				return Path + ":RenderType";
			}
		}

		public int LastWatched {
			get 
			{
                // Re-reads PlayerPrefs on every access, so the result reflects writes made through
                // any object with the same Path.
                if (PlayerPrefs.HasKey(LastWatchedHashCode))
                {
                    string str = PlayerPrefs.GetString(LastWatchedHashCode);
                    int watched;
                    // A stored value that is not an integer is logged and read as 0, but the entry
                    // is not rewritten.
                    if (Int32.TryParse(str, out watched))
                    {
                        lastWatched = watched;
                    }
                    else
                    {
                        DebugUtil.LogError("PlayerPrefs corrupted LastWatched: " + str);
                        lastWatched = 0;
                    }
                } else
                {
                    lastWatched = 0;
                }
                return lastWatched;
			}
			set 
			{
				// Clamps to 0..Duration: with Duration 5000, 7000 becomes 5000 and -3 becomes 0;
				// with Duration 0 every value becomes 0. The result is never larger than the int
				// argument, so the cast below keeps it intact.
				long val = Math.Max (0, (Math.Min (value, Duration)));
				// Skips the PlayerPrefs write when the stored value is unchanged.
				if (LastWatched != val) {
					lastWatched = (int)val;
					PersistLastWatched ();
				}
			} 			
		}

		public virtual string RenderType
		{
			get 
			{
                if (renderType != null)
                {
                    return renderType;
                }
                // Falls back to "mono" when the key is absent or holds a value
                // VideoRenderType.IsValidValue rejects, and writes the fallback so later loads
                // find it.
                if (PlayerPrefs.HasKey(RenderTypeHashCode))
                {
                    string str = PlayerPrefs.GetString(RenderTypeHashCode);
                    if (VideoRenderType.IsValidValue(str))
                    {
                        renderType = str;
                    }
                    else
                    {
                        DebugUtil.LogError("VideoMedia bad PlayerPrefs value:" + str);
                        renderType = "mono";
                        PersistRenderType();
                    }
                }
                else
                {
                    renderType = "mono";
                    PersistRenderType();
                }
                return renderType;
            }
			set 
			{
				// An invalid value throws here, so it never reaches renderType or PlayerPrefs
				// through this setter.
				if (!VideoRenderType.IsValidValue(value)) {
					throw new System.ArgumentException ("Setting invalid RenderType value:" + value);
				}
				// Compares against the cached field, not the getter, so while the field is still
				// null any value counts as a change and is written.
				if (value != renderType) {
					renderType = value;
					PersistRenderType ();
				}
			} 
		}

		protected void PersistRenderType()
		{
			PlayerPrefs.SetString (RenderTypeHashCode, renderType);
		}

		protected void PersistLastWatched(){
            PlayerPrefs.SetString(LastWatchedHashCode, lastWatched.ToString());
		}

		/// <summary>
		/// Moves the current render type to the given projection and keeps its stereo layout, e.g.
		/// stereo_sbs with _180 becomes one_eighty_stereo_sbs, and panoramic with _2D becomes mono.
		/// Reading RenderType first loads or defaults it, and the assignment goes through the
		/// validating setter.
		/// </summary>
		public void SetProjection(VideoProjectionType projection) {

			Dictionary<string, string> dict = null; // lookup table for transforming render types

			if (projection == VideoProjectionType._2D) {
				dict = new Dictionary<string, string> {
					{ "mono", "mono" },
					{ "stereo_sbs", "stereo_sbs" },
					{ "stereo_ou", "stereo_ou" },
					{ "panoramic", "mono" },
					{ "panoramic_stereo_ou", "stereo_ou" },
					{ "panoramic_stereo_sbs", "stereo_sbs" },
                    { "one_eighty", "mono" },
                    { "one_eighty_stereo_sbs", "stereo_sbs" },
                    { "one_eighty_stereo_ou", "stereo_ou" }
                };
			}
			if (projection == VideoProjectionType._180) {
				dict = new Dictionary<string, string> {
					{ "mono", "one_eighty" },
					{ "stereo_sbs", "one_eighty_stereo_sbs" },
					{ "stereo_ou", "one_eighty_stereo_ou" },
					{ "panoramic", "one_eighty" },
					{ "panoramic_stereo_ou", "one_eighty_stereo_ou" },
					{ "panoramic_stereo_sbs", "one_eighty_stereo_sbs" },
					{ "one_eighty", "one_eighty" },
					{ "one_eighty_stereo_sbs", "one_eighty_stereo_sbs" },
					{ "one_eighty_stereo_ou", "one_eighty_stereo_ou" }
				};
			}
			if (projection == VideoProjectionType._360) {
				dict = new Dictionary<string, string> {
					{ "mono", "panoramic" },
					{ "stereo_sbs", "panoramic_stereo_sbs" },
					{ "stereo_ou", "panoramic_stereo_ou" },
					{ "panoramic", "panoramic" },
					{ "panoramic_stereo_ou", "panoramic_stereo_ou" },
					{ "panoramic_stereo_sbs", "panoramic_stereo_sbs" },
					{ "one_eighty", "panoramic" },
					{ "one_eighty_stereo_sbs", "panoramic_stereo_sbs" },
					{ "one_eighty_stereo_ou", "panoramic_stereo_ou" }
				};
			}

			// A projection not matched above leaves dict null and RenderType unchanged.
			if (dict != null) {
				RenderType = dict [RenderType];
			}
		}

		/// <summary>
		/// Keeps the projection and replaces the stereo layout: Normal drops it, LeftRight forces
		/// side-by-side, UpDown forces over-under. For example, panoramic_stereo_ou with LeftRight
		/// becomes panoramic_stereo_sbs.
		/// </summary>
		public void SetStereo(VideoStereoType stereo) {

			Dictionary<string, string> dict = null; // lookup table for transforming render types

			if (stereo == VideoStereoType.Normal) { 
				dict = new Dictionary<string, string> {
                    { "mono", "mono" },
					{ "stereo_sbs", "mono" },
					{ "stereo_ou", "mono" },
					{ "panoramic", "panoramic" },
					{ "panoramic_stereo_ou", "panoramic" },
					{ "panoramic_stereo_sbs", "panoramic" },
					{ "one_eighty", "one_eighty" },
					{ "one_eighty_stereo_sbs", "one_eighty" },
					{ "one_eighty_stereo_ou", "one_eighty" }
				};
			}

			if (stereo == VideoStereoType.LeftRight) { 
				dict = new Dictionary<string, string> {
					{ "mono", "stereo_sbs" },
					{ "stereo_sbs", "stereo_sbs" },
					{ "stereo_ou", "stereo_sbs" },
					{ "panoramic", "panoramic_stereo_sbs" },
					{ "panoramic_stereo_ou", "panoramic_stereo_sbs" },
					{ "panoramic_stereo_sbs", "panoramic_stereo_sbs" },
					{ "one_eighty", "one_eighty_stereo_sbs" },
					{ "one_eighty_stereo_sbs", "one_eighty_stereo_sbs" },
					{ "one_eighty_stereo_ou", "one_eighty_stereo_sbs" }
				};
			}

			if (stereo == VideoStereoType.UpDown) { 
				dict = new Dictionary<string, string> {
					{ "mono", "stereo_ou" },
					{ "stereo_sbs", "stereo_ou" },
					{ "stereo_ou", "stereo_ou" },
					{ "panoramic", "panoramic_stereo_ou" },
					{ "panoramic_stereo_ou", "panoramic_stereo_ou" },
					{ "panoramic_stereo_sbs", "panoramic_stereo_ou" },
					{ "one_eighty", "one_eighty_stereo_ou" },
					{ "one_eighty_stereo_sbs", "one_eighty_stereo_ou" },
					{ "one_eighty_stereo_ou", "one_eighty_stereo_ou" }
                };
			}
			if( dict != null)
			{
				RenderType = dict [RenderType];
			}
		}

		/// <summary>
		/// True for the six stereo values; each comparison reads RenderType, which may load from
		/// PlayerPrefs on first use.
		/// </summary>
		public bool IsStereoRenderType{
			get {
                return RenderType == "stereo_sbs" || RenderType == "stereo_ou" ||
                       RenderType == "panoramic_stereo_ou" || RenderType == "panoramic_stereo_sbs" ||
                       RenderType == "one_eighty_stereo_sbs" || RenderType == "one_eighty_stereo_ou";
			}
		}

        /// <summary>
        /// Stores the list, then picks the first entry whose StringUtils.GetBriefFileName result
        /// equals that of Name; with no match or a null list, CurrentSubtitle keeps its previous
        /// value.
        /// </summary>
        public void InitSubtitle(List<string> subtitles) {
            Subtitles = subtitles;
            if (Subtitles != null) {
                foreach (string subtitle in Subtitles) {
                    if (StringUtils.GetBriefFileName(subtitle).Equals(StringUtils.GetBriefFileName(Name))) {
                        CurrentSubtitle = subtitle;
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Hash depends only on Path, 0 when it is null, which keeps it consistent with Equals.
        /// </summary>
        public override int GetHashCode()
		{
			int result = (Path != null ? Path.GetHashCode() : 0);
			return 31 * result;
		}

		/// <summary>
		/// Two objects are equal when both Paths are null or their Paths are equal strings; all
		/// other fields are ignored, and an argument that is not a BaseVideoMedia gives false.
		/// </summary>
		public override bool Equals(object o)
		{
			if (this == o) return true;
			var videoMedia = o as BaseVideoMedia;
			if (videoMedia == null) return false;

			if(Path != null ? !Path.Equals(videoMedia.Path) : videoMedia.Path != null)
				return false;
			
			return true;
		}

    }
}
