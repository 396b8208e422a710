/*
 * Plays one video from the source manager's list and switches between a flat camera and a GVR
 * camera based on how the device is held. Awake checks all four inspector references. Start begins
 * loading sources and launches a coroutine that, one second later, selects index 15, loads that
 * media's path into the player and plays it. Each frame, unless the OVR camera is active, Update
 * sets the screen orientation to match the device and shows either the GVR camera or the main
 * camera.
 */
using System.Collections;
using UnityEngine;
using VRPlayer;
using VRPlayer.MedaiPlayer;
using VRPlayer.DataModels;

namespace VRPlayer.Example
{
    public class VideoPlayExample : MonoBehaviour
    {
        public MediaPlayerCtrl mediaPlayCtrl;
        public GameObject mainCamera;
        public GameObject ovrCamera;
        public GameObject gvrCamera;

        private BaseVideoMedia video;

        /// <summary>
        /// Stops at load if any of the four references is missing, because Update and the coroutine
        /// use them without null checks.
        /// </summary>
        void Awake()
        {
            if (mediaPlayCtrl == null)
            {
                throw new MissingComponentException("MediaPlayerCtrl not attached!");
            }

            if (mainCamera == null)
            {
                throw new MissingComponentException("MainCamera not attached!");
            }

            if (ovrCamera == null)
            {
                throw new MissingComponentException("OVRCamera not attached!");
            }

            if (gvrCamera == null)
            {
                throw new MissingComponentException("GVRCamera not attached!");
            }
        }

        // Use this for initialization
        void Start()
        {
            Singleton<VideoSourceManager>.Instance.StartLoading();
            StartCoroutine(TryPlayVideo());
        }

        IEnumerator TryPlayVideo()
        {
            // The coroutine reads the list one second after StartLoading; nothing else confirms
            // that loading has finished by then.
            yield return new WaitForSeconds(1f);

            Singleton<VideoSourceManager>.Instance.SetIndex(15);

            mediaPlayCtrl.Load(Singleton<VideoSourceManager>.Instance.GetCurrentVideoMedia().Path);
            mediaPlayCtrl.Play();
        }

        void EnableGVRCamera()
        {
            mainCamera.SetActive(false);
            gvrCamera.SetActive(true);
        }

        void EnableMainCamera()
        {
            mainCamera.SetActive(true);
            gvrCamera.SetActive(false);
        }

        void Update()
        {
            // An active OVR camera suspends orientation handling entirely, so neither mainCamera
            // nor gvrCamera is toggled.
            if (ovrCamera.activeSelf)
            {
                return;
            }

            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                EnableGVRCamera();
            }
            else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
                EnableGVRCamera();
            }
            else
            {
                // Any other device orientation falls back to portrait with the main camera,
                // including FaceUp, FaceDown, Unknown and both portrait ones.
                Screen.orientation = ScreenOrientation.Portrait;
                EnableMainCamera();
            }
        }
    }
}
