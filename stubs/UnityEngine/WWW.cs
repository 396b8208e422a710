// Stand-in for the Unity engine: WWW and WWWForm do real HTTP with HttpClient (GET; POST with a
// body or a form; request headers), and file:// reads a file. JsonUtility hands on to Newtonsoft.Json
// the way JsonUtility works: fields only (public or [SerializeField]), never properties.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW : IDisposable
    {
        /// <summary>
        /// Requests here fail after ten seconds with the client's timeout message as error, unlike
        /// Unity's WWW, which has no timeout of its own.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private static CancellationTokenSource cancellation = new CancellationTokenSource();
        private readonly Task task;
        private byte[] data = new byte[0];
        private string errorText;

        public WWW(string url) : this(url, null, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, null, form, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, null, headers)
        {
        }

        private WWW(string url, byte[] postData, WWWForm form, Dictionary<string, string> headers)
        {
            this.url = url;
            CancellationToken token = cancellation.Token;
            task = Task.Run(() => Fetch(url, postData, form, headers, token));
        }

        /// <summary>A new game (Engine.Reset): the requests still under way are dropped and reach no later server.</summary>
        internal static void CancelAll()
        {
            cancellation.Cancel();
            cancellation = new CancellationTokenSource();
        }

        public string url { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? errorText : null; } }
        public byte[] bytes { get { return isDone ? data : new byte[0]; } }
        public string text { get { return isDone ? System.Text.Encoding.UTF8.GetString(data) : ""; } }

        /// <summary>Nothing is decoded: a 2 x 2 stand-in texture, whatever was downloaded.</summary>
        public Texture2D texture { get { return new Texture2D(2, 2); } }

        private async Task Fetch(string url, byte[] postData, WWWForm form, Dictionary<string, string> headers, CancellationToken token)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    data = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                var request = new HttpRequestMessage(postData == null && form == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (form != null)
                {
                    request.Content = new FormUrlEncodedContent(form.fields);
                }
                else if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                }
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
                        {
                            request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                        }
                    }
                }
                using (HttpResponseMessage response = await client.SendAsync(request, token))
                {
                    data = await response.Content.ReadAsByteArrayAsync(token);
                    if (!response.IsSuccessStatusCode)
                    {
                        errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                errorText = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        /// <summary>
        /// Empty in this stub, so an unfinished request keeps running after Dispose, unlike Unity,
        /// whose Dispose aborts a download still under way.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnlyResolver(),
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Error = (sender, args) => args.ErrorContext.Handled = args.CurrentObject != null
        };

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        private class FieldsOnlyResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    // Fields are taken whatever their type in this stub, unlike Unity's
                    // JsonUtility, which skips fields of a custom class type not marked
                    // [Serializable].
                    members.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized));
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                contract.DefaultCreatorNonPublic = true;
                contract.DefaultCreator = () => Activator.CreateInstance(objectType, true);
                return contract;
            }
        }
    }
}
