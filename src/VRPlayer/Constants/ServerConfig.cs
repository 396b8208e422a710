namespace VRPlayer.Constants
{
    public static class ServerConfig
    {
        /// <summary>
        /// A const is copied into every assembly that references it when they are compiled.
        /// </summary>
        public const string MetadataUploadServer = "http://203.0.113.10";
    }
}
