// Stand-in for the native Android bridge (PluginUtils): file reading.
using System;
using System.IO;

namespace PluginUtils
{
    public static class IOUtils
    {
        /// <summary>
        /// The file's bytes, or null when it can't be read.
        /// </summary>
        public static byte[] LoadFile(string path)
        {
            try
            {
                return File.ReadAllBytes(path);
            }
            catch (Exception exception)
            {
                Console.WriteLine("IOUtils: can't read " + path + ": " + exception.Message);
                return null;
            }
        }
    }
}
