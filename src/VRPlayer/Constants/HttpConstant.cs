namespace VRPlayer.Constants
{
    /// <summary>
    /// http请求常量
    /// </summary>
    public class HttpConstant
    {
        /// <summary>
        /// 服务地址
        /// </summary>
        public static readonly string SERVER_ADDRESS = "http://api.vrvideo.example/";
    }
}
