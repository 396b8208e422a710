/*
 * Nine string tags for how a video is laid out: flat, panoramic or one-eighty, each either plain
 * or in an SBS or OU stereo form. IsValidValue checks a string against them.
 */
namespace VRPlayer.Constants
{
    /// <summary>
    /// 视频演染类型
    /// </summary>
    public class VideoRenderType
    {
        public const string MONO = "mono";
        public const string STEREO_SBS = "stereo_sbs";
        public const string STEREO_OU = "stereo_ou";
        public const string PANORAMIC = "panoramic";
        public const string PANORAMIC_STEREO_OU = "panoramic_stereo_ou";
        public const string PANORAMIC_STEREO_SBS = "panoramic_stereo_sbs";
        public const string ONE_EIGHTY = "one_eighty";
        public const string ONE_EIGHTY_STEREO_SBS = "one_eighty_stereo_sbs";
        public const string ONE_EIGHTY_STEREO_OU = "one_eighty_stereo_ou";

        /// <summary>
        /// Returns true only for one of the nine constants above, compared ordinally and
        /// case-sensitively; null, empty or "Mono" all give false.
        /// </summary>
        public static bool IsValidValue(string v)
        {
            return
                v == VideoRenderType.MONO
                || v == VideoRenderType.STEREO_SBS
                || v == VideoRenderType.PANORAMIC
                || v == VideoRenderType.PANORAMIC_STEREO_OU
                || v == VideoRenderType.ONE_EIGHTY
                || v == VideoRenderType.ONE_EIGHTY_STEREO_SBS
                || v == VideoRenderType.STEREO_OU
                || v == VideoRenderType.PANORAMIC_STEREO_SBS
                || v == VideoRenderType.ONE_EIGHTY_STEREO_OU;
        }
    }
}
