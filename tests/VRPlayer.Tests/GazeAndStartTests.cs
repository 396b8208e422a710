/*
 * Drives the start-up screens and the gaze input through the engine hooks that EngineTest
 * provides. Each test builds only the objects it needs, advances time with Frames, and then checks
 * click counts, raised events, requested scenes and Engine.Exceptions. Gaze is simulated by
 * placing a collider-backed VRInteractiveItem in front of the camera and rotating the camera
 * toward or away from it. Taps and the cancel key go through Input.PressButton and ReleaseButton,
 * each followed by at least one frame so the release is seen.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using VRPlayer.Constants;
using VRPlayer.GUIs;
using VRPlayer.Scenes;
using VRStandardAssets.Utils;
using Xunit;

namespace VRPlayer.Tests
{
    public class GazeAndStartTests : EngineTest
    {
        public GazeAndStartTests()
        {
            // xUnit builds a fresh instance for each test, so the prefabs are registered before
            // every test creates its scene objects.
            ScenePrefabs.Register();
        }

        /// <summary>The Loading scene's object with its two titles, and the native messages' receiver.</summary>
        private static LoadingScene BuildLoading()
        {
            var go = new GameObject("LoadingScene");
            // The object stays inactive while its fields are filled, because Unity runs a
            // component's start-up callbacks on activation; LoadingScene therefore sees both
            // titles already set.
            go.SetActive(false);
            LoadingScene loading = go.AddComponent<LoadingScene>();
            loading.moonplayerTitle = new GameObject("Title");
            loading.moonplayerChinaTitle = new GameObject("China Title");
            new GameObject("PlatformMsgReceiver").AddComponent<PlatformMsgReceiver>();
            go.SetActive(true);
            return loading;
        }

        /// <summary>A gaze button straight ahead of the camera, 5 units out; a next page button if asked.</summary>
        private static VRInteractiveItem Button(bool nextPage = false)
        {
            // The BoxCollider is what the eye raycast hits; VRInteractiveItem is the component
            // that receives focus and OnClick.
            var go = new GameObject("Button", typeof(BoxCollider), typeof(VRInteractiveItem));
            // The button is kept inactive while configured, so NextPageButton's start-up code sees
            // cylinderListController already assigned.
            go.SetActive(false);
            go.transform.position = new Vector3(0, 0, 5);
            if (nextPage)
            {
                var list = new GameObject("List");
                list.SetActive(false);
                go.AddComponent<NextPageButton>().cylinderListController = list.AddComponent<CylinderListController>();
            }
            go.SetActive(true);
            return go.GetComponent<VRInteractiveItem>();
        }

        [Fact]
        public void GazingAtAButtonForTheDwellTimeClicksItOnceAndLookingAwayStopsIt()
        {
            NoviceHelpScene scene = new GameObject("NoviceHelpScene").AddComponent<NoviceHelpScene>();
            int clicks = 0;
            // Counts each OnClick raise; the test needs exactly one over the whole run.
            Button().OnClick += () => clicks++;

            Frames(60);                 // 0.3 s before the gaze counts, then 0.7 s on the button
            // A 90 degree turn about y points the view away from the button at z 5, which breaks
            // the gaze before it can click.
            scene.UsedCamera.transform.rotation = Quaternion.Euler(0, 90, 0);
            Frames(120);
            scene.UsedCamera.transform.rotation = Quaternion.identity;
            Frames(90);                 // the ring starts again from empty
            // The button has been watched for 60 and then 90 frames in two separate spells with no
            // click, so the dwell progress does not carry over a look away.
            Assert.Equal(0, clicks);

            // With these 180 frames the gaze has stayed on the button for 270 frames in a row; a
            // count of exactly 1 shows the dwell fired once and did not repeat while the gaze
            // stayed.
            Frames(180);
            Assert.Equal(1, clicks);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void APlainColliderInViewTakesNoFocus()
        {
            NoviceHelpScene scene = new GameObject("NoviceHelpScene").AddComponent<NoviceHelpScene>();
            // A collider with no VRInteractiveItem, placed in the ray's path where a button would
            // be.
            new GameObject("Wall", typeof(BoxCollider)).transform.position = new Vector3(0, 0, 5);

            Frames(30);
            Assert.Empty(Engine.Exceptions);
            // The reticle and the ring staying hidden shows that the hit did not count as focus.
            Assert.False(scene.UsedCamera.GetComponent<Reticle>().m_Image.enabled);
            Assert.False(scene.UsedCircularProgress.m_Image.enabled);
        }

        [Fact]
        public void ATapClicksTheGazedButtonAfterTheGazeIsTurnedOffAndOnAgain()
        {
            NoviceHelpScene scene = new GameObject("NoviceHelpScene").AddComponent<NoviceHelpScene>();
            int clicks = 0;
            Button().OnClick += () => clicks++;
            Frames(30);
            // Turning the raycaster off and on must keep or regain the current target, because the
            // tap below follows with only one frame in between.
            scene.UsedVREyeRaycaster.enabled = false;
            scene.UsedVREyeRaycaster.enabled = true;

            // A one-frame press and release of Fire1 counts as a tap; the click is counted after
            // the release frame.
            Input.PressButton("Fire1");
            Frames(1);
            Input.ReleaseButton("Fire1");
            Frames(1);
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void HoldingCancelRaisesOneLongCancelAndNoCancel()
        {
            VRInput input = new GameObject("Input").AddComponent<VRInput>();
            var events = new List<string>();
            input.OnCancel += () => events.Add("cancel");
            input.OnLongCancel += () => events.Add("long");

            // The presses are held for 6, 60 and 6 frames, each followed by a release frame. The
            // 60-frame hold must raise only OnLongCancel, and each short press only OnCancel.
            foreach (int frames in new[] { 6, 60, 6 })
            {
                Input.PressButton("Cancel");
                Frames(frames);
                Input.ReleaseButton("Cancel");
                Frames(1);
            }
            Assert.Equal(new[] { "cancel", "long", "cancel" }, events);
        }

        [Fact]
        public void PausingAndResumingTheAppTurnsTheHeadBackToTheFront()
        {
            NoviceHelpScene scene = new GameObject("NoviceHelpScene").AddComponent<NoviceHelpScene>();
            scene.gameObject.AddComponent<VRTrackingReset>();
            Frames(1);
            Transform head = scene.UsedCamera.transform;
            // The head is turned 70 degrees with 20 degrees of pitch before the pause.
            head.localRotation = Quaternion.Euler(20, 70, 0);

            // A pause and a resume with no frame between them; the heading returns to 0 while the
            // pitch is left as it was.
            Engine.PauseApplication(true);
            Engine.PauseApplication(false);
            Assert.Equal(0, head.localEulerAngles.y, 3);
            Assert.Equal(20, head.localEulerAngles.x, 3);
        }

        [Theory]
        [InlineData(null, SceneType.MAIN_MENU, 3f)]
        [InlineData("/sdcard/Movies/a.mp4", SceneType.VIDEO_PLAYER, 0f)]
        public void LoadingGoesOnToTheMainMenuAfterItsWaitAndFadeOrToThePlayerForANativePath(string path, string next, float seconds)
        {
            BuildLoading();
            if (path != null)
            {
                // The native entry message is a JSON object whose videoPath names the file to
                // play. It is sent before any frame runs, so the loading scene goes straight to
                // the player.
                GameObject.Find("PlatformMsgReceiver").SendMessage("OnEnterFromNative", "{\"videoPath\":\"" + path + "\"}");
            }

            // Frames run one at a time until a scene becomes active. The 10-second cap ends the
            // loop if none ever does, and the assertions below then fail.
            while (SceneManager.GetActiveScene().name == "" && Time.time < 10)
            {
                Frames(1);
            }

            // Exactly one scene is requested, and it is reached within 0.1 s of the expected time:
            // 3 s of wait and fade for the menu, or at once for a native path.
            Assert.Equal(new[] { next }, SceneManager.Requested);
            Assert.InRange(Time.time, seconds, seconds + 0.1f);
            Assert.Equal(next, SceneManager.GetActiveScene().name);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void PermissionsRecordsItsKeyAndGoesOnToTheGuide()
        {
            new GameObject("PermissionsScene").AddComponent<PermissionsScene>();
            // A single frame is enough for the permissions scene to store its key and request the
            // guide scene.
            Frames(1);

            Assert.True(PlayerPrefs.HasKey("PERMISSION_CHECK"));
            Assert.Equal(new[] { SceneType.NOVICE_HELP }, SceneManager.Requested);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void TheLoadingTitleFollowsTheLanguage()
        {
            // The UI culture is set before the object is built, because the title is chosen on
            // activation inside BuildLoading, with no frame run in between.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            LoadingScene loading = BuildLoading();

            Assert.True(loading.moonplayerChinaTitle.activeSelf);
            Assert.False(loading.moonplayerTitle.activeSelf);
        }

        [Fact]
        public void AFadeOutDuringAFadeIsDroppedAndTheRunningFadeEndsOnce()
        {
            VRCameraFade fade = new GameObject("NoviceHelpScene").AddComponent<NoviceHelpScene>().UsedCameraFade;
            int completed = 0;
            Frames(100);                // the fade in is over
            // The handler is added after the fade in has finished, so only the fades started here
            // are counted.
            fade.OnFadeComplete += () => completed++;
            fade.FadeOut(1f);
            Frames(30);
            fade.FadeOut(1f);           // a second press halfway through

            // The 30 + 31 frames cover the first one-second fade. It was not restarted by the
            // second FadeOut, so it ended fully opaque and raised OnFadeComplete once.
            Frames(31);
            Assert.Equal(1, completed);
            Assert.Equal(1f, fade.m_FadeImage.color.a);
            // Sixty more frames confirm that no deferred second fade completes later.
            Frames(60);
            Assert.Equal(1, completed);
        }

        [Fact]
        public void ThePageRingAnnouncesTheNextPageAndTheGazeLeavingIt()
        {
            NoviceHelpScene scene = new GameObject("NoviceHelpScene").AddComponent<NoviceHelpScene>();
            var events = new List<string>();
            scene.OnPreNextPage += () => events.Add("next");
            scene.OnPrePageOut += () => events.Add("out");
            Reticle reticle = scene.UsedCamera.GetComponent<Reticle>();
            // A next page button placed in view, together with its list controller.
            Button(nextPage: true);

            Frames(60);                 // the ring's intro is over, the page ring fills
            // Distinct is used because an event may be raised on several frames of one gaze; only
            // the order of first appearance is checked.
            Assert.Equal(new[] { "next" }, events.Distinct());
            // IsPageStatus marks the reticle's page mode, which is entered while the gaze rests on
            // the page ring.
            Assert.True(reticle.IsPageStatus);

            scene.UsedCamera.transform.rotation = Quaternion.Euler(0, 90, 0);
            // One frame after looking away, OnPrePageOut has been raised and the reticle has left
            // page mode.
            Frames(1);
            Assert.Equal(new[] { "next", "out" }, events.Distinct());
            Assert.False(reticle.IsPageStatus);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
