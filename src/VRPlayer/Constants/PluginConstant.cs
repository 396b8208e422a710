/*
 * Fully qualified Java class names for the Unity player and a gallery plugin class.
 */
namespace VRPlayer.Constants
{
    
    /// <summary>
    /// 插件常量
    /// </summary>
    public class PluginConstant
    {
        public const string UNITY_PLAYER="com.unity3d.player.UnityPlayer";
        public const string ANDROID_GALLERY_PLUGIN="com.synovel.gallery_plugin.GalleryPlugin";
    }
}
