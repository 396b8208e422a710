namespace VRPlayer.Constants
{
    /// <summary>
    /// 后端打点类型
    /// </summary>
    public class TrackingDataEventType
    {
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <returns></returns>
        public const string USER_LOGIN = "user_login";

        /// <summary>
        /// 播放视频（客户端触发）
        /// </summary>
        /// <returns></returns>
        public const string PLAY_VIDEO = "play_video";

        /// <summary>
        /// 视频实际播放
        /// </summary>
        /// <returns></returns>
        public const string VIDEO_LOADED = "video_loaded";

        /// <summary>
        /// 视频播放事件
        /// </summary>
        /// <returns></returns>
        public const string VIDEO_PLAYED_SECONDS = "video_played_seconds";

        /// <summary>
        /// 视频播放百分比事件
        /// </summary>
        /// <returns></returns>
        public const string VIDEO_PLAYED_PERCENTAGE = "video_played_percentage";

        /// <summary>
        /// 点击airplay按钮
        /// </summary>
        /// <returns></returns>
        public const string AIR_PLAY_CLICK = "air_play_click";

        /// <summary>
        /// AirPlay 连接成功
        /// </summary>
        /// <returns></returns>
        public const string AIR_PLAY_CONNECT = "air_play_connect";


        /// <summary>
        /// AirPlay 连接失败
        /// </summary>
        /// <returns></returns>
        public const string AIR_PLAY_CONNECT_ERROR = "air_play_connect_error";

        /// <summary>
        /// 点击分类按钮
        /// </summary>
        /// <returns></returns>
        public const string CATEGORY_CLICK = "category_click";

        /// <summary>
        /// 当前显示浏览样式
        /// </summary>
        /// <returns></returns>
        public const string BROWSE_STYLE = "browse_style";


        /// <summary>
        /// 点击切换浏览样式
        /// </summary>
        /// <returns></returns>
        public const string BROWSE_STYLE_CLICK = "browse_style_click";

        /// <summary>
        /// 切换语言字幕
        /// </summary>
        /// <returns></returns>
        public const string SUBTITLE_CLICK = "subtitle_click";
    }
}
