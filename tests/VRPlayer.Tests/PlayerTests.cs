/*
 * Checks the video player scene built by PlayerScene, reaching each behaviour through the control
 * a viewer would gaze at, tap or swipe. Chosen adds a local video to VideoSourceManager and
 * selects it as the last item. Playing builds the player and runs it for one second. Assertions
 * then read the decoder's loaded path, state, seek position and volume, the controller's objects,
 * and the stored preferences. Tests that need the metadata server start it on its loopback port
 * and stop it in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PluginUtils;
using Servers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRPlayer.Constants;
using VRPlayer.DataModels;
using VRPlayer.GUIs;
using VRPlayer.i18n;
using VRPlayer.MedaiPlayer;
using Xunit;

namespace VRPlayer.Tests
{
    /// <summary>The player screen's jobs, each through its control on a player built as the scene holds it.</summary>
    public class PlayerTests : EngineTest
    {
        /// <summary>
        /// Each call adds one more video and selects it by index count minus 1. For example, three
        /// calls give a, b and c at indexes 0 to 2, with c selected.
        /// </summary>
        private static LocalVideoMedia Chosen(string name = "a.mp4")
        {
            var video = new LocalVideoMedia(name, name, "/sdcard/Movies/", null, "h1", 60000, 10);
            VideoSourceManager manager = VideoSourceManager.Instance;
            manager.AddVideoToCategory(video, MediaType.LOCAL_VIDEO);
            manager.SetIndex(manager.CurrentVideoCount() - 1);
            return video;
        }

        private static PlayerScene Playing()
        {
            var player = new PlayerScene();
            // One second of running covers start-up: the video is loaded, seeked to any saved
            // position and set playing.
            PlayerScene.Run(1);
            return player;
        }

        [Fact]
        public void AChosenLocalVideoPlaysFromItsSavedPosition()
        {
            // The 30000 ms saved position puts the seek position between 30000 and 31000 after the
            // second of start-up.
            Chosen().LastWatched = 30000;
            PlayerScene player = Playing();

            Assert.Empty(Engine.Exceptions);
            Assert.Equal("/sdcard/Movies/a.mp4", player.Decoder.loadedPath);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, player.Decoder.GetCurrentState());
            Assert.InRange(player.Decoder.GetSeekPosition(), 30000, 31000);
            Assert.Equal("a.mp4", player.Controller.videoTitle.text);
            Assert.True(player.Controller.videoRenderer.activeSelf);
            Assert.False(player.Controller.dummyScreen.activeSelf);
        }

        [Fact]
        public void ThePlayButtonPausesAndResumes()
        {
            Chosen();
            PlayerScene player = Playing();

            player.Gaze(player.Controller.videoPlayButton);
            // The position read at the pause must not move during the following second, and after
            // resuming it must pass that value.
            int paused = player.Decoder.GetSeekPosition();
            PlayerScene.Run(1);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED, player.Decoder.GetCurrentState());
            Assert.Equal(paused, player.Decoder.GetSeekPosition());

            player.Gaze(player.Controller.videoPlayButton);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, player.Decoder.GetCurrentState());
            Assert.True(player.Decoder.GetSeekPosition() > paused);
        }

        [Fact]
        public void TheSeekBarClickedAtAPointSeeksThere()
        {
            Chosen();
            PlayerScene player = Playing();
            VideoProgressBar bar = player.Controller.videoProgressBar;
            // The gaze meets the bar a quarter of its 0.6 length from its left end.
            bar.progressBarLeftPoint.transform.position = new Vector3(-0.15f, 0, 0);

            // The range of 15000 to 16000 is a quarter of the 60000 ms video plus a little play
            // after the seek.
            player.Gaze(bar);

            Assert.InRange(player.Decoder.GetSeekPosition(), 15000, 16000);
        }

        [Fact]
        public void TheVolumeBarSetsThePlayerAndTheDeviceAndKeepsIt()
        {
            Chosen();
            PlayerScene player = Playing();
            VideoVolumeProgress bar = player.Add<VideoVolumeProgress>();
            // A left point at -0.45 puts the gaze three quarters of the way along the bar.
            bar.progressBarLeftPoint.transform.position = new Vector3(-0.45f, 0, 0);

            player.Gaze(bar);
            PlayerScene.Run(1);

            // Three quarters of the bar: of the device's 15 steps, 11 (truncated).
            Assert.Equal(0.75f, player.Decoder.volume, 3);
            Assert.Equal(11, VolumeUtil.getStreamVolume());
            Assert.Equal(11f, PlayerPrefs.GetFloat(PlayerPrefKey.VOLUME_VALUE));
            // The fill then follows the stored step rather than the point gazed at: 11/15 is about
            // 0.733, not 0.75.
            Assert.Equal(11 / 15f, bar.progressBarImage.fillAmount, 3);
        }

        [Fact]
        public void TheDistanceBarAndTheSwipesMoveTheScreenAndSeek()
        {
            Chosen();
            PlayerScene player = Playing();
            VideoScreenProgress bar = player.Add<VideoScreenProgress>();
            bar.progressBarLeftPoint.transform.position = new Vector3(-0.15f, 0, 0);
            Transform screen = player.Controller.videoRenderer.transform;

            player.Gaze(bar);
            // A quarter of the way along the bar sets the screen 5.15 units away.
            Assert.Equal(5.15f, screen.localPosition.z, 3);
            Assert.Equal(0.25f, bar.progressBarImage.fillAmount, 3);

            // A swipe up brings the screen 0.08 closer each frame; one to the left jumps 20 s ahead.
            Input.mousePosition = Vector3.zero;
            Input.PressButton("Fire1");
            PlayerScene.Run(0.1f);
            // Holding Fire1 and moving the pointer 200 up is the upward swipe; half a second of it
            // brings the screen from 5.15 to 4.75, which is five 0.08 steps.
            Input.mousePosition = new Vector3(0, 200, 0);
            PlayerScene.Run(0.5f);
            int position = player.Decoder.GetSeekPosition();
            // Next the pointer moves 150 to the left, and the seek jump is measured from the
            // position read just before it.
            Input.mousePosition = new Vector3(-150, 0, 0);
            PlayerScene.Run(0.1f);
            Input.ReleaseButton("Fire1");
            PlayerScene.Run(0.1f);

            Assert.Equal(4.75f, screen.localPosition.z, 3);
            Assert.Equal(4.75f, PlayerPrefs.GetFloat(PlayerPrefKey.VIDEO_RENDERER_TRANSLATE), 3);
            Assert.InRange(player.Decoder.GetSeekPosition(), position + 20000, position + 20300);
            // The swipes also leave the controls hidden.
            Assert.False(player.Controller.IsControllerUIActive());
        }

        [Fact]
        public void NextAndPreviousPlayTheNeighbours()
        {
            Chosen("a.mp4");
            Chosen("b.mp4");
            Chosen("c.mp4");
            // Index 1 selects b.mp4, the middle of the three.
            VideoSourceManager.Instance.SetIndex(1);
            PlayerScene player = Playing();
            VideoNextButton next = player.Add<VideoNextButton>();
            VideoNextButton previous = player.Add<VideoNextButton>();
            // The same component type serves both directions; setting forward to false makes it
            // the previous button.
            previous.forward = false;

            player.Gaze(next);
            Assert.Equal("/sdcard/Movies/c.mp4", player.Decoder.loadedPath);
            Assert.Equal("c.mp4", player.Controller.videoTitle.text);
            // Next on the last video keeps c.mp4 instead of wrapping round.
            player.Gaze(next);
            Assert.Equal("/sdcard/Movies/c.mp4", player.Decoder.loadedPath);
            player.Gaze(previous);
            Assert.Equal("/sdcard/Movies/b.mp4", player.Decoder.loadedPath);
            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, player.Decoder.GetCurrentState());
        }

        [Fact]
        public void HomeAndTheBackKeySaveThePositionAndFadeToTheMainMenu()
        {
            LocalVideoMedia video = Chosen();
            PlayerScene player = Playing();
            // Played through the two seconds of gaze and the one-second fade.
            player.Gaze(player.Add<VideoHomeButton>());
            Assert.Equal(SceneType.MAIN_MENU, SceneManager.GetActiveScene().name);
            Assert.InRange(video.LastWatched, 3000, 4500);

            // The same chosen video is played again. Requests accumulate, so the back key's
            // request is the second MAIN_MENU.
            player = Playing();
            PlayerScene.Run(1);
            int position = player.Decoder.GetSeekPosition();
            // A short Cancel press acts as the back key. The saved position is the one read before
            // the press plus 0.9 to 1.3 s of play, covering the 0.1 s press and the 1.1 s that
            // follows.
            Input.PressButton("Cancel");
            PlayerScene.Run(0.1f);
            Input.ReleaseButton("Cancel");
            PlayerScene.Run(1.1f);
            Assert.Equal(new[] { SceneType.MAIN_MENU, SceneType.MAIN_MENU }, SceneManager.Requested);
            Assert.InRange(video.LastWatched, position + 900, position + 1300);
        }

        [Fact]
        public void ProjectionAndStereoButtonsChangeTheRenderTypeAndTheRendererShown()
        {
            Chosen();
            PlayerScene player = Playing();
            VideoPlayController controller = player.Controller;
            // Each button's target type is set first; the 2D and normal buttons are used as they
            // come.
            controller.video180Button.projectionType = VideoProjectionType._180;
            controller.video360Button.projectionType = VideoProjectionType._360;
            controller.videoLeftRightButton.stereoType = VideoStereoType.LeftRight;
            controller.videoUpDownButton.stereoType = VideoStereoType.UpDown;
            GameObject[] renderers = { controller.monoRenderer, controller.gvrStereoRenderer, controller.gvrStereoRendererOU,
                controller.panoramicRenderer, controller.gvrPanoramicStereoRendererSBS, controller.gvrPanoramicStereoRenderer,
                controller.oneEightyRenderer, controller.gvrOneEightyStereoRenderer, controller.gvrOneEightyStereoRendererOU };
            var steps = new (Component button, string renderType, GameObject renderer)[]
            {
                (controller.video180Button, "one_eighty", controller.oneEightyRenderer),
                (controller.video360Button, "panoramic", controller.panoramicRenderer),
                (controller.videoLeftRightButton, "panoramic_stereo_sbs", controller.gvrPanoramicStereoRendererSBS),
                (controller.videoUpDownButton, "panoramic_stereo_ou", controller.gvrPanoramicStereoRenderer),
                (controller.video2DButton, "stereo_ou", controller.gvrStereoRendererOU),
                (controller.videoNormalButton, "mono", controller.monoRenderer),
            };

            foreach (var step in steps)
            {
                player.Gaze(step.button);
                Assert.Equal(step.renderType, controller.CurrentVideo.RenderType);
                // Assert.Single fails if none, or more than one, of the nine renderer objects is
                // active.
                Assert.Equal(step.renderer, Assert.Single(renderers, renderer => renderer.activeSelf));
            }
        }

        [Fact]
        public void ADefinitionSwitchesTheFeaturedSourceAndResumesThere()
        {
            var video = new FeaturedVideoMedia { title = "Featured", duration = 60, sources = new List<Source> {
                new Source { url = "http://127.0.0.1/sd.mp4", quality = VideoDefinitionType.SD, width = 640, height = 360 },
                new Source { url = "http://127.0.0.1/hd.mp4", quality = VideoDefinitionType.HD, width = 1280, height = 720 } } };
            // InitJsonConvertDefaultSource picks the starting source, which here is HD, as the
            // loaded path shows.
            video.InitJsonConvertDefaultSource();
            VideoSourceManager.Instance.IntentVideo = video;
            PlayerScene player = Playing();
            player.Controller.videoSDButton.videoDefinitionType = VideoDefinitionType.SD;
            Assert.Equal("http://127.0.0.1/hd.mp4", player.Decoder.loadedPath);
            // Ten seconds of play give the switch a position to keep.
            PlayerScene.Run(10);

            player.Gaze(player.Controller.videoSDButton);
            int switched = player.Decoder.GetSeekPosition();
            PlayerScene.Run(0.5f);

            Assert.Equal("http://127.0.0.1/sd.mp4", player.Decoder.loadedPath);
            // The SD source resumes within 0.6 s of the position at the switch.
            Assert.InRange(player.Decoder.GetSeekPosition(), switched, switched + 600);
            Assert.Equal("SD", player.Controller.videoDefinitionButton.text);
        }

        [Fact]
        public void ADefinitionFirstOfferedByALaterVideoTakesTheNextSlot()
        {
            var first = new FeaturedVideoMedia { title = "4K", duration = 60, sources = new List<Source> {
                new Source { url = "http://127.0.0.1/4k.mp4", quality = VideoDefinitionType._4K, width = 3840, height = 2160 } } };
            var later = new FeaturedVideoMedia { title = "LD and 4K", duration = 60, sources = new List<Source> {
                new Source { url = "http://127.0.0.1/ld.mp4", quality = VideoDefinitionType.LD, width = 480, height = 270 },
                new Source { url = "http://127.0.0.1/4k.mp4", quality = VideoDefinitionType._4K, width = 3840, height = 2160 } } };
            first.InitJsonConvertDefaultSource();
            later.InitJsonConvertDefaultSource();
            VideoSourceManager.Instance.IntentVideo = first;
            PlayerScene player = Playing();
            // The column's labels, each its own object as in the scene.
            ExtendRightButtonGroup column = player.Add<ExtendRightButtonGroup>();
            // Each public Text field of the column gets its own object, so every label
            // ActiveDefinition sets lands on a separate one.
            foreach (FieldInfo field in typeof(ExtendRightButtonGroup).GetFields().Where(field => field.FieldType == typeof(Text)))
            {
                field.SetValue(column, new GameObject(field.Name).AddComponent<Text>());
            }

            // ActiveDefinition runs for the 4K-only video, then for one that also offers LD; 4K
            // keeps its slot at 0.1 and LD takes the next at 0.05.
            column.ActiveDefinition();
            player.Controller.CurrentVideo = later;
            column.ActiveDefinition();

            Assert.True(column.buttonLD.IsActive() && column.button4k.IsActive());
            Assert.Equal(0.1f, column.button4k.transform.localPosition.y, 3);
            Assert.Equal(0.05f, column.buttonLD.transform.localPosition.y, 3);
        }

        [Fact]
        public void AnAudioTrackIsPickedFromTheTrackList()
        {
            Chosen();
            PlayerScene player = Playing();
            string[] names = { "English", "Japanese", "French", "German", "Korean", "Spanish", "Italian" };
            for (int index = 0; index < names.Length; index++)
            {
                // Seven tracks, each with an index equal to its position.
                player.Decoder.tracks.Add(new TrackItem(index, names[index]));
            }
            TrackButton button = player.Add<TrackButton>();
            // The 0.2 s lets the button read the track list.
            PlayerScene.Run(0.2f);

            player.Gaze(button);
            PlayerScene.Run(1);
            ExtendCanvas list = button.trackController.extendPanelUI.extendCanvas;
            // Seven rows, of which the list's window shows the first five.
            Assert.Equal(names.Length, list.GetComponentsInChildren<ExtendListItem>(true).Length);
            ExtendListItem[] rows = list.GetComponentsInChildren<ExtendListItem>();
            Assert.Equal(names.Take(5), rows.Select(row => row.Name));
            // The second visible row, Japanese, is track 1.
            player.Gaze(rows[1]);

            Assert.Equal(1, player.Decoder.getAudioSelectedTrack());
            Assert.Equal("Japanese", player.Controller.CurrentVideo.CurrentAudioTrack);
            Assert.Equal(Translation.GetLanguage("AUDIO_TRACK_LOAD_SUCCESS"), ToastUtils.Instance.LastToast);
        }

        [Fact]
        public void ASingleAudioTrackDimsTheTrackButton()
        {
            Chosen();
            PlayerScene player = Playing();
            player.Decoder.tracks.Add(new TrackItem(0, "English"));
            TrackButton button = player.Add<TrackButton>();
            PlayerScene.Run(0.2f);

            // A single track leaves nothing to pick, so the button's CanvasGroup is half
            // transparent.
            Assert.Equal(0.5f, button.GetComponent<CanvasGroup>().alpha);
        }

        [Fact]
        public void LockFixesTheControlsToTheViewAndTwoTapsUnlock()
        {
            Chosen();
            PlayerScene player = Playing();
            LockButton lockButton = player.Controller.lockButton;

            player.Gaze(lockButton);
            Assert.True(lockButton.IsLockMode);
            // In lock mode the control panel is parented to the camera, so it follows the head.
            Assert.Equal(player.Scene.UsedCamera.transform, lockButton.videoControllerRectTransform.parent);
            PlayerScene.Tap();
            Assert.True(lockButton.IsLockMode);
            // The first tap does not unlock but the second does; the panel is then moved back to
            // the root and the controls are shown.
            PlayerScene.Tap();

            Assert.False(lockButton.IsLockMode);
            Assert.Null(lockButton.videoControllerRectTransform.parent);
            Assert.True(player.Controller.IsControllerUIActive());
        }

        [Fact]
        public void RecenterCountsDownAndTurnsTheVideoToTheView()
        {
            Chosen();
            PlayerScene player = Playing();
            // The head is set to a yaw of 30 before the gaze.
            player.Scene.UsedCamera.transform.localRotation = Quaternion.Euler(0, 30, 0);
            GameObject countDown = player.Controller.recenterButton.GetComponent<RecenterButton>().gvrRecenterController;

            player.Gaze(player.Controller.recenterButton.transform);
            Assert.True(countDown.activeSelf);
            // The countdown starts at once, but the container keeps a yaw of 0 until it ends;
            // after 4 s it has turned to 30 and the countdown is hidden.
            Assert.Equal(0, player.Container.transform.eulerAngles.y, 3);
            PlayerScene.Run(4);

            Assert.False(countDown.activeSelf);
            Assert.Equal(30, player.Container.transform.eulerAngles.y, 3);
        }

        [Fact]
        public void ATapRecentersTheHeadOnAFlatVideoAndTurnsA360VideoToIt()
        {
            LocalVideoMedia video = Chosen();
            PlayerScene player = Playing();
            Transform head = player.Scene.UsedCamera.transform;
            head.localRotation = Quaternion.Euler(0, 40, 0);
            PlayerScene.Tap();
            // On a flat video a tap resets the head's yaw to 0.
            Assert.Equal(0, head.eulerAngles.y, 3);

            // On a 360 video the head stays at 40 and the container is turned to match it.
            video.SetProjection(VideoProjectionType._360);
            head.localRotation = Quaternion.Euler(0, 40, 0);
            PlayerScene.Tap();
            Assert.Equal(40, head.eulerAngles.y, 3);
            Assert.Equal(40, player.Container.transform.eulerAngles.y, 3);

            // Looking up turns it up and keeps its heading; turning again keeps its pitch.
            head.localRotation = Quaternion.Euler(20, 40, 0);
            PlayerScene.Tap();
            Assert.Equal(20, player.Container.transform.eulerAngles.x, 3);
            Assert.Equal(40, player.Container.transform.eulerAngles.y, 3);
            head.localRotation = Quaternion.Euler(20, 80, 0);
            PlayerScene.Tap();
            Assert.Equal(20, player.Container.transform.eulerAngles.x, 3);
            Assert.Equal(80, player.Container.transform.eulerAngles.y, 3);
        }

        [Fact]
        public void APartDisabledAndEnabledAgainTakesEachTapOnce()
        {
            Chosen().SetProjection(VideoProjectionType._360);
            PlayerScene player = Playing();
            // With the container disabled, a tap does not turn it even though the projection is
            // 360.
            player.Container.enabled = false;
            player.Scene.UsedCamera.transform.localRotation = Quaternion.Euler(0, 40, 0);
            PlayerScene.Tap();
            Assert.Equal(0, player.Container.transform.eulerAngles.y, 3);
            player.Container.enabled = true;

            // In lock mode the first tap only hides the controls.
            player.Controller.enabled = false;
            // Disabling and re-enabling the controller must leave a single tap handler; if a tap
            // were counted twice, the first tap after locking would unlock.
            player.Controller.enabled = true;
            player.Gaze(player.Controller.lockButton);
            PlayerScene.Tap();
            Assert.True(player.Controller.lockButton.IsLockMode);
        }

        [Fact]
        public void AnOverUnderFrameGivesTheScreenTheShapeOfOneEye()
        {
            Chosen();
            PlayerScene player = Playing();
            var screen = new GameObject("Screen");
            screen.transform.localScale = new Vector3(1, 2, 1);
            var holder = new GameObject("Size");
            holder.SetActive(false);
            VideoSizeReset size = holder.AddComponent<VideoSizeReset>();
            size.videoController = player.Controller;
            size.videoQuad = screen;
            // The type stereo_ou sets how the quad's width is derived from the decoded frame.
            size.videoType = "stereo_ou";
            holder.SetActive(true);

            // Two 16:9 eyes stacked, then a frame that squeezes each eye to half its height.
            foreach (int height in new[] { 2160, 1080 })
            {
                player.Decoder.videoHeight = height;
                PlayerScene.Run(0.1f);
                // The x scale stays at 2 × 16/9, about 3.556, for both heights: the quad's height
                // of 2 times a 16:9 eye.
                Assert.Equal(2 * 16 / 9f, screen.transform.localScale.x, 3);
            }
        }

        [Fact]
        public void TheGuideInThePlayerEndsTheNoviceMode()
        {
            // NOVICEING marks the guide as running, so the player loads NoviceHelpVideo instead of
            // the chosen video.
            PlayerPrefs.SetString(PlayerPrefKey.NOVICEING, PlayerPrefKey.NOVICEING);
            VideoSourceManager.Instance.NoviceHelpVideo = new LocalVideoMedia("guide", "guide.mp4", "/sdcard/", null, null, 60000, 10);
            Chosen();
            PlayerScene player = Playing();
            Assert.Equal("/sdcard/guide.mp4", player.Decoder.loadedPath);

            // Steps 3 to 7 each show their translated hint, and Next moves on. After the last
            // step, the 1.1 s fade ends on the main menu with NOVICEING removed and NOVICE_HELP
            // stored.
            for (int step = 3; step <= 7; step++)
            {
                Assert.Equal(Translation.GetLanguage("NOVICE_SETUP_" + step + "_HINT"), player.Guide.hintText.text);
                player.Gaze(player.Guide.nextSetupVrItem);
            }
            PlayerScene.Run(1.1f);

            Assert.False(PlayerPrefs.HasKey(PlayerPrefKey.NOVICEING));
            Assert.True(PlayerPrefs.HasKey(PlayerPrefKey.NOVICE_HELP));
            Assert.Equal(SceneType.MAIN_MENU, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void PlayingALocalVideoWithAHashLongEnoughSendsItsMetadata()
        {
            var server = new MetadataServer(LoopbackSettings.MetadataPort);
            server.Start();
            try
            {
                Chosen();
                PlayerScene player = Playing();
                // Sixty seconds of play takes the video to its end, and the form is sent after
                // that.
                PlayerScene.Run(60);
                FramesUntil(() => server.ReceivedForms.Count > 0);

                Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.END, player.Decoder.GetCurrentState());
                // Exactly one form is received, and it carries a sign field.
                Assert.Contains("sign", server.ReceivedForms.Single().Keys);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AfterAPushedLinkTheVideoOpenedFromTheMenuPlays()
        {
            LocalVideoMedia chosen = Chosen();
            // As AirPlayDataService makes a pushed link.
            VideoSourceManager.Instance.OutsideChainVideo = new BaseVideoMedia { Name = "http://127.0.0.1/pushed.mp4", Path = "http://127.0.0.1/pushed.mp4" };
            PlayerScene player = Playing();
            Assert.Equal("http://127.0.0.1/pushed.mp4", player.Decoder.loadedPath);
            // Going Home after the pushed link must drop it, so the next player loads the chosen
            // video again.
            player.Gaze(player.Add<VideoHomeButton>());

            player = Playing();

            Assert.Equal(chosen.Path, player.Decoder.loadedPath);
        }

        [Fact]
        public void ThePlayerTakesTheGazeOnAPlainInteractiveItem()
        {
            Chosen();
            PlayerScene player = Playing();
            ExtendBackButton back = player.Add<ExtendBackButton>();

            player.Gaze(back);
            // The gaze on an ExtendBackButton is handled and the controls stay shown; the tap
            // after its collider is enabled must raise no exception.
            Assert.True(player.Controller.IsControllerUIActive());
            back.GetComponent<BoxCollider>().enabled = true;
            PlayerScene.Tap();

            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PlaybackResumesOnlyFarFromBothEnds()
        {
            // A saved 4000 is close to the start and 56000 close to the end of the 60 s video;
            // both start near 0 instead of resuming.
            foreach (int saved in new[] { 4000, 56000 })
            {
                // Reset clears the previous round's objects and chosen videos, so each round sets
                // up a single video.
                Engine.Reset();
                Chosen().LastWatched = saved;
                PlayerScene player = Playing();
                Assert.InRange(player.Decoder.GetSeekPosition(), 0, 1000);
            }
        }

        [Fact]
        public void SwipesStopAtTheNearestScreenAndDoNothingWhileLocked()
        {
            Chosen();
            PlayerScene player = Playing();
            Transform screen = player.Controller.videoRenderer.transform;
            Input.mousePosition = Vector3.zero;
            Input.PressButton("Fire1");
            PlayerScene.Run(0.1f);
            Input.mousePosition = new Vector3(0, 200, 0);
            // Ten seconds of a held upward swipe moves the screen until it stops at
            // MIN_VIDEO_RENDERER_TRANSLATE, allowing one 0.08 step of tolerance.
            PlayerScene.Run(10);
            Assert.InRange(screen.localPosition.z, VideoPlayController.MIN_VIDEO_RENDERER_TRANSLATE - 0.08f, VideoPlayController.MIN_VIDEO_RENDERER_TRANSLATE);
            Input.ReleaseButton("Fire1");
            PlayerScene.Run(0.5f);

            player.Gaze(player.Controller.lockButton);
            float locked = screen.localPosition.z;
            int position = player.Decoder.GetSeekPosition();
            Input.mousePosition = Vector3.zero;
            Input.PressButton("Fire1");
            PlayerScene.Run(0.1f);
            // A down-left swipe while locked changes neither the distance nor the seek; only
            // playback's own second is allowed.
            Input.mousePosition = new Vector3(-150, -200, 0);
            PlayerScene.Run(0.5f);
            Assert.Equal(locked, screen.localPosition.z);
            Assert.InRange(player.Decoder.GetSeekPosition(), position, position + 1000);
        }

        [Fact]
        public void LookingUpWhileLockedShowsTheHintThenUnlocks()
        {
            Chosen();
            PlayerScene player = Playing();
            player.Gaze(player.Controller.lockButton);
            Transform head = player.Scene.UsedCamera.transform;
            GameObject hint = player.Controller.unLockController.unlockHint;

            // A pitch of 30 degrees shows the unlock hint while the player stays locked, and 40
            // degrees unlocks it and hides the hint.
            head.localRotation = Quaternion.Euler(30, 0, 0);
            PlayerScene.Run(0.1f);
            Assert.True(hint.activeSelf);
            Assert.True(player.Controller.lockButton.IsLockMode);
            head.localRotation = Quaternion.Euler(40, 0, 0);
            PlayerScene.Run(0.1f);

            Assert.False(player.Controller.lockButton.IsLockMode);
            Assert.False(hint.activeSelf);
        }

        [Fact]
        public void AtTheEndTheControlsComeBackUnlockedAndThePositionIsCleared()
        {
            LocalVideoMedia video = Chosen();
            video.LastWatched = 30000;
            PlayerScene player = Playing();
            player.Gaze(player.Controller.lockButton);
            // Thirty seconds from the saved 30000 ms reaches the end of the video.
            PlayerScene.Run(30);

            Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.END, player.Decoder.GetCurrentState());
            Assert.False(player.Controller.lockButton.IsLockMode);
            Assert.True(player.Controller.IsControllerUIActive());
            Assert.Equal(0, video.LastWatched);
        }

        [Fact]
        public void TheLoadingHintComesBackWhileThePlayerRebuffers()
        {
            Chosen();
            var player = new PlayerScene();
            // The scene's one loading readout, which the definition buttons share.
            CacheProgressController loading = player.Controller.videoLDButton.cacheProgressController;
            PlayerScene.Run(1);
            Assert.False(loading.progressHint.gameObject.activeSelf);

            // Setting videoInfo to 701 brings back the hint and the animation within 0.2 s, and
            // 702 hides both within 0.5 s.
            player.Decoder.videoInfo = 701;
            PlayerScene.Run(0.2f);
            Assert.True(loading.progressHint.gameObject.activeSelf);
            Assert.True(loading.loadingAnim.activeSelf);
            player.Decoder.videoInfo = 702;
            PlayerScene.Run(0.5f);
            Assert.False(loading.progressHint.gameObject.activeSelf);
            Assert.False(loading.loadingAnim.activeSelf);

            // A rebuffer that ends soon after the count stalls at 99 gives no load-failed toast.
            ToastUtils.Instance.LastToast = null;
            player.Decoder.videoInfo = 701;
            // The counter runs until it reads 99%, with a cap of 500 steps, and is then held there
            // for a second more.
            for (int frame = 0; frame < 500 && !loading.progressHint.text.EndsWith(" 99%"); frame++)
            {
                PlayerScene.Run(0.1f);
            }
            PlayerScene.Run(1);
            Assert.EndsWith(" 99%", loading.progressHint.text);
            player.Decoder.videoInfo = 702;
            // Ending the rebuffer then must not raise a toast over the following 4 s.
            PlayerScene.Run(4);
            Assert.Null(ToastUtils.Instance.LastToast);
            Assert.False(loading.progressHint.gameObject.activeSelf);
        }

        [Fact]
        public void MetadataWaitsFor60PercentOr60Seconds()
        {
            var server = new MetadataServer(LoopbackSettings.MetadataPort);
            server.Start();
            try
            {
                Chosen();
                PlayerScene player = Playing();
                // Thirty seconds of a 60 s video is 50%, so leaving by Home sends nothing; the
                // sleep gives any send time to reach the server before the check.
                PlayerScene.Run(30);
                player.Gaze(player.Add<VideoHomeButton>());
                System.Threading.Thread.Sleep(300);
                PlayerScene.Run(2);
                Assert.Empty(server.ReceivedForms);

                // For a 600000 ms video, 60 s is only 10%, yet leaving after it sends the form,
                // because the 60-second rule applies on its own.
                Chosen("long.mp4").Duration = 600000;
                player = Playing();
                player.Decoder.duration = 600000;
                PlayerScene.Run(60);
                player.Gaze(player.Add<VideoHomeButton>());
                FramesUntil(() => server.ReceivedForms.Count > 0);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void TheGuideOnAnOpenedVideoEndsByPlayingIt()
        {
            PlayerPrefs.SetString(PlayerPrefKey.NOVICEING, PlayerPrefKey.NOVICEING);
            VideoSourceManager.Instance.NoviceHelpVideo = new LocalVideoMedia("guide", "guide.mp4", "/sdcard/", null, null, 60000, 10);
            // IntentVideo is a video opened from outside. After the guide ends, the player scene
            // loads again instead of the menu, and it plays that video.
            VideoSourceManager.Instance.IntentVideo = new LocalVideoMedia("x", "x.mp4", "/sdcard/Download/", null, null, 60000, 10);
            PlayerScene player = Playing();
            for (int step = 3; step <= 7; step++)
            {
                player.Gaze(player.Guide.nextSetupVrItem);
            }
            PlayerScene.Run(1.1f);
            Assert.Equal(SceneType.VIDEO_PLAYER, SceneManager.GetActiveScene().name);

            player = Playing();
            Assert.Equal("/sdcard/Download/x.mp4", player.Decoder.loadedPath);
        }
    }
}
