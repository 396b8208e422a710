/*
 * Tests the video data layer through the managers' Instance singletons. Local videos arrive as
 * JSON through PlatformMsgReceiver and fill VideoSourceManager's local category and folders. An
 * intent path becomes the current video and requests the player scene. The tests also cover flat
 * and folder browsing, whose index stops at either end, the render type and resume position kept
 * per path, equality by path, translations in the UI culture, and folder names unescaped from
 * URLs.
 */
using System.Linq;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using VRPlayer.Constants;
using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;
using VRPlayer.Utils;
using Xunit;

namespace VRPlayer.Tests
{
    public class DataLayerTests : EngineTest
    {
        /// <summary>
        /// Three videos under two parent paths, two in /sdcard/Movies/ and one in /sdcard/DCIM/.
        /// Only the first has hashValue and fileSize, so the other two arrive without those fields.
        /// </summary>
        private const string VideosJson = "{\"videos\":[" +
            "{\"id\":\"1\",\"name\":\"a.mp4\",\"parentPath\":\"/sdcard/Movies/\",\"duration\":5000,\"hashValue\":\"h1\",\"fileSize\":10}," +
            "{\"id\":\"2\",\"name\":\"b.mp4\",\"parentPath\":\"/sdcard/Movies/\",\"duration\":6000}," +
            "{\"id\":\"3\",\"name\":\"c.mkv\",\"parentPath\":\"/sdcard/DCIM/\",\"duration\":7000}]}";

        /// <summary>
        /// Feeds the JSON through a new receiver, as the platform side would, and returns the
        /// singleton the receiver fills.
        /// </summary>
        private static VideoSourceManager DeliverLocalVideos()
        {
            new GameObject("Receiver").AddComponent<PlatformMsgReceiver>().OnVideosInfo(VideosJson);
            return VideoSourceManager.Instance;
        }

        [Fact]
        public void NativeVideosLandInTheLocalCategoryAndOneFolderPerParentPath()
        {
            VideoSourceManager manager = DeliverLocalVideos();

            // Path is parentPath plus name in delivery order: "/sdcard/Movies/" + "a.mp4" gives
            // "/sdcard/Movies/a.mp4". Folders take the last directory of parentPath as name and
            // appear in the order their first video arrived.
            Assert.Equal(new[] { "/sdcard/Movies/a.mp4", "/sdcard/Movies/b.mp4", "/sdcard/DCIM/c.mkv" },
                manager.VideoCategoryDict()[MediaType.LOCAL_VIDEO].VideoMediaList.Select(v => v.Path));
            var folders = manager.GetVideoFolderList();
            Assert.Equal(new[] { "Movies", "DCIM" }, folders.Select(f => f.FolderName));
            Assert.Equal(2, folders[0].VideoMediaList.Count);
            Assert.Equal("h1", ((LocalVideoMedia)folders[0].VideoMediaList[0]).HashValue);
        }

        [Fact]
        public void AnIntentPathBecomesTheCurrentVideoAndAsksForThePlayer()
        {
            DeliverLocalVideos();
            new GameObject("Receiver").AddComponent<PlatformMsgReceiver>()
                .OnEnterFromNative("{\"videoPath\":\"/sdcard/Download/x.mp4\",\"timeStamp\":\"3000\",\"duration\":\"9000\"}");
            // One frame lets the requested scene load finish before the active scene is checked.
            Frames(1);

            BaseVideoMedia current = VideoSourceWrapper.Instance.GetCurrentVideoMedia();
            Assert.Equal("/sdcard/Download/x.mp4", current.Path);
            // The timeStamp "3000" becomes the resume position, and the intent video stands alone,
            // so there is no next video.
            Assert.Equal(3000, current.LastWatched);
            Assert.False(VideoSourceWrapper.Instance.HasNextVideo());
            Assert.Equal(SceneType.VIDEO_PLAYER, SceneManager.GetActiveScene().name);
            Assert.NotNull(VideoSourceManager.Instance.GetCurrentVideoMedia());
        }

        [Fact]
        public void AnEmptyIntentPathAsksForNothing()
        {
            new GameObject("Receiver").AddComponent<PlatformMsgReceiver>().OnEnterFromNative("{\"videoPath\":\"\"}");
            Frames(1);

            // An empty videoPath must request no scene and leave the intent flag unset.
            Assert.Empty(SceneManager.Requested);
            Assert.False(VideoSourceWrapper.Instance.IsIntentType());
        }

        [Fact]
        public void FlatAndFolderBrowsingStepThroughTheVideos()
        {
            IVideoSourceManager manager = DeliverLocalVideos();

            // Flat style spans all three videos. From index 1 (b.mp4), ForwardVideo reaches c.mkv,
            // and a second ForwardVideo stays on c.mkv rather than wrapping.
            manager.SetVideoBrowseStyle(VideoBrowseStyle.FlatStyle).SetIndex(1);
            Assert.Equal(3, manager.CurrentItemCount());
            Assert.Equal("b.mp4", manager.GetCurrentVideoMedia().Name);
            Assert.Equal("c.mkv", manager.ForwardVideo().GetCurrentVideoMedia().Name);
            Assert.False(manager.HasNextVideo());
            Assert.Equal("c.mkv", manager.ForwardVideo().GetCurrentVideoMedia().Name);

            // Folder style with no folder chosen counts the two folders, and no video is current.
            manager.SetVideoBrowseStyle(VideoBrowseStyle.FolderStyle).SetCurrentFolder(null);
            Assert.Equal(2, manager.CurrentItemCount());
            Assert.Null(manager.GetCurrentVideoMedia());
            // Inside Movies, which holds two videos, BackwardVideo from index 1 gives a.mp4, and a
            // further BackwardVideo keeps the index at 0.
            manager.SetCurrentFolder(manager.GetVideoFolderList()[0]).SetIndex(1);
            Assert.Equal(2, manager.CurrentItemCount());
            Assert.Equal("a.mp4", manager.BackwardVideo().GetCurrentVideoMedia().Name);
            Assert.False(manager.HasPreviousVideo());
            Assert.Equal(0, manager.BackwardVideo().GetIndex());

            // The style is kept by name and read back as LoadingScene does.
            Assert.Equal(VideoBrowseStyle.FolderStyle,
                PlayerPrefs.GetString(PlayerPrefKey.BROWSE_STYLE_PREF_KEY).TryParseEnum(VideoBrowseStyle.FlatStyle));
        }

        [Fact]
        public void NextOnTheLastFeaturedVideoStaysOnIt()
        {
            VideoSourceManager manager = VideoSourceManager.Instance;
            // Two featured videos whose Path is their source url. From index 1 there is a previous
            // video but no next one, so ForwardVideo keeps f2.
            var videos = new[] { "f1", "f2" }.Select(p => new FeaturedVideoMedia { CurrentSource = new Source { url = p } }).ToList();
            manager.VideoCategoryDict()[MediaType.FEATURED_VIDEO].AddFeaturedCategoryAndVideos(new FeaturedCategory(), videos);
            manager.SetCurrentCategory(MediaType.FEATURED_VIDEO).SetIndex(1);

            Assert.True(manager.HasPreviousVideo());
            Assert.False(manager.HasNextVideo());
            Assert.Equal("f2", manager.ForwardVideo().GetCurrentVideoMedia().Path);
        }

        [Fact]
        public void ProjectionAndStereoChangeTheRenderTypeKeptPerPath()
        {
            BaseVideoMedia video = DeliverLocalVideos().GetVideoFolderList()[0].VideoMediaList[0];
            // A new video renders mono. 360 with UpDown gives panoramic_stereo_ou, and switching
            // the projection to 180 keeps the stereo part, giving one_eighty_stereo_ou.
            Assert.Equal("mono", video.RenderType);

            video.SetProjection(VideoProjectionType._360);
            video.SetStereo(VideoStereoType.UpDown);
            Assert.Equal("panoramic_stereo_ou", video.RenderType);
            video.SetProjection(VideoProjectionType._180);
            Assert.Equal("one_eighty_stereo_ou", video.RenderType);
            video.SetStereo(VideoStereoType.Normal);
            video.SetStereo(VideoStereoType.LeftRight);
            Assert.True(video.IsStereoRenderType);

            // A fresh object with the same path reads one_eighty_stereo_sbs, so the value follows
            // the path and not the object. b.mp4 stays mono, and an unknown name such as "cubemap"
            // throws ArgumentException.
            var samePath = new LocalVideoMedia { Name = "a.mp4", ParentPath = "/sdcard/Movies/" };
            Assert.Equal("one_eighty_stereo_sbs", samePath.RenderType);
            Assert.Equal("mono", new LocalVideoMedia { Name = "b.mp4", ParentPath = "/sdcard/Movies/" }.RenderType);
            Assert.Throws<System.ArgumentException>(() => samePath.RenderType = "cubemap");
        }

        [Fact]
        public void TheResumePositionIsClampedAndKept()
        {
            BaseVideoMedia video = DeliverLocalVideos().GetVideoFolderList()[0].VideoMediaList[0];

            // a.mp4 has duration 5000, so 7000 is clamped to 5000 and read back by a new object
            // with that path. -3 becomes 0, and a stored value that does not parse also reads as
            // 0.
            video.LastWatched = 7000;
            Assert.Equal(5000, new LocalVideoMedia { Name = "a.mp4", ParentPath = "/sdcard/Movies/" }.LastWatched);
            video.LastWatched = -3;
            Assert.Equal(0, video.LastWatched);
            PlayerPrefs.SetString(video.LastWatchedHashCode, "garbage");
            Assert.Equal(0, video.LastWatched);
        }

        [Fact]
        public void AVideoEqualsOnlyAVideoWithItsPath()
        {
            // Equality compares paths: a LocalVideoMedia whose ParentPath plus Name builds the
            // same path is equal, while null and a plain string holding that path are not.
            BaseVideoMedia video = new BaseVideoMedia { path = "/sdcard/Movies/a.mp4" };

            Assert.True(video.Equals(new LocalVideoMedia { Name = "a.mp4", ParentPath = "/sdcard/Movies/" }));
            Assert.False(video.Equals(null));
            Assert.False(video.Equals("/sdcard/Movies/a.mp4"));
        }

        [Theory]
        [InlineData("zh-CN", "玩命加载中...")]
        [InlineData("ja-JP", "必死に読み込み中...")]
        [InlineData("ko-KR", "열심히 로딩 중...")]
        [InlineData("fr-FR", "Chargement...")]
        [InlineData("de-DE", "Laden...")]
        [InlineData("pt-BR", "Loading...")]
        public void AKeyReadsInTheDeviceLanguage(string culture, string text)
        {
            // Each culture picks its own text, and pt-BR expects the English one.
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            Assert.Equal(text, i18n.Translation.GetLanguage(i18n.Languages.LOADING));
        }

        [Fact]
        public void FolderNamesComeFromTheParentPathUnescaped()
        {
            VideoSourceManager manager = VideoSourceManager.Instance;
            // "D%3A%5CMy%20Movies" unescapes to "D:\My Movies", whose last backslash segment gives
            // "My Movies". A second file under the same path must yield the very same folder
            // object.
            manager.AddVideoToCategory(new BaseVideoMedia { path = "http://127.0.0.1/D%3A%5CMy%20Movies/x.mp4" }, MediaType.AIR_PLAY_VIDEO);
            manager.SetCurrentCategory(MediaType.AIR_PLAY_VIDEO);
            VideoFolder folder = manager.GetFolderFromVideo(new BaseVideoMedia { path = "http://127.0.0.1/D%3A%5CMy%20Movies/x.mp4" });

            Assert.Equal("My Movies", folder.FolderName);
            Assert.Same(folder, manager.GetFolderFromVideo(new BaseVideoMedia { path = "http://127.0.0.1/D%3A%5CMy%20Movies/y.mp4" }));
        }
    }
}
