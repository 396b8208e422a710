/*
 * Holds lookup keys for localized text as string constants, grouped under comments: loading and
 * categories, gallery and search, AirPlay, playback tips, picture quality, subtitle and track
 * menus, dialogs, recentering, settings, setup steps, help, permissions and load results. C# const
 * values are copied into the code that uses them at compile time, so code in other assemblies must
 * be rebuilt to see a changed value. Only the string value reaches a lookup: VideoPlayScene passes
 * literals equal to six of these values rather than the constants.
 */
namespace VRPlayer.i18n
{
    /**
     * 字符串常量，不需实例化
     */
    public class Languages
    {
   

        /// <summary>
        /// The value equals the name, as for most keys here. The exceptions are the two category
        /// keys below and four of the EXTEND_ keys.
        /// </summary>
        public const string LOADING = "LOADING";

        /** 分类那边用到的回车框*/
        public const string CATEGORY_LOCAL_VIDEO = "CATEGORY_ALL";
        /// <summary>
        /// CATEGORY_LOCAL_VIDEO holds "CATEGORY_ALL" and CATEGORY_FEATURED_VIDEO holds
        /// "CATEGORY_CAMERA", so a search for these constant names will not find the key strings
        /// actually used.
        /// </summary>
        public const string CATEGORY_FEATURED_VIDEO = "CATEGORY_CAMERA";
        public const string CATEGORY_AIR_PLAY = "CATEGORY_AIR_PLAY";
        public const string EMPTY_LOCAL_VIDEO = "EMPTY_LOCAL_VIDEO";
        public const string EMPTY_FEATURED_VIDEO = "EMPTY_FEATURED_VIDEO";
        /// <summary>
        /// The AirPlay empty key starts with AIRPLAY, written without an underscore, unlike
        /// CATEGORY_AIR_PLAY and the other AIR_PLAY keys.
        /// </summary>
        public const string AIRPLAY_EMPTY_VIDEO = "AIRPLAY_EMPTY_VIDEO";
        public const string ROOT_FOLDER_TITLE = "ROOT_FOLDER_TITLE";


        /// <summary>
        /// These three are the values VideoPlayScene.Start looks up for the home button and the
        /// no-subtitle notice.
        /// </summary>
        public const string GALLERY = "GALLERY";
        public const string NO_SUBTITLE = "NO_SUBTITLE";
        public const string NO_SUBTITLE_DESCRIPTION = "NO_SUBTITLE_DESCRIPTION";
        public const string SEARCH = "SEARCH";
        public const string SEARCH_PROGRESS = "SEARCH_PROGRESS";
        public const string FOUNDING = "FOUNDING";
        
        /** AIR PLAY相关 */
        public const string AIR_PLAY_NOTICE_LINE1 = "AIR_PLAY_NOTICE_LINE1";
        /// <summary>
        /// The notice is split into four fixed keys, LINE1 to LINE4, and PHONE_IP_ADDRESS sits in
        /// the same group.
        /// </summary>
        public const string AIR_PLAY_NOTICE_LINE2 = "AIR_PLAY_NOTICE_LINE2";
        public const string AIR_PLAY_NOTICE_LINE3 = "AIR_PLAY_NOTICE_LINE3";
        public const string AIR_PLAY_NOTICE_LINE4 = "AIR_PLAY_NOTICE_LINE4";
        public const string PHONE_IP_ADDRESS = "PHONE_IP_ADDRESS";

        public const string AIR_PLAY_DISCOVERED_DEVICE = "AIR_PLAY_DISCOVERED_DEVICE";        
        /// <summary>
        /// Singular and plural forms are separate keys, so choosing between them is left to the
        /// code that reads them.
        /// </summary>
        public const string AIR_PLAY_DISCOVERED_DEVICE_PLURAL = "AIR_PLAY_DISCOVERED_DEVICE_PLURAL";
        public const string AIR_PLAY_CONNECT = "AIR_PLAY_CONNECT";
        public const string AIR_PLAY_CONNECT_FAILED = "AIR_PLAY_CONNECT_FAILED";
        public const string AIR_PLAY_PLEASE_SELECT = "AIR_PLAY_PLEASE_SELECT";
        public const string AIR_PLAY_DEVICE_SELECTED =  "AIR_PLAY_DEVICE_SELECTED";
        public const string AIR_PLAY_SEARCHING_FOR_DEVICES = "AIR_PLAY_SEARCHING_FOR_DEVICES";

        /** VR 播放视频场景，NUX相关*/
        public const string NUX_CHANGE_BROWSE_STYLE = "NUX_CHANGE_BROWSE_STYLE";
        /// <summary>
        /// NUX_ZOOM_SCREEN, NUX_FAST_FORWARD and NUX_REPOSITION are the keys VideoPlayScene.Start
        /// reads.
        /// </summary>
        public const string NUX_LOOK_AROUND = "NUX_LOOK_AROUND";
        public const string NUX_CONTROLLER_BROWSE = "NUX_CONTROLLER_BROWSE";
        public const string NUX_CONTROLLER_RESET = "NUX_CONTROLLER_RESET";
        public const string NUX_ZOOM_SCREEN = "NUX_ZOOM_SCREEN";
        public const string NUX_FAST_FORWARD = "NUX_FAST_FORWARD";
        public const string NUX_REPOSITION = "NUX_REPOSITION";
        /// <summary> 画质相关 </summary>
        public const string DEFINITION = "DEFINITION";
        /// <summary>
        /// Five quality levels follow the DEFINITION heading key, listed from LD up to 4K.
        /// </summary>
        public const string DEFINITION_LD = "DEFINITION_LD";
        public const string DEFINITION_SD = "DEFINITION_SD";
        public const string DEFINITION_HD = "DEFINITION_HD";
        public const string DEFINITION_FHD = "DEFINITION_FHD";
        public const string DEFINITION_4K = "DEFINITION_4K";

        /// <summary>
        /// The EXTEND_ prefix is only on the names: the subtitle and track values drop it, while
        /// EXTEND_BACK keeps it.
        /// </summary>
        public const string EXTEND_SUBTITLES = "SUBTITLES";
        public const string EXTEND_SUBTITLE_TITLE = "SUBTITLE_TITLE";
        public const string EXTEND_TRACKS = "TRACKS";
        public const string EXTEND_TRACK_TITLE = "TRACK_TITLE";
        public const string EXTEND_BACK = "EXTEND_BACK";

        /** 弹框相关 */
        public const string DIALOG_TITLE = "DIALOG_TITLE";
        /// <summary>
        /// One dialog uses four keys: a title, its content and the two buttons.
        /// </summary>
        public const string DIALOG_CONTENT = "DIALOG_CONTENT";
        public const string DIALOG_OK = "DIALOG_OK";
        public const string DIALOG_CANCEL = "DIALOG_CANCEL";

        /*对中*/
        public const string RECENTER_HINT = "RECENTER_HINT";


        /** 设置相关 */
        public const string SETTING_LOCK = "SETTING_LOCK";
        /// <summary>
        /// The lock setting has two keys, one for the setting itself and one for exiting lock mode.
        /// </summary>
        public const string SETTING_EXIT_LOCK_MODE = "SETTING_EXIT_LOCK_MODE";

        /// <summary>
        /// Setup steps are numbered 1 to 7. Steps 1, 6 and 7 have extra keys, and step 7 has
        /// separate button texts for going to the main menu or to playback.
        /// </summary>
        public const string NOVICE_SETUP_1_HINT = "NOVICE_SETUP_1_HINT";
        public const string NOVICE_SETUP_1_HINT_TO_PLAY = "NOVICE_SETUP_1_HINT_TO_PLAY";
        public const string NOVICE_SETUP_1_BUTTON_HINT = "NOVICE_SETUP_1_BUTTON_HINT";
        public const string NOVICE_SETUP_2_HINT = "NOVICE_SETUP_2_HINT";
        public const string NOVICE_SETUP_3_HINT = "NOVICE_SETUP_3_HINT";
        public const string NOVICE_SETUP_4_HINT = "NOVICE_SETUP_4_HINT";
        public const string NOVICE_SETUP_5_HINT = "NOVICE_SETUP_5_HINT";
        public const string NOVICE_SETUP_6_HINT = "NOVICE_SETUP_6_HINT";
        public const string NOVICE_SETUP_6_HINT_2 = "NOVICE_SETUP_6_HINT_2";
        public const string NOVICE_SETUP_7_HINT = "NOVICE_SETUP_7_HINT";
        public const string NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN = "NOVICE_SETUP_7_BUTTON_HINT_TO_MAIN";
        public const string NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY = "NOVICE_SETUP_7_BUTTON_HINT_TO_PLAY";
        public const string NOVICE_SKIP = "NOVICE_SKIP";

        /** 帮助相关 */
        public const string SETTING_HELP = "SETTING_HELP";

        /// <summary>
        /// Each of the two named permissions has a plain key and a _DENIED key, alongside a general
        /// request key, an init error and a next key.
        /// </summary>
        public const string PERMISSION_REQUEST = "PERMISSION_REQUEST";
        public const string PERMISSION_INIT_ERROR = "PERMISSION_INIT_ERROR";
        public const string PERMISSION_READ_EXTERNAL_STORAGE = "PERMISSION_READ_EXTERNAL_STORAGE";
        public const string PERMISSION_READ_PHONE_STATE = "PERMISSION_READ_PHONE_STATE";
        public const string PERMISSION_READ_EXTERNAL_STORAGE_DENIED = "PERMISSION_READ_EXTERNAL_STORAGE_DENIED";
        public const string PERMISSION_READ_PHONE_STATE_DENIED = "PERMISSION_READ_PHONE_STATE_DENIED";
        public const string PERMISSION_NEXT = "PERMISSION_NEXT";

        /// <summary>
        /// Success texts are separate for subtitles and audio tracks, while LOAD_FAILED is a single
        /// key.
        /// </summary>
        public const string SUBTITLE_LOAD_SUCCESS = "SUBTITLE_LOAD_SUCCESS";
        public const string AUDIO_TRACK_LOAD_SUCCESS = "AUDIO_TRACK_LOAD_SUCCESS";
        public const string LOAD_FAILED = "LOAD_FAILED";
    }
}
