using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.GUIs;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRStandardAssets.Utils;

namespace VRPlayer.Tests
{
    /// <summary>
    /// The VideoPlayer scene as Unity loads it: the prefabs BaseScene builds the camera rig from, the
    /// scene's object (VideoPlayScene, its guide and unlock controller) and the object tagged
    /// VideoController (VideoPlayController, VideoContainer), filled together by SceneParts. Their
    /// GameObject fields (renderers, panels) and their controls of one type (projection, stereo and
    /// definition buttons, labels) each get their own object, as in the scene.
    /// </summary>
    public class PlayerScene
    {
        public readonly VideoPlayScene Scene;
        public readonly VideoPlayController Controller;
        public readonly VideoContainer Container;
        public readonly VideoPlayNoviceHlperController Guide;

        public PlayerScene()
        {
            RegisterPrefabs();
            var root = new GameObject("Player scene");
            root.SetActive(false);
            GameObject sceneObject = Part("Scene", root);
            Scene = sceneObject.AddComponent<VideoPlayScene>();
            Guide = sceneObject.AddComponent<VideoPlayNoviceHlperController>();
            GameObject controllerObject = Part("Video Controller", root);
            controllerObject.tag = "VideoController";
            Controller = controllerObject.AddComponent<VideoPlayController>();
            Container = controllerObject.AddComponent<VideoContainer>();
            var parts = new List<Component> { Scene, Guide, sceneObject.AddComponent<UnLockController>(), Controller, Container };
            foreach (Component component in parts.ToArray())
            {
                FieldInfo[] fields = component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                foreach (FieldInfo field in fields.Where(field => field.FieldType == typeof(GameObject)))
                {
                    field.SetValue(component, Part(field.Name, root));
                }
                foreach (FieldInfo field in fields.Where(field => field.FieldType.IsSubclassOf(typeof(MonoBehaviour)) && fields.Count(other => other.FieldType == field.FieldType) > 1))
                {
                    Component part = Part(field.Name, root).AddComponent(field.FieldType);
                    field.SetValue(component, part);
                    if (!(part is Text))
                    {
                        parts.Add(part);
                    }
                }
            }
            Controller.vrControllerUI.AddComponent<CanvasGroup>();
            Controller.vrBackgroundUI.AddComponent<CanvasGroup>();
            // The lock button's gaze item and label, and the subtitle controller's line, as the scene has them.
            Controller.lockButton = Part("Lock", root).AddComponent<LockButton>();
            Controller.lockButton.gameObject.AddComponent<VRVideoGUIInteractiveItem>();
            Controller.lockButton.gameObject.AddComponent<Text>();
            parts.Add(Controller.lockButton);
            parts.Add(Controller.recenterButton.AddComponent<RecenterButton>());
            // The loading readout that the definition buttons share, with its own hint and spinner.
            var loading = Part("Loading", root).AddComponent<CacheProgressController>();
            loading.progressHint = Part("Loading hint", root).AddComponent<Text>();
            loading.loadingAnim = Part("Loading anim", root);
            parts.Add(loading);
            SceneParts.Fill(parts.ToArray());
            Controller.subtitleCtl.gameObject.AddComponent<Text>();
            root.SetActive(true);
        }

        public MediaPlayerCtrl Decoder
        {
            get { return Controller.mediaPlayCtrl.mediaPlayCtrl; }
        }

        /// <summary>A control that the scene holds beside the controller, with its gaze item, filled from the scene.</summary>
        public T Add<T>() where T : Component
        {
            GameObject control = Part(typeof(T).Name, null);
            control.SetActive(false);
            T component = control.AddComponent<T>();
            if (control.GetComponent<VRInteractiveItem>() == null)
            {
                control.AddComponent<VRInteractiveItem>();
            }
            SceneParts.Fill(component, Controller, Scene);
            control.SetActive(true);
            return component;
        }

        /// <summary>Looks at the control until the gaze ring clicks it, then looks away.</summary>
        public void Gaze(Component control)
        {
            Transform camera = Scene.UsedCamera.transform;
            control.transform.position = camera.position + camera.forward * 2;
            BoxCollider box = control.GetComponent<BoxCollider>() ?? control.gameObject.AddComponent<BoxCollider>();
            box.enabled = true;
            Run(3);
            box.enabled = false;
            Run(0.1f);
        }

        /// <summary>A tap on the headset's button.</summary>
        public static void Tap()
        {
            Input.PressButton("Fire1");
            Run(0.1f);
            Input.ReleaseButton("Fire1");
            Run(0.5f);
        }

        /// <summary>Runs frames of a tenth of a second.</summary>
        public static void Run(float seconds)
        {
            for (float time = 0; time < seconds - 0.01f; time += 0.1f)
            {
                Engine.RunFrame(0.1f);
            }
        }

        private static GameObject Part(string name, GameObject parent)
        {
            var part = new GameObject(name);
            if (parent != null)
            {
                part.transform.SetParent(parent.transform, false);
            }
            return part;
        }

        private static void RegisterPrefabs()
        {
            GameObject rig = Prefab("GoogleVR/Prefabs/GvrMain");
            rig.AddComponent<GvrViewer>();
            GameObject camera = Part("Main Camera", rig);
            camera.AddComponent<Camera>();
            Part("Main Camera Left", camera).AddComponent<Camera>();
            Part("Main Camera Right", camera).AddComponent<Camera>();
            GameObject cameraUI = Prefab("Prefabs/VRCameraUI");
            foreach (string image in new[] { "GUIReticle", "GUIProgress", "FadePanel" })
            {
                Part(image, cameraUI).AddComponent<Image>();
            }
            Part("HintPanel", cameraUI).AddComponent<Text>();
            Prefab("Prefabs/Ring Progress");
            GameObject recenter = Prefab("Prefabs/Recenter UI Controller");
            recenter.SetActive(false);
            RecenterController countDown = recenter.AddComponent<RecenterController>();
            countDown.hint = recenter.AddComponent<Text>();
            countDown.progress = Part("Progress", recenter).AddComponent<CountDownCircularProgress>();
            countDown.progress.image = countDown.progress.gameObject.AddComponent<Image>();
            countDown.progress.text = Part("Count", recenter).AddComponent<Text>();
        }

        private static GameObject Prefab(string path)
        {
            var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            Resources.Register(path, prefab);
            return prefab;
        }
    }
}
