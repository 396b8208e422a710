namespace VRPlayer.Constants
{
    public static class ServerConfig
    {
        /// <summary>
        /// Read once at start; the setting VRPLAYER_METADATA_SERVER points it elsewhere.
        /// </summary>
        public static readonly string MetadataUploadServer = System.Environment.GetEnvironmentVariable("VRPLAYER_METADATA_SERVER") ?? "http://203.0.113.10";
    }
}
