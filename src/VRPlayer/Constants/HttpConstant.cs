namespace VRPlayer.Constants
{
    /// <summary>
    /// http请求常量
    /// </summary>
    public class HttpConstant
    {
        /// <summary>
        /// 服务地址; the setting VRPLAYER_SERVER_ADDRESS points it elsewhere.
        /// </summary>
        public static readonly string SERVER_ADDRESS = System.Environment.GetEnvironmentVariable("VRPLAYER_SERVER_ADDRESS") ?? "http://api.vrvideo.example/";
    }
}
