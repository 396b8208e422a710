/*
 * One encoding of a featured video as the server JSON gives it; FeaturedVideoMedia ranks sources
 * by width times height and picks among them by quality.
 */
using System;
using VRPlayer.Constants;
using VRPlayer.i18n;

namespace VRPlayer.DataModels
{
	[Serializable]
	public class Source
	{
		public string url;

		public int media_type;

		public VideoDefinitionType quality;

		public int codec;

		public int bit_rate;

		public int width;

		public int height;

		/// <summary>
		/// Maps quality to a localized label; a quality not listed here falls back to the generic
		/// DEFINITION text.
		/// </summary>
		public string Transform() {
			switch (this.quality) {
			case VideoDefinitionType.SD:
				return Translation.GetLanguage("DEFINITION_SD");
			case VideoDefinitionType.HD:
				return Translation.GetLanguage("DEFINITION_HD");
			case VideoDefinitionType.FHD:
				return Translation.GetLanguage("DEFINITION_FHD");
			case VideoDefinitionType._4K:
				return Translation.GetLanguage("DEFINITION_4K");
			case VideoDefinitionType.LD:
				return Translation.GetLanguage("DEFINITION_LD");
			}
			return Translation.GetLanguage("DEFINITION");
		}
	}
}
