/*
 * A featured video parsed from server JSON, whose fields title, cover_image, render_type and
 * sources back the base properties. Sources are ranked by resolution and the first non-4K one
 * becomes CurrentSource, which then supplies Path; Path in turn keys the PlayerPrefs entries and
 * equality. The render type comes from the JSON render_type code instead of from PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VRPlayer.Constants;

namespace VRPlayer.DataModels
{
	[Serializable]
	public class FeaturedVideoMedia : BaseVideoMedia
	{		
		private const int RENDER_TYPE_360 = 0;

		private const int RENDER_TYPE_STEREO_SBS = 1;

		public string title;

		public string cover_image;

		public int render_type;

		public List<Source> sources;

		public override string Name 
		{ 
			get 
			{
				return title;
			}
			set
			{
				title = value;
			}
		}

		public override string ThumbnailPath
		{ 
			get{
				return cover_image;
			}
			set
			{
				cover_image = value;
			}
		}

		public List<Source> Sources {
			get { return sources; }
		}

		public Source CurrentSource { get; set; }

		/// <summary>
		/// The JSON duration is scaled by 1000 on read, so 90 reads as 90000; the setter stores its
		/// value unscaled.
		/// </summary>
		public override long Duration{
			get{ 
				return duration * 1000;
			}
			set{
				duration = value;
			}
		}

		/// <summary>
		/// Requires CurrentSource to be set, or reading throws NullReferenceException; assigning
		/// Path uses the base setter, whose field this getter ignores.
		/// </summary>
		public override string Path { 
			get { 
				return CurrentSource.url;
			} 
		}

		/// <summary>
		/// On first read, render_type 0 gives "panoramic" and any other value gives "mono", and the
		/// result is written to PlayerPrefs; setting goes through the base setter.
		/// </summary>
		public override string RenderType {
			get {
                if (renderType != null)
                {
                    return renderType;
                }

				if (render_type == RENDER_TYPE_360) {
                    renderType = "panoramic";
                    PersistRenderType ();
				} else {
                    renderType = "mono";
                    PersistRenderType ();
				}
				return renderType;
			}
		}

		public void InitJsonConvertDefaultSource() {
			if (this.sources != null) {
				// Sorts by pixel area, largest first, so 3840x2160 comes before 1920x1080.
				sources.Sort((x, y) => {
					return (y.width * y.height) - (x.width * x.height);
				});
				// The largest non-4K source becomes the default; if every source is 4K,
				// CurrentSource keeps its previous value.
				foreach(Source source in sources){
					if (source.quality != VideoDefinitionType._4K) {
						CurrentSource = source;
						break;
					}
				}
				if (CurrentSource != null && !string.IsNullOrEmpty (CurrentSource.url)) {
					Path = CurrentSource.url;
				}
			}
		}

		/// <summary>
		/// Switches to the first source with the requested quality; with no match, or before a
		/// default source has been chosen, the current source stays.
		/// </summary>
		public void SetDefinition(VideoDefinitionType videoDefinitionType) {
			if (CurrentSource == null) {
				return;
            }
			foreach( Source source in Sources){
				if (source.quality == videoDefinitionType) {
					CurrentSource = source;
					break;
				}
			}
		}
	}
}
