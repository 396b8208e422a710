// Stand-in for the computer's streaming server (the "AirPlay" tab): serves one folder's videos
// and subtitles with the JSON that AirPlayDataService reads (version 6), answers the SSDP and
// HTTP searches of SsdpLocator, and hands out a link pushed to the phone once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Servers
{
    public class StreamingServer : HttpServer
    {
        /// <summary>
        /// The path SsdpLocator.ConfigPath asks; SsdpLocator.ScanPort is the default port.
        /// </summary>
        public const string ConfigPath = "/config";
        public const int DefaultPort = 8080;
        public const string ListPath = "/list";

        private static readonly string[] VideoExtensions = { ".mp4", ".mkv", ".avi", ".mov", ".flv", ".wmv", ".rmvb", ".rm", ".3gp", ".ts", ".webm", ".m4v", ".mpg", ".mpeg" };
        private static readonly string[] SubtitleExtensions = { ".srt", ".ass", ".ssa", ".sub", ".smi", ".vtt", ".txt" };

        private readonly string folder;
        private readonly SsdpResponder ssdpResponder;
        private readonly object linkLock = new object();
        private string pushedLink;

        /// <summary>
        /// ssdpAddress is "host:port" (port 0 picks a free one); null reads VRPLAYER_SSDP_ADDRESS,
        /// whose default is "239.255.255.250:1900" as in SsdpLocator.
        /// </summary>
        public StreamingServer(string folder, int port = 0, string ssdpAddress = null, string serverName = "Stand-in streaming server")
            : base(port)
        {
            this.folder = Path.GetFullPath(folder);
            ServerName = serverName;
            ServerUuid = Guid.NewGuid().ToString();
            if (ssdpAddress == null)
            {
                ssdpAddress = Environment.GetEnvironmentVariable("VRPLAYER_SSDP_ADDRESS");
            }
            ssdpResponder = new SsdpResponder(string.IsNullOrEmpty(ssdpAddress) ? "239.255.255.250:1900" : ssdpAddress);
        }

        public string ServerName { get; private set; }

        public string ServerUuid { get; private set; }

        /// <summary>
        /// The config URL: the LOCATION of the SSDP answers and what the HTTP search finds.
        /// </summary>
        public string ConfigUrl
        {
            get { return BaseUrl + ConfigPath; }
        }

        public string ListUrl
        {
            get { return BaseUrl + ListPath; }
        }

        /// <summary>
        /// "host:port" where the SSDP answers are given, or null when that socket could not be opened.
        /// </summary>
        public string SsdpAddress
        {
            get { return ssdpResponder.Address; }
        }

        public override void Start()
        {
            base.Start();
            ssdpResponder.Start(ConfigUrl, ServerUuid);
        }

        public override void Stop()
        {
            ssdpResponder.Stop();
            base.Stop();
        }

        /// <summary>
        /// The next request of /outsidechain answers this link, then the ones after answer 5006 again.
        /// </summary>
        public void PushLink(string url)
        {
            lock (linkLock)
            {
                pushedLink = url;
            }
        }

        protected override void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            if (path == ConfigPath)
            {
                WriteJson(context.Response, new { version = 6, address = BaseUrl, serverName = ServerName, serverUuid = ServerUuid, listEndpoint = ListUrl });
            }
            else if (path == ListPath)
            {
                WriteJson(context.Response, new { code = 1, message = "success", result = ListVideos() });
            }
            else if (path == "/outsidechain")
            {
                string link;
                lock (linkLock)
                {
                    link = pushedLink;
                    pushedLink = null;
                }
                if (link == null)
                {
                    WriteJson(context.Response, new { code = 5006, message = "no link pushed", result = (object)null });
                }
                else
                {
                    WriteJson(context.Response, new { code = 1, message = "success", result = new { origin_url = link, urls = new[] { link } } });
                }
            }
            else
            {
                SendFile(context.Response, Uri.UnescapeDataString(path));
            }
        }

        private List<object> ListVideos()
        {
            List<object> videos = new List<object>();
            IEnumerable<string> files = Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories)
                .Where(file => VideoExtensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
                .OrderBy(file => file, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string relative = Path.GetRelativePath(folder, file).Replace(Path.DirectorySeparatorChar, '/');
                string serverPath = "/" + string.Join("/", relative.Split('/').Select(Uri.EscapeDataString));
                string parentPath = serverPath.Substring(0, serverPath.LastIndexOf('/') + 1);
                List<string> subtitles = Directory.EnumerateFiles(Path.GetDirectoryName(file))
                    .Where(name => SubtitleExtensions.Contains(Path.GetExtension(name).ToLowerInvariant()))
                    .Select(Path.GetFileName)
                    .OrderBy(name => name, StringComparer.Ordinal)
                    .ToList();
                videos.Add(new
                {
                    id = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(relative))).ToLowerInvariant(),
                    name = Path.GetFileName(file),
                    thumbnailPath = "",
                    duration = 0,
                    path = serverPath,
                    subtitles = subtitles,
                    parentPath = parentPath,
                    filePath = BaseUrl + serverPath,
                    fileSize = new FileInfo(file).Length
                });
            }
            return videos;
        }

        private void SendFile(HttpListenerResponse response, string path)
        {
            string file = Path.GetFullPath(Path.Combine(folder, path.TrimStart('/')));
            if (!file.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(file))
            {
                WriteNotFound(response);
                return;
            }
            string extension = Path.GetExtension(file).ToLowerInvariant();
            response.ContentType = extension == ".mp4" ? "video/mp4" : SubtitleExtensions.Contains(extension) ? "text/plain" : "application/octet-stream";
            using (FileStream stream = File.OpenRead(file))
            {
                response.ContentLength64 = stream.Length;
                stream.CopyTo(response.OutputStream);
            }
        }
    }
}
