// Stand-in for the native Android bridge (PluginUtils): the subtitle file search.
using System;
using System.Collections.Generic;
using System.IO;

namespace PluginUtils
{
    public static class SubtitleUtil
    {
        // The formats that SubtitlesParser's SubParser reads: keep the two lists in step.
        public static readonly string[] Extensions = { ".srt", ".vtt", ".ass", ".ssa" };

        /// <summary>
        /// The names (without the folder) of the subtitle files in folder, sorted; empty when the
        /// folder is missing.
        /// </summary>
        public static string[] SearchAllFormatSubtitleFiles(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return new string[0];
            var names = new List<string>();
            foreach (var path in Directory.GetFiles(folder))
            {
                if (Array.IndexOf(Extensions, Path.GetExtension(path).ToLowerInvariant()) >= 0)
                    names.Add(Path.GetFileName(path));
            }
            names.Sort(StringComparer.Ordinal);
            return names.ToArray();
        }
    }
}
