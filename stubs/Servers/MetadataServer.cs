// Stand-in for the metadata upload server (ServerConfig.MetadataUploadServer): accepts the form
// that VideoMetadataSender posts to /api/v1/upload-metadata/ (data, iv, sign), logs it and keeps it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;

namespace Servers
{
    public class MetadataServer : HttpServer
    {
        public const string UploadPath = "/api/v1/upload-metadata/";

        private readonly List<Dictionary<string, string>> receivedForms = new List<Dictionary<string, string>>();

        public MetadataServer(int port = 0)
            : base(port)
        {
        }

        /// <summary>
        /// A copy of the forms received so far, oldest first, each field name to value.
        /// </summary>
        public List<Dictionary<string, string>> ReceivedForms
        {
            get
            {
                lock (receivedForms)
                {
                    return new List<Dictionary<string, string>>(receivedForms);
                }
            }
        }

        protected override void Handle(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath.TrimEnd('/') != UploadPath.TrimEnd('/'))
            {
                WriteNotFound(context.Response);
                return;
            }
            string body = new StreamReader(context.Request.InputStream, context.Request.ContentEncoding).ReadToEnd();
            Dictionary<string, string> form = ParseForm(context.Request.ContentType ?? "", body);
            lock (receivedForms)
            {
                receivedForms.Add(form);
            }
            foreach (KeyValuePair<string, string> field in form)
            {
                Console.WriteLine("metadata: " + field.Key + " = " + field.Value);
            }
            WriteJson(context.Response, new { code = 1, message = "success" });
        }

        /// <summary>
        /// Reads an application/x-www-form-urlencoded body, or the text fields of a multipart one.
        /// </summary>
        private static Dictionary<string, string> ParseForm(string contentType, string body)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            Match boundary = Regex.Match(contentType, "boundary=\"?([^\";]+)\"?");
            if (!boundary.Success)
            {
                NameValueCollection fields = HttpUtility.ParseQueryString(body);
                foreach (string name in fields.AllKeys)
                {
                    form[name ?? ""] = fields[name];
                }
                return form;
            }
            foreach (string part in body.Split("--" + boundary.Groups[1].Value))
            {
                Match field = Regex.Match(part, "name=\"([^\"]*)\"[^\\r\\n]*\\r?\\n(?:[^\\r\\n]+\\r?\\n)*\\r?\\n(.*?)\\r?\\n$", RegexOptions.Singleline);
                if (field.Success)
                {
                    form[field.Groups[1].Value] = field.Groups[2].Value;
                }
            }
            return form;
        }
    }
}
