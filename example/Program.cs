// The start: plays the engine's part for the Loading scene, which every launch passes through. It
// registers the prefabs that BaseScene loads, builds the scene's object and the receiver of the
// native messages, runs frames at 60 per second and prints what the scene shows and which scene
// the code asks for. A video path as argument is first sent as the native "enter" message, as the
// phone's shell does. Every address the code names points at 127.0.0.1.
using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRPlayer;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRStandardAssets.Utils;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Environment.SetEnvironmentVariable("VRPLAYER_SERVER_ADDRESS", "http://127.0.0.1:9/");
            Environment.SetEnvironmentVariable("VRPLAYER_METADATA_SERVER", "http://127.0.0.1:9");
            Environment.SetEnvironmentVariable("VRPLAYER_SSDP_ADDRESS", "127.0.0.1:9");
            Environment.SetEnvironmentVariable("VRPLAYER_SCAN_HOSTS", "127.0.0.1:9");

            RegisterPrefabs();
            string loaded = null;
            SceneManager.SceneLoaded += name => loaded = name;

            var sceneObject = new GameObject("LoadingScene");
            sceneObject.SetActive(false);
            LoadingScene loading = sceneObject.AddComponent<LoadingScene>();
            loading.moonplayerTitle = Make(sceneObject.transform, "Title");
            loading.moonplayerChinaTitle = Make(sceneObject.transform, "China Title");
            GameObject receiver = new GameObject("PlatformMsgReceiver", typeof(PlatformMsgReceiver));
            sceneObject.SetActive(true);
            GameObject title = loading.moonplayerTitle.activeSelf ? loading.moonplayerTitle : loading.moonplayerChinaTitle;
            Console.WriteLine("Loading scene: shows \"" + title.name + "\" (system language " + Application.systemLanguage + ")");

            if (args.Length > 0)
            {
                receiver.SendMessage("OnEnterFromNative", "{\"videoPath\":" + JsonConvert.ToString(args[0]) + "}");
                Console.WriteLine(VideoSourceWrapper.Instance.IntentVideo == null
                    ? "native enter message: the path is rejected, no intent video"
                    : "native enter message: intent video " + VideoSourceWrapper.Instance.IntentVideo.Path);
            }

            VRCameraFade fade = loading.UsedCameraFade;
            int asked = 0;
            for (int frame = 1; loaded == null && frame <= 600; frame++)
            {
                bool wasFading = fade.IsFading;
                Engine.RunFrame(1 / 60f);
                if (frame % 30 == 0 || wasFading != fade.IsFading)
                {
                    string change = wasFading == fade.IsFading ? "" : fade.IsFading ? "  fade starts" : "  fade ends";
                    Console.WriteLine(string.Format("{0,5:0.00} s  fade alpha {1:0.00}{2}", Time.time, fade.m_FadeImage.color.a, change));
                }
                for (; asked < SceneManager.Requested.Count; asked++)
                {
                    Console.WriteLine(string.Format("{0,5:0.00} s  the code asks for scene {1}", Time.time, SceneManager.Requested[asked]));
                }
            }

            Console.WriteLine(loaded == null ? "no scene was loaded" : "scene " + loaded + " loaded; exceptions: " + Engine.Exceptions.Count);
            if (loaded == SceneType.VIDEO_PLAYER)
            {
                Console.WriteLine("the player opens " + VideoSourceWrapper.Instance.GetCurrentVideoMedia().Path);
            }
            return loaded == null || Engine.Exceptions.Count > 0 ? 1 : 0;
        }

        /// <summary>
        /// The prefabs BaseScene loads for the Loading scene, kept like assets under an inactive
        /// holder across scene loads, so that each Instantiate gives an active copy.
        /// </summary>
        public static Transform RegisterPrefabs()
        {
            var holder = new GameObject("Prefabs");
            holder.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(holder);

            GameObject gvrMain = Make(holder.transform, "GvrMain", typeof(GvrViewer));
            Transform mainCamera = Make(gvrMain.transform, "Main Camera", typeof(Camera)).transform;
            Make(mainCamera, "Main Camera Left", typeof(Camera));
            Make(mainCamera, "Main Camera Right", typeof(Camera));
            Resources.Register("GoogleVR/Prefabs/GvrMain", gvrMain);

            GameObject cameraUILess = Make(holder.transform, "VRCameraUI Less");
            Make(cameraUILess.transform, "FadePanel", typeof(Image));
            Resources.Register("Prefabs/VRCameraUI Less", cameraUILess);

            GameObject ring = Make(holder.transform, "Ring Progress", typeof(RingProgress));
            foreach (string name in new[] { "Reticel", "Progress", "Next Page Arrow", "Prev Page Arrow" })
            {
                Make(ring.transform, name, typeof(Image));
            }
            Resources.Register("Prefabs/Ring Progress", ring);
            return holder.transform;
        }

        public static GameObject Make(Transform parent, string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }
    }
}
