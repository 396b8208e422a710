using System;

namespace VRPlayer.Utils
{
    /// <summary>
    /// File name, folder and title helpers for paths ("/a/b/c.mp4") and URLs alike.
    /// </summary>
    public static class StringUtils
    {
        private const string ELLIPSIS = "...";

        /// <summary>
        /// The file name without folder and extension: "/a/b/c.mp4" gives "c".
        /// </summary>
        public static string GetBriefFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            string name = fileName.Substring(fileName.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            return dot > 0 ? name.Substring(0, dot) : name;
        }

        /// <summary>
        /// Cuts a title longer than maxLength to maxLength characters followed by "...".
        /// </summary>
        public static string GetTitleAbbreviate(string title, int maxLength)
        {
            if (title == null || title.Length <= maxLength)
            {
                return title;
            }
            return title.Substring(0, maxLength) + ELLIPSIS;
        }

        /// <summary>
        /// A title that fits one line stays as it is; a longer one breaks after oneLineLength
        /// characters, and the whole is cut to twoLinesLength.
        /// </summary>
        public static string GetTitleAbbreviateForTwoLines(string title, int oneLineLength, int twoLinesLength)
        {
            if (title == null || title.Length <= oneLineLength)
            {
                return title;
            }
            string abbreviated = GetTitleAbbreviate(title, twoLinesLength);
            return abbreviated.Substring(0, oneLineLength) + "\n" + abbreviated.Substring(oneLineLength);
        }

        /// <summary>
        /// 125 gives "02:05"; an hour or more gives "1:02:05".
        /// </summary>
        public static string GetMinSecFromSeconds(int seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0, seconds));
            if (time.TotalHours >= 1)
            {
                return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
            }
            return string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
        }

        /// <summary>
        /// The folder part with its trailing '/': "/a/b/c.mp4" gives "/a/b/".
        /// </summary>
        public static string GetFolderPathFromAbsolutePath(string path)
        {
            return path.Substring(0, path.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// The name of the folder holding the file: "/a/b/c.mp4" gives "b".
        /// </summary>
        public static string GetFolderNameFromAbsolutePath(string path)
        {
            string folder = GetFolderPathFromAbsolutePath(path).TrimEnd('/');
            return folder.Substring(folder.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// A streaming server on a Windows computer names folders with '\': "D:\Movies" gives "Movies".
        /// </summary>
        public static string GetFolderNameFromAirPlayPath(string folderName)
        {
            string name = folderName.Replace("%5C", "\\").Replace("%5c", "\\").TrimEnd('\\');
            return name.Substring(name.LastIndexOf('\\') + 1);
        }
    }
}
