/*
 * Switches to an app scene, each method passing a SceneType name to SceneManager.LoadScene, which
 * replaces the current scene.
 */
using UnityEngine.SceneManagement;
using VRPlayer.Constants;

namespace VRPlayer.Utils
{
    /// <summary>
    /// Loads each scene by its SceneType name.
    /// </summary>
    public static class SceneUtils
    {
        public static void LoadLoading()
        {
            SceneManager.LoadScene(SceneType.LOADING);
        }

        public static void LoadMainMenu()
        {
            SceneManager.LoadScene(SceneType.MAIN_MENU);
        }

        public static void LoadVideoPlayer()
        {
            SceneManager.LoadScene(SceneType.VIDEO_PLAYER);
        }

        /// <summary>
        /// Unlike its siblings this lacks a Load prefix, yet loads the novice help scene the same
        /// way.
        /// </summary>
        public static void NoviceHelpScene()
        {
            SceneManager.LoadScene(SceneType.NOVICE_HELP);
        }
    }
}
