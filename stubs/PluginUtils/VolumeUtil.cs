// Stand-in for the native Android bridge (PluginUtils): the media stream volume, kept in memory.
namespace PluginUtils
{
    public static class VolumeUtil
    {
        private const int MaxVolume = 15;
        private static int volume = 7;

        public static int getStreamMaxVolume()
        {
            return MaxVolume;
        }

        public static int getStreamVolume()
        {
            return volume;
        }

        /// <summary>
        /// Kept between 0 and the maximum, as the device does.
        /// </summary>
        public static void setStreamVolume(int value)
        {
            volume = value < 0 ? 0 : value > MaxVolume ? MaxVolume : value;
        }
    }
}
