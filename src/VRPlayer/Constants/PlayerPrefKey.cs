/*
 * String keys whose values equal their constant names. If they serve as stored preference keys,
 * changing a value would leave data saved under the old string unreachable through that key.
 */
namespace VRPlayer.Constants
{
    public class PlayerPrefKey
    {
        public const string LAST_TAB = "LAST_TAB";
        public const string BROWSE_STYLE_PREF_KEY = "BROWSE_STYLE_PREF_KEY";
        public const string FINISHED_MAIN_MENU_NUX_PREF_KEY = "FINISHED_MAIN_MENU_NUX_PREF_KEY";
        public const string VIDEO_RENDERER_TRANSLATE = "VIDEO_RENDERER_TRANSLATE";
        public const string VOLUME_VALUE = "VOLUME_VALUE";
        public const string FIRST_OPEN_APP = "FIRST_OPEN_APP";
        public const string FIRST_PLAY_VIDEO = "FIRST_PLAY_VIDEO";
        public const string FIRST_PLAY_VR_VIDEO = "FIRST_PLAY_VR_VIDEO";
        public const string NOVICE_HELP = "NOVICE_HELP";
        public const string NOVICEING = "NOVICEING";
        public const string PERMISSION_CHECK="PERMISSION_CHECK";
    }
}
