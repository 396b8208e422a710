/*
 * Checks the first-run guide scene. Guide builds it inactive from named parts, wires the Next and
 * Skip items and the tutorial video card, then activates it so its start-up code sees every field
 * set. The API server answers the video card's request. Dispose stops the server after each test,
 * whether or not that test started it.
 */
using System;
using System.IO;
using Servers;
using UnityEngine;
using UnityEngine.SceneManagement;
using VRPlayer.Constants;
using VRPlayer.GUIs;
using VRPlayer.Scenes;
using VRStandardAssets.Utils;
using Xunit;

namespace VRPlayer.Tests
{
    /// <summary>The first-run guide screen (NoviceHelp scene), the video API server on LoopbackSettings.ApiPort.</summary>
    public class NoviceHelpTests : EngineTest
    {
        /// <summary>
        /// The server is created with each test instance, but only the test that shows the video
        /// card starts it.
        /// </summary>
        private readonly ApiServer server = new ApiServer(Path.Combine(AppContext.BaseDirectory, "api-data"), LoopbackSettings.ApiPort);
        private NoviceHelpController guide;

        public override void Dispose()
        {
            server.Stop();
            base.Dispose();
        }

        /// <summary>The scene as Unity holds it, below the camera: step 1 with its buttons on show, step 2 (with the video card) and the progress hidden.</summary>
        private NoviceHelpController Guide()
        {
            ScenePrefabs.Register();
            var root = new GameObject("Novice help");
            root.SetActive(false);
            root.transform.position = new Vector3(0, -10, 0);
            NoviceHelpScene scene = MainMenuSceneBuilder.Part<NoviceHelpScene>("Scene", root);
            guide = MainMenuSceneBuilder.OwnParts(MainMenuSceneBuilder.Part<NoviceHelpController>("Guide", root));
            guide.scene = scene;
            guide.nextSetupVrItem = MainMenuSceneBuilder.Part<VRInteractiveItem>("Next", guide.setup1);
            guide.skipSetupVrItem = MainMenuSceneBuilder.Part<VRInteractiveItem>("Skip", guide.setup1);
            guide.videoItem = MainMenuSceneBuilder.VideoCard(guide.setup2, scene);
            guide.setup2.SetActive(false);
            guide.progress.SetActive(false);
            root.SetActive(true);
            return guide;
        }

        [Fact]
        public void NextShowsTheTutorialVideoCard()
        {
            server.Start();
            Guide();
            // The card becomes active once the server's answer has arrived, and Next is gazed at
            // only after that.
            FramesUntil(() => guide.videoItem.gameObject.activeSelf);

            MainMenuSceneBuilder.Gaze(guide.scene, guide.nextSetupVrItem);
            Assert.False(guide.setup1.activeSelf);
            Assert.True(guide.videoItem.gameObject.activeInHierarchy);
            Assert.Equal("How to use the player", guide.videoItem.nameTitle.text);
            Assert.False(guide.progress.activeSelf);
        }

        [Fact]
        public void SkipRecordsTheGuideAsSeenAndGoesOnToLoading()
        {
            Guide();
            MainMenuSceneBuilder.Gaze(guide.scene, guide.skipSetupVrItem);

            // Skip stores the NOVICE_HELP key and moves on to Loading at once.
            Assert.True(PlayerPrefs.HasKey("NOVICE_HELP"));
            Assert.Equal(SceneType.LOADING, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void AReturningUserGoesStraightOnToLoading()
        {
            // With the key already stored, the scene moves to Loading within 0.1 s without the
            // guide being touched.
            PlayerPrefs.SetString("NOVICE_HELP", "NOVICE_HELP");
            Guide();
            MainMenuSceneBuilder.Run(0.1f);

            Assert.Equal(SceneType.LOADING, SceneManager.GetActiveScene().name);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
