namespace VRPlayer.DataModels
{
    public enum MediaType
    {
        /// <summary>
        /// None is 0, so it is the default for an unset value.
        /// </summary>
        None,
        /// <summary>
        /// 爱奇艺视频
        /// </summary>
        AIR_PLAY_VIDEO,
        /// <summary>
        /// 本地远程视频
        /// </summary>
        LOCAL_VIDEO,
        /// <summary>
        /// 精选视频
        /// </summary>
        FEATURED_VIDEO
    }
}
