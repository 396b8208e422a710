/*
 * Drives SubtitleController through a built player scene and checks the text it shows as the video
 * moves. Each test writes a video file and its cues into a fresh temporary folder, or serves them
 * over HTTP, and then calls StartPlayer. StartPlayer blocks until the controller's loaded toast
 * appears. PlayUntil then advances real frames until SeekPosition passes a value and compares the
 * text of the scene's Text child, while SeekTo jumps and checks after one frame. StartPlayer must
 * run first, since every helper reads the subtitles field it sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PluginUtils;
using Servers;
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.Constants;
using VRPlayer.DataModels;
using VRPlayer.GUIs;
using VRPlayer.MedaiPlayer;
using VRStandardAssets.Utils;
using Xunit;

namespace VRPlayer.Tests
{
    /// <summary>
    /// SubtitleController in the player scene: finding a video's subtitle, loading it from the
    /// phone or the streaming server, and showing its cues in time.
    /// </summary>
    public class SubtitleControllerTests : EngineTest
    {
        /// <summary>
        /// Three SubRip cues at 1–2 s, 3–4 s and 5–6 s, leaving empty gaps at 2–3 s, 4–5 s and
        /// after 6 s. The first cue has two lines, which the tests expect joined by
        /// Environment.NewLine.
        /// </summary>
        private const string Cues = "1\n00:00:01,000 --> 00:00:02,000\nOne\nline two\n\n" +
                                    "2\n00:00:03,000 --> 00:00:04,000\nTwo\n\n" +
                                    "3\n00:00:05,000 --> 00:00:06,000\nThree\n";

        /// <summary>
        /// Each test instance gets its own folder name, so files from one test never appear in
        /// another; Dispose deletes it recursively.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "subtitles-" + Guid.NewGuid().ToString("N"));
        private SubtitleController subtitles;

        public SubtitleControllerTests()
        {
            Directory.CreateDirectory(folder);
            // A toast left over from an earlier test would satisfy the first wait at once, so it
            // is cleared before anything loads.
            ToastUtils.Instance.LastToast = null;
        }

        public override void Dispose()
        {
            base.Dispose();
            Directory.Delete(folder, true);
        }

        private string Shown
        {
            // Reads the only Text in the holder, the "Subtitle text" child created in StartPlayer.
            get { return subtitles.GetComponentInChildren<Text>().text; }
        }

        private LocalVideoMedia LocalVideo(string name, byte[] subtitle)
        {
            File.WriteAllText(Path.Combine(folder, name), "video");
            // The subtitle gets the video's base name with .srt, e.g. "movie.mp4" gives
            // "movie.srt" in the same folder.
            File.WriteAllBytes(Path.Combine(folder, Path.ChangeExtension(name, ".srt")), subtitle);
            // ParentPath ends in "/" so that the folder and Name join into the video file's path.
            return new LocalVideoMedia { Name = name, ParentPath = folder + "/" };
        }

        /// <summary>
        /// The player scene as SubtitleController meets it, playing video (null: the current one of
        /// VideoSourceWrapper) once its subtitle has loaded. The player itself needs the headset's
        /// parts, so it stays inactive and its Start's call that matters here, Play, is made here.
        /// </summary>
        private void StartPlayer(BaseVideoMedia video)
        {
            var holder = new GameObject("Subtitle");
            // The holder stays inactive while the Text child and the controller's references are
            // added, so the controller only wakes once they exist.
            holder.SetActive(false);
            new GameObject("Subtitle text").AddComponent<Text>().transform.SetParent(holder.transform, false);
            subtitles = SceneParts.Fill(holder.AddComponent<SubtitleController>());
            subtitles.videoController.gameObject.SetActive(false);
            // Set before the holder activates, so the controller sees this video as soon as it
            // wakes.
            subtitles.videoController.CurrentVideo = video;
            holder.SetActive(true);
            subtitles.videoController.Play();
            WaitForTheLoadedToast();
        }

        /// <summary>Waits with the video standing still until the toast says the subtitle has loaded on its thread.</summary>
        private static void WaitForTheLoadedToast()
        {
            StandStillUntil(() => ToastUtils.Instance.LastToast != null);
            // Clearing it means the next wait needs a new toast, not this one.
            ToastUtils.Instance.LastToast = null;
        }

        /// <summary>Runs frames that take no game time, so the video stands still, until the condition holds.</summary>
        private static void StandStillUntil(Func<bool> condition)
        {
            // Waits up to 10 seconds of wall-clock time, then fails with "timed out".
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                // A zero frame time lets scripts run without the playback position moving. The
                // short sleep gives the loading thread time to finish.
                Engine.RunFrame(0);
                Thread.Sleep(5);
            }
        }

        private void PlayUntil(int position, string shown)
        {
            // FramesUntil advances 1/60 s per frame, so the position stops just past the target.
            // For example, 1100 is 100 ms into the first cue (1000–2000).
            FramesUntil(() => subtitles.videoController.SeekPosition >= position);
            Assert.Equal(shown, Shown);
        }

        private void SeekTo(int position, string shown)
        {
            subtitles.videoController.SeekTo(position);
            // One frame is enough for the controller to switch to the cue at the new position.
            Frames(1);
            Assert.Equal(shown, Shown);
        }

        [Fact]
        public void ALocalVideosSubtitleShowsEachCueWhileItsTimeLasts()
        {
            StartPlayer(LocalVideo("movie.mp4", Encoding.UTF8.GetBytes(Cues)));

            PlayUntil(1100, "One" + Environment.NewLine + "line two");
            // 2100 falls in the gap between cue 1 (ends 2000) and cue 2 (starts 3000), so the text
            // must be empty.
            PlayUntil(2100, "");
            PlayUntil(3100, "Two");
        }

        [Fact]
        public void ASeekShowsTheCueAtTheNewPosition()
        {
            StartPlayer(LocalVideo("movie.mp4", Encoding.UTF8.GetBytes(Cues)));
            PlayUntil(1100, "One" + Environment.NewLine + "line two");

            // The first seek jumps forward into cue 3 (5000–6000); the second goes back into cue
            // 2, covering both directions.
            SeekTo(5500, "Three");
            SeekTo(3500, "Two");
        }

        [Fact]
        public void CuesComeBackAfterTheVideoWentPastTheLastOne()
        {
            StartPlayer(LocalVideo("movie.mp4", Encoding.UTF8.GetBytes(Cues)));
            // 6100 is past cue 3's end at 6000, so no cue is left and the text is empty.
            PlayUntil(6100, "");

            SeekTo(3500, "Two");
            // and after a seek past the last one
            SeekTo(9000, "");
            SeekTo(5500, "Three");
        }

        [Fact]
        public void AnotherSubtitlePickedWhileACueShowsTakesOver()
        {
            LocalVideoMedia video = LocalVideo("movie.mp4", Encoding.UTF8.GetBytes(Cues));
            // This file differs only in the first cue, "Uno" instead of "One", so the shown text
            // reveals which file is active.
            File.WriteAllText(Path.Combine(folder, "other.srt"), Cues.Replace("One", "Uno"));
            StartPlayer(video);
            PlayUntil(1100, "One" + Environment.NewLine + "line two");

            // The position stays near 1100 because the following waits use zero-time frames. The
            // new file's first cue must therefore replace the shown text without any playback.
            video.CurrentSubtitle = "other.srt";
            WaitForTheLoadedToast();
            // The toast may come a frame before the loading thread asks for the cue to be fixed.
            StandStillUntil(() => Shown == "Uno" + Environment.NewLine + "line two");
        }

        [Fact]
        public void AGbkSubtitleShowsItsChineseText()
        {
            string line = "今天天气很好，我们一起去公园散步吧。这部电影的字幕是用简体中文写的。";
            // The cues are written as GBK bytes, not UTF-8, and the Chinese line replaces cue 2.
            // The controller must read that encoding to show it at 3100.
            StartPlayer(LocalVideo("movie.mp4", Encoding.GetEncoding("GBK").GetBytes(Cues.Replace("Two", line))));

            PlayUntil(3100, line);
        }

        [Fact]
        public void TheNextLocalVideoGetsItsSubtitle()
        {
            LocalVideo("a.mp4", Encoding.UTF8.GetBytes(Cues));
            LocalVideo("b.mp4", Encoding.UTF8.GetBytes(Cues.Replace("One", "Bee")));
            // Registers two local videos, a.mp4 and b.mp4, in that order; b's first cue says
            // "Bee".
            new GameObject("Receiver").AddComponent<PlatformMsgReceiver>().OnVideosInfo("{\"videos\":[" +
                "{\"id\":\"1\",\"name\":\"a.mp4\",\"parentPath\":\"" + folder + "/\"}," +
                "{\"id\":\"2\",\"name\":\"b.mp4\",\"parentPath\":\"" + folder + "/\"}]}");
            // Null plays the current video, whose "One" cue shows that a.mp4 is first.
            StartPlayer(null);
            var next = new GameObject("Next");
            // The button is wired while inactive, so its references are set before it wakes.
            next.SetActive(false);
            VideoNextButton button = next.AddComponent<VideoNextButton>();
            button.videoController = subtitles.videoController;
            button.videoPlayScene = subtitles.videoController.videoPlayScene;
            next.SetActive(true);
            PlayUntil(1100, "One" + Environment.NewLine + "line two");

            next.GetComponent<VRVideoGUIInteractiveItem>().Click();
            WaitForTheLoadedToast();
            // "Bee" can only come from b.mp4's own subtitle, so the next video must have loaded
            // its file.
            PlayUntil(1100, "Bee" + Environment.NewLine + "line two");
        }

        [Fact]
        public void AnAirPlayVideosSubtitleIsFetchedFromTheStreamingServerAndAFailedOneShowsNothing()
        {
            File.WriteAllText(Path.Combine(folder, "movie.mp4"), "video");
            File.WriteAllText(Path.Combine(folder, "movie.srt"), Cues);
            var server = new StreamingServer(folder, 0, "127.0.0.1:0");
            server.Start();
            try
            {
                VideoSourceManager manager = VideoSourceManager.Instance;
                manager.SetCurrentCategory(MediaType.AIR_PLAY_VIDEO);
                manager.ConnectToServer(server.ConfigUrl);
                // The folder holds movie.mp4 and movie.srt, and the listing counts one item, so
                // the subtitle is not listed as a video.
                FramesUntil(() => manager.CurrentItemCount() == 1);
                // Picked from the subtitle list, as ExtendListItem does.
                manager.GetCurrentVideoMedia().CurrentSubtitle = "movie.srt";
                StartPlayer(null);

                PlayUntil(1100, "One" + Environment.NewLine + "line two");

                // A subtitle that answers 404 shows nothing; the one picked next loads.
                manager.GetCurrentVideoMedia().CurrentSubtitle = "missing.srt";
                // No toast is expected for a failed load, so the wait is on the emptied text
                // instead.
                StandStillUntil(() => Shown == "");
                manager.GetCurrentVideoMedia().CurrentSubtitle = "movie.srt";
                WaitForTheLoadedToast();
                PlayUntil(3100, "Two");
            }
            finally
            {
                // Runs even when an assertion fails, so the server does not outlive the test.
                server.Stop();
            }
        }

        [Fact]
        public void AnAirPlaySubtitleWhoseDownloadBreaksOffLeavesTheNextOneToLoad()
        {
            // Serves the cues, but "broken.srt" only half of them before the connection closes.
            var server = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the operating system choose a free port, read back at 251.
            server.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = server.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            var request = new StreamReader(stream);
                            // Any request whose first line contains "broken" gets a cut-off body.
                            bool broken = request.ReadLine().Contains("broken");
                            // Reads and drops the header lines up to the blank line that ends the
                            // request.
                            while (request.ReadLine() != "")
                            {
                            }
                            byte[] body = Encoding.UTF8.GetBytes(Cues);
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            // Content-Length always promises the full body, but a broken request
                            // gets only half. Leaving the using block then closes the connection
                            // before the promised length arrives.
                            stream.Write(body, 0, broken ? body.Length / 2 : body.Length);
                        }
                    }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
            try
            {
                var config = new LocalStreamingServerConfig { version = 1, address = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/" };
                AirPlayVideoMedia video = AirPlayVideoMedia.Create("1", "movie.mp4", "/movie.mp4", null, config, new List<string> { "movie.srt", "broken.srt" });
                StartPlayer(video);

                video.CurrentSubtitle = "broken.srt";
                // Only one zero-time frame separates the two picks, so the broken download may
                // still be running when movie.srt is chosen. The later pick's cues are expected to
                // show.
                Engine.RunFrame(0);
                video.CurrentSubtitle = "movie.srt";
                WaitForTheLoadedToast();
                PlayUntil(1100, "One" + Environment.NewLine + "line two");
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
