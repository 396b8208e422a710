/*
 * Compile-time switches: debugging off and the current publisher store tag.
 */
namespace VRPlayer
{
    /// <summary>
    /// 配置
    /// </summary>
    public class Config
    {
        public const bool Debug = false;
        public const string CurrentPublisherStore = "store_kuan";
    }
}
