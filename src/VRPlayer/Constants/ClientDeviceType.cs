/*
 * String tags naming the client platform: Android, iOS, or unknown otherwise.
 */
namespace VRPlayer.Constants
{
    /// <summary>
    /// 设备类型
    /// </summary>
    public class ClientDeviceType
    {
        public const string ANDROID = "android";
        public const string IOS = "ios";
        public const string UNKNOWN = "unknown";
    }
}
