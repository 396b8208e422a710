namespace VRPlayer.Constants
{
    /// <summary>
    /// 与友盟产品相关的常量
    /// </summary>
    public class UmengEventType
    {
        /// <summary>
        /// 启动VR
        /// </summary>
        public const string UNITY_LAUNCH_VR = "unity_launch_vr";

        /// <summary>
        /// 在本地
        /// </summary>
        public const string UNITY_CLICK_LOCAL_VIDEO = "unity_click_local_video";

        /// <summary>
        /// 点击刷新
        /// </summary>
        public const string UNITY_CLICK_REFRESH = "unity_click_refresh";

        /// <summary>
        /// 点击airplay刷新
        /// </summary>
        public const string UNITY_CLICK_REFRESH_AIRPLAY = "unity_click_refresh_airplay";

        /// <summary>
        /// 点击本地视频刷新
        /// </summary>
        public const string UNITY_CLICK_REFRESH_LOCAL = "unity_click_refresh_local";
        
        /// <summary>
        /// 点击视频示例刷新
        /// </summary>
        public const string UNITY_CLICK_REFRESH_SAMPLE = "unity_click_refresh_sample";
        
        /// <summary>
        /// 点击视频示例
        /// </summary>
        public const string UNITY_CLICK_FEATURED_VIDEO = "unity_click_featured_video";



        /// <summary>
        /// 点击连接aiplayer按钮
        /// </summary>
        public const string UNITY_CLICK_AIRPLAYER = "unity_click_airplayer";


        /// <summary>
        /// 唯一标识，点击切换全景或者列表模式
        /// </summary>
        public const string UNITY_CLICK_SWITCH_BROWSER_MODE = "unity_click_switch_browser_mode";

        /// <summary>
        /// 成功连接aiplayer
        /// </summary>
        public const string UNITY_CONNECT_AIRPLAYER = "unity_connect_airplayer";

        /// <summary>
        /// 继续播放视频
        /// </summary>
        public const string UNITY_PLAYER_VIDEO="unity_player_video";

        /// <summary>
        /// 视频路径
        /// </summary>
        public const string UNITY_PLAYER_VIDEO_VIDEO_PATH="video_path";


        /// <summary>
        /// 输出字幕列表
        /// </summary>
        public const string UNITY_CLICK_SUBTITLE = "unity_click_subtitle";


        /// <summary>
        /// 连接airplayer失败
        /// </summary>
        public const string UNITY_AIRPLAYER_ERROR_ERROR_CONTENT = "error_content";
        /// <summary>
        /// Sent when connecting to or loading from the streaming server fails. The error_content
        /// value is the request error text, then a space, then the location passed to
        /// ConnectToServer. This event is sent for both the connect failure and the list-load
        /// failure, so that text is the only way to tell them apart.
        /// </summary>
        public const string UNITY_AIRPLAYER_ERROR = "unity_airplayer_error";

        /// <summary>
        /// http方式搜索到了airplayer
        /// </summary>
        public const string UNITY_HTTP_SEARCH_AIRPLAYER = "unity_http_search_airplayer";

        /// <summary>
        /// 手动尝试连接airplayer成功
        /// </summary>
        public const string UNITY_MANUAL_SEARCHED = "unity_manual_searched";


        /// <summary>
        /// 点击菜单
        /// </summary>
        public const string UNITY_MENU = "unity_menu";

        
        /// <summary>
        /// 点击暂停
        /// </summary>
        public const string UNITY_PAUSE = "unity_pause";
        
        /// <summary>
        /// 点击播放
        /// </summary>
        public const string UNITY_PLAY = "unity_play";

        /// <summary>
        /// 重新播放
        /// </summary>
        public const string UNITY_RESTART = "unity_restart";

        /// <summary>
        /// 上一个
        /// </summary>
        public const string UNITY_PRE = "unity_pre";

        /// <summary>
        /// 下一个
        /// </summary>
        public const string UNITY_NEXT = "unity_next";

        /// <summary>
        /// 点击音量
        /// </summary>
        public const string UNITY_VOLUME = "unity_volume";

        /// <summary>
        /// 调整距离
        /// </summary>
        public const string UNITY_DISTANCE = "unity_distance";

        /// <summary>
        /// 点击进度调整
        /// </summary>
        public const string UNITY_PROGRESS_AJUSTS = "unity_progress_ajusts";

        /// <summary>
        /// 点头确认
        /// </summary>
        public const string UNITY_NODS = "unity_nods";

        /// <summary>
        /// 重新调整居中
        /// </summary>
        public const string UNITY_RECENTER = "unity_recenter";

        /// <summary>
        /// 播放示例视频
        /// </summary>
        public const string UNITY_SMAPLE_PLAYS = "unity_smaple_plays";

        /// <summary>
        /// airplay网络来的视频
        /// </summary>
        public const string UNITY_AIRPLAY_PLAYS = "unity_airplay_plays";


        /// <summary>
        /// 本地视频播放
        /// </summary>
        public const string UNITY_LOCAL_PLAYS = "unity_local_plays";

        /// <summary>
        /// 首次打开应用
        /// </summary>
        public const string UNITY_FIRST_OPEN_APP = "unity_first_open_app";

        /// <summary>
        /// 第一次播放vr视频
        /// </summary>
        public const string UNITY_FIRST_PLAY_VR_VIDEO = "unity_first_play_vr_video";

        /// <summary>
        /// 点击次数
        /// </summary>
        public const string UNITY_TRACK_CLICK = "UNITY_TRACK_CLICK";


        /// <summary>
        /// 【PC端投屏】唯一标识，收到push跳转到video并触发播放成功，unique
        /// </summary>
        public const string UNITY_RECEIVE_PC_PUSH = "unity_receive_pc_push";


        /// <summary>
        /// 【PC端投屏】唯一标识，接收push跳转到video并且播放成功，unique
        /// </summary>
        public const string UNITY_RECEIVE_SUCCESS_PLAY = "unity_receive_success_play";


        /// <summary>
        /// 音轨按钮
        /// </summary>
        public const string UNITY_AUDIO_TRACK_UI = "unity_audio_track_ui";


        /// <summary>
        /// 字幕按钮
        /// </summary>
        public const string UNITY_SUBTITLE_UI = "unity_subtitle_ui";


        /// <summary>
        /// 播放时重新调整居中
        /// </summary>
        public const string UNITY_PLAYER_RECENTER = "unity_player_recenter";


        /// <summary>
        /// 播放时点击重新调整居中
        /// </summary>
        public const string UNITY_PLAYER_RECENTER_TIME = "unity_player_recenter_time";


        /// <summary>
        /// 本地视频播放时长
        /// </summary>
        public const string UNITY_PLAY_LOCAL_TIME = "unity_play_local_time";

        /// <summary>
        /// airplay视频播放时长
        /// </summary>
        public const string UNITY_PLAY_AIRPLAY_TIME = "unity_play_airplay_time";

        /// <summary>
        /// 外链视频播放时长
        /// </summary>
        public const string UNITY_PLAY_HOT_LINK_TIME = "unity_play_hot_link_time";

        /// <summary>
        /// 示例视频播放时长
        /// </summary>
        public const string UNITY_PLAY_SAMPLE_TIME = "unity_play_sample_time";


        /// <summary>
        /// 缓存状态变化次数
        /// </summary>
        public const string UNITY_CACHING_COUNT = "unity_caching_count";



        /// <summary>
        /// 如何操作视频
        /// </summary>
        public const string UNITY_NOVICE_HELP = "unity_novice_help";



        /// <summary>
        /// 如何操作视频 - 跳过
        /// </summary>
        public const string UNITY_NOVICE_SKIP = "unity_novice_skip";


        /// <summary>
        /// 锁定头部模式
        /// </summary>
        public const string UNITY_LOCK_MODE = "unity_lock_mode";


        /// <summary>
        /// 设备随动模式
        /// </summary>
        public const string UNITY_UNLOCK_MODE = "unity_unlock_mode";


        /// <summary>
        /// 切换多语言
        /// </summary>
        public const string UNITY_MULTI_LANGUAGE = "unity_multi_language";
    }
}
