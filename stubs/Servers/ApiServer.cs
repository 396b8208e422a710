// Stand-in for the product's video API server (HttpConstant.SERVER_ADDRESS): serves JSON files
// from a folder for the paths FeaturedDataService and NoviceHelpDataService ask, whatever lang.
using System;
using System.IO;
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Servers
{
    /// <summary>
    /// A path maps to a file of the folder, repeated slashes taken as one: "/video/categories/" to
    /// video/categories.json, "/video/videos/?category_id=1" to video/videos/category-1.json,
    /// "/video/videos/101/" to video/videos/101.json (else the video 101 of a category file),
    /// "/guide/video/" to guide/video.json.
    /// </summary>
    public class ApiServer : HttpServer
    {
        private readonly string folder;

        public ApiServer(string folder, int port = 0)
            : base(port)
        {
            this.folder = Path.GetFullPath(folder);
        }

        /// <summary>
        /// What VRPLAYER_SERVER_ADDRESS is set to: the base URL with a trailing slash.
        /// </summary>
        public string ServerAddress
        {
            get { return BaseUrl + "/"; }
        }

        protected override void Handle(HttpListenerContext context)
        {
            string path = Regex.Replace(context.Request.Url.AbsolutePath, "/+", "/").Trim('/');
            string categoryId = context.Request.QueryString["category_id"];
            if (path.Contains("..") || path.Length == 0)
            {
                WriteNotFound(context.Response);
                return;
            }
            string file = Path.Combine(folder, path + (categoryId != null ? "/category-" + categoryId : "") + ".json");
            if (File.Exists(file))
            {
                WriteText(context.Response, 200, "application/json; charset=utf-8", File.ReadAllText(file));
                return;
            }
            Match match = Regex.Match(path, "^video/videos/([^/]+)$");
            JsonNode video = match.Success ? FindVideo(match.Groups[1].Value) : null;
            if (video != null)
            {
                WriteText(context.Response, 200, "application/json; charset=utf-8", video.ToJsonString());
                return;
            }
            WriteNotFound(context.Response);
        }

        private JsonNode FindVideo(string id)
        {
            string videos = Path.Combine(folder, "video", "videos");
            if (!Directory.Exists(videos))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(videos, "category-*.json"))
            {
                foreach (JsonNode video in JsonNode.Parse(File.ReadAllText(file))["results"].AsArray())
                {
                    if (video["id"].ToString() == id)
                    {
                        return video.DeepClone();
                    }
                }
            }
            return null;
        }
    }
}
