/*
 * Drives the data layer's network jobs from start to finish. Each test writes files into the test
 * folder, starts a loopback server or none, drives VideoSourceManager.Instance or an SsdpLocator,
 * advances frames until a condition holds and then checks the results. A Recorder turns the
 * listener callbacks into short strings so tests can assert their exact order. Coroutine jobs run
 * either through RunToEnd, which waits for the job itself to end, or by polling for a visible
 * effect. The failure tests start no server or serve partial data, then check that the jobs
 * finish, report the error text and leave lists empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using Servers;
using UnityEngine;
using VRPlayer.Constants;
using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;
using Xunit;

namespace VRPlayer.Tests
{
    /// <summary>
    /// The network jobs of the data layer against the server stand-ins, on the loopback ports that
    /// LoopbackSettings points the program at; a server a test does not start is down.
    /// </summary>
    public class ServerJobTests : ServerTest
    {
        /// <summary>
        /// The featured tests expect each path to be this prefix plus the video id and a quality
        /// file name, as in "101/fhd.mp4".
        /// </summary>
        private const string Featured = "http://127.0.0.1/featured/";
        /// <summary>
        /// One SubRip cue. The fetched subtitle must equal it character for character.
        /// </summary>
        private const string Subtitle = "1\n00:00:01,000 --> 00:00:02,000\nHello\n";

        /// <summary>
        /// xUnit builds a new instance of the class for each test, so Calls starts empty in every
        /// test.
        /// </summary>
        private readonly Recorder listener = new Recorder();

        /// <summary>Writes down what the data services report, in order.</summary>
        private class Recorder : DataServiceListener, FeaturedDataServiceListener
        {
            /// <summary>
            /// Each callback appends a fixed word, and the error callbacks append the error text
            /// after a prefix, so tests can match with Equal or StartsWith.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            public void OnConnectSuccess() { Calls.Add("connected"); }
            public void OnConnectError(string error) { Calls.Add("connect error " + error); }
            public void OnLoadDataSuccess() { Calls.Add("loaded"); }
            public void OnLoadDataError(string wwwError) { Calls.Add("load error " + wwwError); }
            public void OnStartSearch() { Calls.Add("searching"); }
            public void OnSearchCompleted() { Calls.Add("searched"); }
            public void OnStartLoad() { Calls.Add("loading"); }
        }

        /// <summary>The manager on the AirPlay tab, its AirPlay service reporting to this test.</summary>
        private VideoSourceManager AirPlayTab()
        {
            // Instance is shared, so the listener is attached again here to send this test's
            // callbacks to this test's recorder.
            VideoSourceManager manager = VideoSourceManager.Instance;
            manager.AirPlayDataService.SetDataServiceListener(listener);
            manager.SetCurrentCategory(MediaType.AIR_PLAY_VIDEO);
            return manager;
        }

        /// <summary>Runs a job as a coroutine of the manager until it ends.</summary>
        private static void RunToEnd(IEnumerator job)
        {
            // The flag turns true only in Then's continuation, which runs after the job ends, so
            // FramesUntil stops at that point.
            bool ended = false;
            VideoSourceManager.Instance.StartCoroutine(Then(job, () => ended = true));
            FramesUntil(() => ended);
        }

        /// <summary>
        /// In a Unity coroutine, yielding an IEnumerator runs it as a nested coroutine and resumes
        /// only when it completes, so next runs after the whole job.
        /// </summary>
        private static IEnumerator Then(IEnumerator job, Action next)
        {
            yield return job;
            next();
        }

        private static string Fetch(string url)
        {
            // The request is polled through isDone. A non-null error fails the test before the
            // text is read.
            WWW www = new WWW(url);
            FramesUntil(() => www.isDone);
            Assert.Null(www.error);
            return www.text;
        }

        [Fact]
        public void ConnectingFilesTheFolderAndRefreshPicksUpANewFile()
        {
            // The space in the names checks URL encoding: the path must come back as
            // "/My%20Movies/a%20b.mp4". The .srt with the same base name must become the video's
            // CurrentSubtitle.
            WriteFile("My Movies/a b.mp4", "video");
            WriteFile("My Movies/a b.srt", Subtitle);
            StreamingServer server = StartStreamingServer();

            VideoSourceManager manager = AirPlayTab();
            manager.ConnectToServer(server.ConfigUrl);
            FramesUntil(() => listener.Calls.Contains("loaded"));
            // Assert.Same requires the category list and the "My Movies" folder list to hold the
            // same object, not two equal copies.
            BaseVideoMedia video = manager.VideoCategoryDict()[MediaType.AIR_PLAY_VIDEO].VideoMediaList.Single();
            Assert.Same(video, manager.GetVideoFolderList().Single(f => f.FolderName == "My Movies").VideoMediaList.Single());
            Assert.Equal(server.BaseUrl + "/My%20Movies/a%20b.mp4", video.Path);
            Assert.Equal("video", Fetch(video.Path));
            Assert.Equal(Subtitle, Fetch(video.CurrentSubtitle));

            // A file added after connecting must show up after a refresh: the folder then lists "a
            // b.mp4" and "c.mp4" in that order, and the category holds 2 videos.
            WriteFile("My Movies/c.mp4", "video");
            manager.StartRefresh();
            FramesUntil(() => listener.Calls.Contains("searched"));
            Assert.Equal(new[] { "a b.mp4", "c.mp4" }, manager.GetVideoFolderList().Single().VideoMediaList.Select(v => v.Name));
            Assert.Equal(2, manager.VideoCategoryDict()[MediaType.AIR_PLAY_VIDEO].VideoMediaList.Count);
        }

        [Fact]
        public void ABadLocationGivesTheConnectErrorAndItsText()
        {
            StreamingServer server = StartStreamingServer();

            VideoSourceManager manager = AirPlayTab();
            // The server is running but the path is unknown. The only report expected is the
            // connect error with the status text, which AirPlayError keeps, and the service must
            // report not connected.
            manager.ConnectToServer(server.BaseUrl + "/nothing");
            FramesUntil(() => listener.Calls.Count > 0);
            Assert.Equal(new[] { "connect error 404 Not Found" }, listener.Calls);
            Assert.Equal("404 Not Found", manager.AirPlayDataService.AirPlayError);
            Assert.False(manager.AirPlayDataService.AirPlayConnected());
        }

        [Fact]
        public void APushedLinkBecomesTheOutsideChainVideo()
        {
            StreamingServer server = StartStreamingServer();
            VideoSourceManager manager = AirPlayTab();
            manager.ConnectToServer(server.ConfigUrl);
            FramesUntil(() => listener.Calls.Contains("loaded"));

            // No link has been pushed yet, so running the request job to its end must leave
            // OutsideChainVideo null.
            RunToEnd(manager.AirPlayDataService.RequestOutsideChain());
            Assert.Null(manager.OutsideChainVideo);

            server.PushLink("http://127.0.0.1/pushed.mp4");
            // Here the manager's own RequestOutsideChain starts the request. The pushed URL must
            // appear both as the current video's path and as OutsideChain.origin_url.
            manager.RequestOutsideChain();
            FramesUntil(manager.IsOutsideChainType);
            Assert.Equal("http://127.0.0.1/pushed.mp4", manager.GetCurrentVideoMedia().Path);
            Assert.Equal("http://127.0.0.1/pushed.mp4", manager.OutsideChain.origin_url);
        }

        [Fact]
        public void TheLocatorFindsTheServerBySsdpAndByTheHttpSearch()
        {
            StreamingServer server = StartStreamingServer();

            // The manager's locator listens by SSDP, and a new locator runs the HTTP search. Each
            // must find exactly one device, located at the server's ConfigUrl.
            SsdpLocator bySsdp = VideoSourceManager.Instance.ssdpLocator;
            VideoSourceManager.Instance.StartCoroutine(bySsdp.CreateSsdpListener(1));
            FramesUntil(() => bySsdp.IsStartFinished);
            SsdpLocator byHttp = new SsdpLocator();
            byHttp.StartHttpSearch();
            FramesUntil(() => byHttp.IsHttpSearched);

            Assert.Equal(new[] { server.ConfigUrl }, bySsdp.Devices.Select(d => d.Location));
            Assert.Equal(new[] { server.ConfigUrl }, byHttp.Devices.Select(d => d.Location));
            Assert.Equal(100, byHttp.GetSearchProgress());
        }

        [Fact]
        public void SelectingFeaturedLoadsTheCategoriesWithTheirDefaultSources()
        {
            // The api-data folder beside the test assembly feeds the server. Four videos are
            // expected, with indexes 0 to 3 following the category order Nature then Cities.
            StartApiServer(Path.Combine(AppContext.BaseDirectory, "api-data"));
            VideoSourceManager manager = VideoSourceManager.Instance;

            manager.SetCurrentCategory(MediaType.FEATURED_VIDEO);
            FramesUntil(() => manager.CurrentVideoCount() == 4);
            Assert.Equal(new[] { "Nature", "Cities" }, manager.SampleDataService.GetFeaturedCategories().Select(c => c.name));
            // SetIndex returns the manager, so the call chains. The expected file names (fhd, hd,
            // sd) differ by video, so each video's chosen source is checked.
            Assert.Equal(new[] { Featured + "101/fhd.mp4", Featured + "102/hd.mp4", Featured + "201/fhd.mp4", Featured + "202/sd.mp4" },
                Enumerable.Range(0, 4).Select(i => manager.SetIndex(i).GetCurrentVideoMedia().Path));
            Assert.Equal("Night City 360", manager.SetIndex(2).GetCurrentVideoMedia().Name);

            // Requesting id "101" must switch the manager to the intent type, with the same name
            // and path that the list gave that video.
            manager.StartCoroutine(manager.SampleDataService.RequestFeatureVideoDataById("101"));
            FramesUntil(manager.IsIntentType);
            Assert.Equal("Mountain Lake 360", manager.GetCurrentVideoMedia().Name);
            Assert.Equal(Featured + "101/fhd.mp4", manager.GetCurrentVideoMedia().Path);
        }

        [Fact]
        public void TheGuideVideoBecomesTheNoviceHelpVideo()
        {
            StartApiServer(Path.Combine(AppContext.BaseDirectory, "api-data"));
            VideoSourceManager manager = VideoSourceManager.Instance;

            manager.StartCoroutine(manager.NoviceHelpDataService.RequestNoviceVideo());
            FramesUntil(() => manager.NoviceHelpVideo != null);
            // NOVICEING is stored under its own key. With that set, the current video must be the
            // guide video.
            PlayerPrefs.SetString(PlayerPrefKey.NOVICEING, PlayerPrefKey.NOVICEING);
            Assert.Equal("How to use the player", manager.GetCurrentVideoMedia().Name);
            Assert.Equal("http://127.0.0.1/guide/hd.mp4", manager.GetCurrentVideoMedia().Path);
        }

        [Fact]
        public void AHashedLocalVideoReachesTheUploadServerWithItsFields()
        {
            // The upload server listens on the metadata port from LoopbackSettings and collects
            // each received form.
            MetadataServer server = Started(new MetadataServer(LoopbackSettings.MetadataPort));
            VideoMetadataSender sender = VideoMetadataWrapper.Instance;

            // The expected fields map the arguments as follows: "h1" becomes hash_v1, 10 becomes
            // size, and folder plus name becomes path. The 12.7 played seconds arrive as 12, cut
            // off rather than rounded.
            sender.SendMetadata(new LocalVideoMedia("1", "a.mp4", "/sdcard/Movies/", null, "h1", 5000, 10), 12.7);
            FramesUntil(() => server.ReceivedForms.Count == 1);
            Dictionary<string, string> form = server.ReceivedForms[0];
            using Aes aes = Aes.Create();
            // The key comes from the sender's private HexToBytes, called through reflection, so
            // the test decrypts with the same bytes the sender derives.
            aes.Key = (byte[])typeof(VideoMetadataSender).GetMethod("HexToBytes", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(sender, new object[] { "REPLACE_ME_WITH_32_HEX_KEY_CHARS" });
            // In the form, data holds the Base64 AES-CBC ciphertext and iv holds the hex IV. sign
            // must be the lower-case hex SHA-256 of the decrypted JSON text.
            string json = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(form["data"]), Convert.FromHexString(form["iv"])));
            Assert.Equal(form["sign"], Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(json))).ToLowerInvariant());
            JObject fields = JObject.Parse(json);
            Assert.Equal(new object[] { 10, "h1", "mono", "a.mp4", "/sdcard/Movies/a.mp4", 12 },
                new object[] { (int)fields["size"], (string)fields["hash_v1"], (string)fields["render_type"], (string)fields["filename"], (string)fields["path"], (int)fields["played_seconds"] });
        }

        [Fact]
        public void WithTheApiServerDownFeaturedReportsTheErrorAndNoGuideVideoIsSet()
        {
            // No server is started. Featured must report loading and then a load error, and
            // IsLoadedFeatured must stay false.
            VideoSourceManager manager = VideoSourceManager.Instance;
            manager.SampleDataService.SetDataServiceListener(listener);

            manager.SetCurrentCategory(MediaType.FEATURED_VIDEO);
            FramesUntil(() => listener.Calls.Count == 2);
            Assert.Equal("loading", listener.Calls[0]);
            Assert.StartsWith("load error ", listener.Calls[1]);
            Assert.False(manager.SampleDataService.IsLoadedFeatured);

            // The guide request must still end, set no help video and leave Engine.Exceptions
            // empty, so the failure is handled without throwing.
            RunToEnd(manager.NoviceHelpDataService.RequestNoviceVideo());
            Assert.Null(manager.NoviceHelpVideo);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AMissingCategoryIsReportedTheOthersLoadAndMissingVideosSetNothing()
        {
            // Only the category list and the category-2 videos are copied, so the first category's
            // request returns 404. That error lands between "loading" and "loaded", and only
            // "Cities" remains, with 2 videos.
            foreach (string file in new[] { "video/categories.json", "video/videos/category-2.json" })
            {
                WriteFile(file, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "api-data", file)));
            }
            StartApiServer(folder);
            VideoSourceManager manager = VideoSourceManager.Instance;
            manager.SampleDataService.SetDataServiceListener(listener);

            manager.SetCurrentCategory(MediaType.FEATURED_VIDEO);
            FramesUntil(() => manager.CurrentVideoCount() == 2);
            Assert.Equal(new[] { "loading", "load error 404 Not Found", "loaded" }, listener.Calls);
            Assert.Equal(new[] { "Cities" }, manager.SampleDataService.GetFeaturedCategories().Select(c => c.name));

            // Neither id 101 nor the guide data is served, so both jobs end without setting the
            // intent type or the help video.
            RunToEnd(manager.SampleDataService.RequestFeatureVideoDataById("101"));
            RunToEnd(manager.NoviceHelpDataService.RequestNoviceVideo());
            Assert.False(manager.IsIntentType());
            Assert.Null(manager.NoviceHelpVideo);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void AListServerThatIsDownAfterTheConnectGivesTheLoadErrorAndARefreshStillEnds()
        {
            // listEndpoint points at the streaming port, where no server runs in this test. The
            // config loads, so "connected" comes first, but the list load fails.
            WriteFile("config.json", "{\"version\":6,\"listEndpoint\":\"http://127.0.0.1:" + LoopbackSettings.StreamingPort + "/list\"}");
            StartApiServer(folder);

            VideoSourceManager manager = AirPlayTab();
            manager.ConnectToServer("http://127.0.0.1:" + LoopbackSettings.ApiPort + "/config");
            FramesUntil(() => listener.Calls.Count == 2);
            Assert.Equal("connected", listener.Calls[0]);
            Assert.StartsWith("load error ", listener.Calls[1]);
            Assert.Empty(manager.VideoCategoryDict()[MediaType.AIR_PLAY_VIDEO].VideoMediaList);

            // Even after that failure, a refresh must report "searching" and then "searched".
            manager.StartRefresh();
            FramesUntil(() => listener.Calls.Count == 4);
            Assert.Equal(new[] { "searching", "searched" }, listener.Calls.Skip(2));
        }

        [Fact]
        public void AListWithACodeOtherThanOneFilesNothing()
        {
            string server = "http://127.0.0.1:" + LoopbackSettings.ApiPort;
            // The address and listEndpoint both point at the API server, which serves list.json as
            // the list.
            WriteFile("config.json", "{\"version\":6,\"address\":\"" + server + "\",\"listEndpoint\":\"" + server + "/list\"}");
            // code 2 with one entry: the connect must report only "connected", neither loaded nor
            // a load error, and must file nothing in the category or in any folder.
            WriteFile("list.json", "{\"code\":2,\"message\":\"failed\",\"result\":[{\"name\":\"a.mp4\",\"filePath\":\"" + server + "/a.mp4\"}]}");
            StartApiServer(folder);
            VideoSourceManager manager = AirPlayTab();

            RunToEnd(manager.AirPlayDataService.ConnectToServer(server + "/config"));
            Assert.Equal(new[] { "connected" }, listener.Calls);
            Assert.Empty(manager.VideoCategoryDict()[MediaType.AIR_PLAY_VIDEO].VideoMediaList);
            Assert.Empty(manager.GetVideoFolderList());
        }

        [Fact]
        public void WithNoServerTheSearchesEndEmptyAndTheProgressReaches100()
        {
            // No server is started. Both searches must end with no devices and a progress of 100.
            SsdpLocator locator = VideoSourceManager.Instance.ssdpLocator;

            VideoSourceManager.Instance.StartCoroutine(locator.CreateSsdpListener(1));
            locator.StartHttpSearch();
            FramesUntil(() => locator.IsStartFinished && locator.IsHttpSearched);
            Assert.Empty(locator.Devices);
            Assert.Equal(100, locator.GetSearchProgress());
        }
    }
}
