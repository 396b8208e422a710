/*
 * Checks the main menu on a full scene built by MainMenuSceneBuilder. The native side's video list
 * is delivered as JSON through PlatformMsgReceiver, and the featured and AirPlay tabs talk to
 * servers started through the ServerTest base. MainMenu builds the scene, runs it 0.2 s, delivers
 * the list, then runs 0.5 s more, so each test starts on a settled local tab. Swipe, Gaze and Look
 * then act as a user would. The tests read back the page text, card titles, active objects, stored
 * preferences and requested scenes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Servers;
using UnityEngine;
using UnityEngine.SceneManagement;
using VRPlayer.Constants;
using VRPlayer.GUIs;
using VRPlayer.MedaiPlayer;
using Xunit;

namespace VRPlayer.Tests
{
    /// <summary>The main menu's jobs on the scene as Unity holds it, the servers on LoopbackSettings' ports.</summary>
    public class MainMenuTests : ServerTest
    {
        /// <summary>The main menu, a moment later the native side's answer with these videos.</summary>
        private static MainMenuSceneBuilder MainMenu(params string[] paths)
        {
            var menu = new MainMenuSceneBuilder();
            // The answer arrives 0.2 s after the scene is built, and the following 0.5 s lets the
            // delivered list be laid out before the test reads it.
            MainMenuSceneBuilder.Run(0.2f);
            DeliverLocalVideos(paths);
            MainMenuSceneBuilder.Run(0.5f);
            return menu;
        }

        private static void DeliverLocalVideos(params string[] paths)
        {
            // Each video becomes one JSON object. The id and thumbnailPath come from the full
            // path, name is the file name, and parentPath is everything up to and including the
            // last slash. For example, /sdcard/Movies/a.mp4 gives name a.mp4 and parentPath
            // /sdcard/Movies/. A path with no slash gives an empty parentPath, because LastIndexOf
            // returns -1.
            IEnumerable<string> videos = paths.Select(path => "{\"id\":\"" + path + "\",\"name\":\"" + Path.GetFileName(path) +
                "\",\"parentPath\":\"" + path.Substring(0, path.LastIndexOf('/') + 1) + "\",\"thumbnailPath\":\"" + path + ".jpg\",\"duration\":60000}");
            // A new receiver is created for each delivery and is handed the whole list at once
            // inside a videos array.
            new GameObject("Receiver").AddComponent<PlatformMsgReceiver>().OnVideosInfo("{\"videos\":[" + string.Join(",", videos) + "]}");
        }

        private static string[] Movies(int from, int count)
        {
            // Produces names with two digits each; for example, Movies(12, 12) gives v12.mp4 to
            // v23.mp4, the second page of a twelve-per-page list.
            return Enumerable.Range(from, count).Select(i => "v" + i.ToString("00") + ".mp4").ToArray();
        }

        private static void Swipe(float horizontal)
        {
            // The horizontal axis is pushed for 0.1 s, then left at rest for 1.5 s so the page
            // turn can finish. As the tests below show, a negative value turns forward and a
            // positive one turns back.
            Input.SetAxis("Horizontal", horizontal);
            MainMenuSceneBuilder.Run(0.1f);
            Input.SetAxis("Horizontal", 0);
            MainMenuSceneBuilder.Run(1.5f);
        }

        [Fact]
        public void TheLocalTabListsTheVideosOnPagesThatSwipesAndThePageButtonsTurn()
        {
            // Thirty videos at twelve per page make three pages of 12, 12 and 6 cards.
            MainMenuSceneBuilder menu = MainMenu(Movies(0, 30).Select(name => "/sdcard/Movies/" + name).ToArray());
            Assert.Equal("1/3", menu.PageText);
            Assert.Equal(Movies(0, 12), menu.Titles());

            Swipe(-1);
            Assert.Equal("2/3", menu.PageText);
            Assert.Equal(Movies(12, 12), menu.Titles());
            menu.Gaze(menu.Cylinder.centerController.NextPage.transform);
            Assert.Equal("3/3", menu.PageText);
            Assert.Equal(Movies(24, 6), menu.Titles());
            // On the last page the next button is hidden, and a further forward swipe leaves the
            // page at 3/3.
            Assert.False(menu.Cylinder.centerController.NextPage.activeSelf);
            Swipe(-1);
            Assert.Equal("3/3", menu.PageText);

            menu.Gaze(menu.Cylinder.centerController.PrePage.transform);
            Assert.Equal("2/3", menu.PageText);
            Swipe(1);
            Assert.Equal("1/3", menu.PageText);
            Assert.Equal(Movies(0, 12), menu.Titles());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void APageTurnedToWhileItsPreviewFadesOutShowsAllItsCards()
        {
            MainMenuSceneBuilder menu = MainMenu(Movies(0, 30).Select(name => "/sdcard/Movies/" + name).ToArray());
            Transform camera = menu.Scene.UsedCamera.transform;
            Transform next = menu.Cylinder.centerController.NextPage.transform;
            // The button gets a collider so the eye ray can hit it once it is moved in front of
            // the camera.
            next.gameObject.AddComponent<BoxCollider>();
            Vector3 place = next.position;

            // A look at the next page button previews page 2, a glance away starts its fade out,
            // and looking back at the button until it clicks turns to page 2.
            next.position = camera.position + camera.forward * 2;
            Frames(30);
            next.position = place;
            // Looking back while the preview is still fading is the case under test; page 2 must
            // then show all twelve of its titles.
            Frames(5);
            next.position = camera.position + camera.forward * 2;
            // Four seconds on the button finishes its dwell and click, and the 1.5 s spent looking
            // away lets the turn settle.
            MainMenuSceneBuilder.Run(4);
            next.position = place;
            MainMenuSceneBuilder.Run(1.5f);
            Assert.Equal("2/3", menu.PageText);
            Assert.Equal(Movies(12, 12), menu.Titles());
        }

        [Fact]
        public void TheFeaturedTabLoadsAndListsTheFeaturedVideos()
        {
            // The API server serves its replies from the api-data folder beside the test binaries,
            // and the four titles checked below come from there.
            StartApiServer(Path.Combine(System.AppContext.BaseDirectory, "api-data"));
            MainMenuSceneBuilder menu = MainMenu();

            menu.Gaze(menu.NavigationBar.sample.transform);
            // The featured list is loaded over the network, so frames run until four cards exist
            // instead of for a fixed time.
            FramesUntil(() => menu.Titles().Length == 4);
            Assert.Equal(new[] { "Mountain Lake 360", "Forest Walk", "Night City 360", "Harbour" }, menu.Titles());
            Assert.Equal("1/1", menu.PageText);
            Assert.False(menu.NavigationBar.loadingArea.activeSelf);
        }

        [Fact]
        public void FolderBrowsingListsTheFoldersOpensOneAndBackLeavesIt()
        {
            // Folder style is set before the menu is built, so the first list shows folders in the
            // order their videos arrive: Movies, then DCIM.
            VideoSourceManager.Instance.SetVideoBrowseStyle(VideoBrowseStyle.FolderStyle);
            MainMenuSceneBuilder menu = MainMenu("/sdcard/Movies/a.mp4", "/sdcard/Movies/b.mp4", "/sdcard/DCIM/c.mp4");
            Assert.Equal(new[] { "Movies", "DCIM" }, menu.Titles());

            // Looking at the first folder card's first thumbnail for 2.5 s opens that folder.
            // While inside it, the back button is shown and the local tab is hidden.
            menu.Look(menu.Cards<MainMenuFolderItem>()[0].canvas[0], 2.5f);
            Assert.Equal(new[] { "a.mp4", "b.mp4" }, menu.Titles());
            Assert.True(menu.Top.back.activeSelf);
            Assert.False(menu.NavigationBar.local.activeSelf);
            menu.Gaze(menu.Top.back.transform);
            Assert.Equal(new[] { "Movies", "DCIM" }, menu.Titles());
            Assert.True(menu.NavigationBar.local.activeSelf);

            menu.Look(menu.Cards<MainMenuFolderItem>()[1].canvas[0], 2.5f);
            Assert.Equal(new[] { "c.mp4" }, menu.Titles());
            // A short Cancel press, held 0.1 s and then released, leaves the folder just as the
            // back button does and restores both buttons.
            Input.PressButton("Cancel");
            MainMenuSceneBuilder.Run(0.1f);
            Input.ReleaseButton("Cancel");
            MainMenuSceneBuilder.Run(0.5f);
            Assert.Equal(new[] { "Movies", "DCIM" }, menu.Titles());
            Assert.True(menu.NavigationBar.local.activeSelf);
            Assert.False(menu.Top.back.activeSelf);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SwitchingToFolderBrowsingListsTheFoldersAndIsKept()
        {
            MainMenuSceneBuilder menu = MainMenu("/sdcard/Movies/a.mp4", "/sdcard/DCIM/c.mp4");
            Assert.Equal(new[] { "a.mp4", "c.mp4" }, menu.Titles());

            // The switch mode button moves from the flat list to folders and stores the text
            // FolderStyle under BROWSE_STYLE_PREF_KEY.
            menu.Gaze(menu.Top.switchMode.transform);
            Assert.Equal(new[] { "Movies", "DCIM" }, menu.Titles());
            Assert.True(menu.Top.flatIcon.gameObject.activeSelf);
            Assert.Equal("FolderStyle", PlayerPrefs.GetString(PlayerPrefKey.BROWSE_STYLE_PREF_KEY));
        }

        [Fact]
        public void RefreshAsksTheNativeSideAgainAndListsWhatItFinds()
        {
            MainMenuSceneBuilder menu = MainMenu("/sdcard/Movies/a.mp4");
            AutoSpinningScript spinner = menu.Top.refresh.GetComponent<AutoSpinningScript>();

            // The spinner turns from the gaze until the next video list arrives. The titles then
            // match the new list exactly, with a.mp4 listed once.
            menu.Gaze(menu.Top.refresh.transform);
            Assert.True(spinner.IsRotate);
            DeliverLocalVideos("/sdcard/Movies/a.mp4", "/sdcard/Movies/b.mp4");
            MainMenuSceneBuilder.Run(0.5f);
            Assert.False(spinner.IsRotate);
            Assert.Equal(new[] { "a.mp4", "b.mp4" }, menu.Titles());
        }

        [Fact]
        public void ACardsPlayButtonFadesOutAndOpensThePlayerOnItsVideo()
        {
            MainMenuSceneBuilder menu = MainMenu(Movies(0, 3).Select(name => "/sdcard/Movies/" + name).ToArray());

            // Gazing at the third card (v02.mp4) first only starts the fade; the player scene is
            // opened after the fade, with index 2 chosen.
            menu.Look(menu.Cards<MainMenuVideoItem>()[2], 2.5f);
            Assert.Empty(SceneManager.Requested);
            Assert.True(menu.Scene.UsedCameraFade.IsFading);
            MainMenuSceneBuilder.Run(1);
            Assert.Equal(SceneType.VIDEO_PLAYER, SceneManager.GetActiveScene().name);
            Assert.Equal(2, VideoSourceWrapper.Instance.GetIndex());
            Assert.Equal("v02.mp4", VideoSourceWrapper.Instance.GetCurrentVideoMedia().Name);
        }

        [Fact]
        public void TheAirPlayTabFindsTheComputerListsItConnectsAndListsItsVideos()
        {
            // The two files written here are the videos the tab lists once it is connected.
            WriteFile("Movies/a.mp4", "video");
            WriteFile("Movies/b.mp4", "video");
            StreamingServer server = StartStreamingServer();
            MainMenuSceneBuilder menu = MainMenu();

            menu.Gaze(menu.NavigationBar.airplay.transform);
            // Discovery takes an unknown number of frames, so the test waits until a device item
            // shows the server's name.
            FramesUntil(() => menu.AirPlayPart<GameObject>("deviceList").GetComponentsInChildren<AirPlayComputerItem>().Any(item => item.text.text == server.ServerName));
            menu.Gaze(menu.AirPlayPart<UnityEngine.UI.RawImage>("connectButton").transform);
            FramesUntil(() => menu.Titles().Length == 2);
            Assert.Equal(new[] { "a.mp4", "b.mp4" }, menu.Titles());
            // Once connected, the AirPlay area is hidden and the refresh button is shown, just as
            // on the local tab.
            Assert.False(menu.NavigationBar.airplayArea.activeSelf);
            Assert.True(menu.Top.refresh.activeSelf);
        }

        [Fact]
        public void APushedLinkShowsTheDialogAndOkPlaysTheLinkShown()
        {
            StreamingServer server = StartStreamingServer();
            MainMenuSceneBuilder menu = MainMenu();
            // Connecting straight to the config URL skips discovery; pushed links then reach the
            // menu through this connection.
            VideoSourceWrapper.Instance.ConnectToServer(server.ConfigUrl);

            server.PushLink("http://127.0.0.1/pushed.mp4");
            FramesUntil(() => menu.Dialog.gameObject.activeSelf);
            // The 0.1 s lets the dialog fill in its text before the test reads it.
            MainMenuSceneBuilder.Run(0.1f);
            Assert.Equal("http://127.0.0.1/pushed.mp4", menu.Dialog.content.text);
            // A second link pushed while the dialog is open takes the first one's place.
            server.PushLink("http://127.0.0.1/second.mp4");
            FramesUntil(() => menu.Dialog.content.text == "http://127.0.0.1/second.mp4");
            // OK plays the link shown at that moment, which is the second one.
            menu.Gaze(menu.Dialog.GetComponentInChildren<DialogOkButton>());
            Assert.Equal(SceneType.VIDEO_PLAYER, SceneManager.GetActiveScene().name);
            Assert.Equal("http://127.0.0.1/second.mp4", VideoSourceWrapper.Instance.GetCurrentVideoMedia().Path);
        }

        [Fact]
        public void CancelDropsAPushedLinkAndTheNextPushShowsItsOwnLink()
        {
            StreamingServer server = StartStreamingServer();
            MainMenuSceneBuilder menu = MainMenu();
            VideoSourceWrapper.Instance.ConnectToServer(server.ConfigUrl);
            server.PushLink("http://127.0.0.1/first.mp4");
            FramesUntil(() => menu.Dialog.gameObject.activeSelf);

            menu.Gaze(menu.Dialog.GetComponentInChildren<DialogCancelButton>());
            Assert.False(menu.Dialog.gameObject.activeSelf);
            // Cancel clears OutsideChainVideo, the link waiting to be played, and requests no
            // scene; a later push still opens the dialog with its own link.
            Assert.Null(VideoSourceWrapper.Instance.OutsideChainVideo);
            Assert.Empty(SceneManager.Requested);
            server.PushLink("http://127.0.0.1/second.mp4");
            FramesUntil(() => menu.Dialog.gameObject.activeSelf);
            Assert.Equal("http://127.0.0.1/second.mp4", menu.Dialog.content.text);
        }

        [Fact]
        public void WithTheServerDownTheFeaturedTabEndsItsLoadingWithNoPages()
        {
            // No API server is started here, so the featured request fails. The loading area must
            // still close, the page text must read 0/0, and no next button may show.
            MainMenuSceneBuilder menu = MainMenu();

            menu.Gaze(menu.NavigationBar.sample.transform);
            FramesUntil(() => !menu.NavigationBar.loadingArea.activeSelf);
            Assert.Empty(menu.Titles());
            Assert.Equal("0/0", menu.PageText);
            Assert.False(menu.Cylinder.centerController.NextPage.activeSelf);
        }

        [Fact]
        public void TheMainMenuOpensAgainOnTheLastTabChosen()
        {
            MainMenuSceneBuilder menu = MainMenu();
            menu.Gaze(menu.NavigationBar.airplay.transform);
            // The menu scene is reloaded after the AirPlay tab has been chosen; the next menu must
            // open with the AirPlay list and area active.
            SceneManager.LoadScene(SceneType.MAIN_MENU);
            MainMenuSceneBuilder.Run(0.1f);

            menu = MainMenu();
            Assert.True(menu.Cylinder.airplayList.gameObject.activeSelf);
            Assert.True(menu.NavigationBar.airplayArea.activeSelf);
        }

        [Fact]
        public void AFolderCardShowsTheThumbnailsOfItsFirstThreeVideos()
        {
            // Four videos sit in one folder on disk, each with a .jpg beside it, because
            // DeliverLocalVideos sets thumbnailPath to the path plus .jpg.
            string[] videos = Movies(0, 4).Select(name => folder + "/Movies/" + name).ToArray();
            Directory.CreateDirectory(folder + "/Movies");
            foreach (string video in videos)
            {
                File.WriteAllText(video + ".jpg", "thumbnail");
            }
            VideoSourceManager.Instance.SetVideoBrowseStyle(VideoBrowseStyle.FolderStyle);
            MainMenuSceneBuilder menu = MainMenu(videos);

            MainMenuFolderItem card = menu.Cards<MainMenuFolderItem>().Single();
            // Thumbnails load over several frames. The card's three textures are compared as a set
            // with those of the folder's first three videos, so their order does not matter.
            FramesUntil(() => card.canvas.All(canvas => canvas.sprite != null));
            Assert.Equal(VideoSourceWrapper.Instance.GetVideoFolderList()[0].VideoMediaList.Take(3).Select(video => video.Thumbnail).ToHashSet(),
                card.canvas.Select(canvas => canvas.sprite.texture).ToHashSet());
        }

        [Fact]
        public void LeavingAFolderFromItsThirdPageListsTheFoldersAgain()
        {
            VideoSourceManager.Instance.SetVideoBrowseStyle(VideoBrowseStyle.FolderStyle);
            // Thirty videos go in Movies and one in DCIM, so the Movies folder spans three pages.
            MainMenuSceneBuilder menu = MainMenu(Movies(0, 30).Select(name => "/sdcard/Movies/" + name).Append("/sdcard/DCIM/c.mp4").ToArray());
            menu.Look(menu.Cards<MainMenuFolderItem>()[0].canvas[0], 2.5f);
            Swipe(-1);
            Swipe(-1);
            Assert.Equal("3/3", menu.PageText);

            menu.Gaze(menu.Top.back.transform);
            // Going back from page 3 must show the folder list on its only page, not keep the
            // folder's page number.
            Assert.Equal(new[] { "Movies", "DCIM" }, menu.Titles());
            Assert.Equal("1/1", menu.PageText);
        }

        [Fact]
        public void SearchPressedBetweenTwoSsdpRoundsListsAComputerThatOnlyTheHttpSearchFinds()
        {
            Started(new StreamingServer(folder, LoopbackSettings.StreamingPort, "127.0.0.1:0"));
            MainMenuSceneBuilder menu = MainMenu();
            menu.Gaze(menu.NavigationBar.airplay.transform);
            // The menu's private ssdpLocator is read by reflection, only to learn when the first
            // discovery round has finished.
            var locator = (SsdpLocator)menu.AirPlayMenu.GetType().GetField("ssdpLocator", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu.AirPlayMenu);
            FramesUntil(() => locator.IsStartFinished);
            // One more frame passes so that the search press falls between two rounds.
            Frames(1);

            menu.Gaze(menu.AirPlayPart<UnityEngine.UI.RawImage>("searchButton").transform);
            GameObject devices = menu.AirPlayPart<GameObject>("deviceList");
            // The search press must list exactly one computer; the second argument caps the wait.
            FramesUntil(() => devices.GetComponentsInChildren<AirPlayComputerItem>().Length == 1, 12);
        }

        [Fact]
        public void TheAirPlayTabHidesTheLocalLoadingAndSaysWhenAConnectionFails()
        {
            StreamingServer server = StartStreamingServer();
            var menu = new MainMenuSceneBuilder();
            MainMenuSceneBuilder.Run(0.2f);
            // Before any list arrives the local tab shows its loading area, and switching to
            // AirPlay hides it.
            Assert.True(menu.NavigationBar.loadingArea.activeSelf);
            menu.Gaze(menu.NavigationBar.airplay.transform);
            Assert.False(menu.NavigationBar.loadingArea.activeSelf);

            GameObject devices = menu.AirPlayPart<GameObject>("deviceList");
            FramesUntil(() => devices.GetComponentsInChildren<AirPlayComputerItem>().Length == 1);
            // The server is stopped after it has been listed, so the connect attempt fails.
            server.Stop();
            menu.Gaze(menu.AirPlayPart<UnityEngine.UI.RawImage>("connectButton").transform);
            UnityEngine.UI.Text line2 = menu.AirPlayPart<UnityEngine.UI.Text>("line2");
            FramesUntil(() => line2.text == "Failed to connect", 5);
            // One more second shows the failure text stays and is not replaced.
            MainMenuSceneBuilder.Run(1);
            Assert.Equal("Failed to connect", line2.text);
        }

        [Fact]
        public void AComputerThatStopsAnsweringLeavesTheList()
        {
            StreamingServer server = StartStreamingServer();
            MainMenuSceneBuilder menu = MainMenu();
            menu.Gaze(menu.NavigationBar.airplay.transform);
            GameObject devices = menu.AirPlayPart<GameObject>("deviceList");
            FramesUntil(() => devices.GetComponentsInChildren<AirPlayComputerItem>().Length == 1);

            // After the server stops, its item must disappear within the longer cap of 40, and the
            // no-devices text is shown.
            server.Stop();
            FramesUntil(() => devices.GetComponentsInChildren<AirPlayComputerItem>().Length == 0, 40);
            Assert.True(menu.AirPlayPart<GameObject>("noDevicesText").activeSelf);
        }
    }
}
