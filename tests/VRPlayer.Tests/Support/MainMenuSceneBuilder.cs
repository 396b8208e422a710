using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.GUIs;
using VRPlayer.Scenes;
using VRStandardAssets.Utils;

namespace VRPlayer.Tests
{
    /// <summary>
    /// The MainMenu scene as Unity loads it: the scene's object (MainMenuScene), the cylinder with its
    /// three lists, page and card templates, the navigation and top bars, the AirPlay menu in the
    /// AirPlay area and the hidden pushed-link dialog. Each inspector field has its own object. The
    /// cylinder is turned to face the camera rig (yaw 85), the controls sit below it, and the camera
    /// looks up, at nothing, but while a test gazes.
    /// </summary>
    public class MainMenuSceneBuilder
    {
        private static readonly Quaternion LookingUp = Quaternion.Euler(-90, 0, 0);

        public readonly MainMenuScene Scene;
        public readonly CylinderListController Cylinder;
        public readonly NavgiationBarController NavigationBar;
        public readonly TopController Top;
        public readonly Dialog Dialog;
        public readonly MonoBehaviour AirPlayMenu;

        public MainMenuSceneBuilder()
        {
            ScenePrefabs.Register();
            var root = new GameObject("Main menu");
            root.SetActive(false);
            root.transform.rotation = Quaternion.Euler(0, CylinderListController.PAGE_OFFSET_ROTATE_Y, 0);
            Scene = Part<MainMenuScene>("Scene", root);
            Cylinder = Part<CylinderListController>("Cylinder", root);
            GameObject controls = Part<Transform>("Controls", root).gameObject;
            controls.transform.position = new Vector3(0, -10, 0);
            NavigationBar = Part<NavgiationBarController>("Navigation bar", controls);
            Top = Part<TopController>("Top bar", controls);
            Dialog = Part<Dialog>("Dialog", controls);
            Dialog.gameObject.SetActive(false);
            DialogOkButton ok = Part<DialogOkButton>("OK", Dialog.gameObject);
            ok.dialog = Dialog.gameObject;
            ok.scene = Scene;
            Part<DialogCancelButton>("Cancel", Dialog.gameObject).dialog = Dialog.gameObject;

            Scene.dialog = Dialog;
            Scene.cylinderListController = Cylinder;
            Cylinder.mainMenuScene = Scene;
            Cylinder.topController = NavigationBar.topController = Top;
            NavigationBar.cylinderListController = Cylinder;
            Top.navgiationBarController = NavigationBar;
            Cylinder.centerController = Part<CenterController>("Center", controls);
            PrePageButton previous = Part<PrePageButton>("Previous page", controls);
            previous.cylinderListController = Cylinder;
            Cylinder.centerController.PrePage = previous.gameObject;
            NextPageButton next = Part<NextPageButton>("Next page", controls);
            next.cylinderListController = Cylinder;
            next.gameObject.AddComponent<VRInteractiveItem>();
            Cylinder.centerController.NextPage = next.gameObject;
            Cylinder.pageController = OwnParts(Part<PageController>("Page number", controls));
            Cylinder.pagePrefab = Template<PageCanvas>("Page", root);
            Cylinder.pagePrefab.videoItemPrefab = VideoCard(root, Scene);
            Cylinder.pagePrefab.folderItemPrefab = FolderCard(root);
            OwnParts(Cylinder);
            OwnParts(Dialog);
            OwnParts(Top);
            OwnParts(NavigationBar);
            foreach (GameObject button in new[] { NavigationBar.local, NavigationBar.sample, NavigationBar.airplay, Top.back, Top.refresh, Top.switchMode })
            {
                button.AddComponent<VRInteractiveItem>();
            }
            Part<RawImage>("Spinner", Top.refresh);
            Top.refresh.AddComponent<AutoSpinningScript>();
            Part<Text>("Folder name", Top.folder);

            // LocalStreamingMenu is internal to the game's assembly: the scene holds it all the same.
            AirPlayMenu = (MonoBehaviour)NavigationBar.airplayArea.AddComponent(typeof(CylinderListController).Assembly.GetType("VRPlayer.GUIs.LocalStreamingMenu"));
            AirPlayComputerItem computer = OwnParts(Template<AirPlayComputerItem>("Computer", root));
            AirPlayMenu.GetType().GetField("airPlayComputerItemPrefab").SetValue(AirPlayMenu, computer);
            OwnParts(AirPlayMenu);
            foreach (string button in new[] { "connectButton", "searchButton" })
            {
                AirPlayPart<RawImage>(button).gameObject.AddComponent<VRInteractiveItem>();
                AirPlayPart<RawImage>(button).gameObject.AddComponent<BoxCollider>();
            }
            root.SetActive(true);
            Scene.UsedCamera.transform.rotation = LookingUp;
        }

        public string PageText
        {
            get { return Cylinder.pageController.pageText.text; }
        }

        public T AirPlayPart<T>(string field)
        {
            return (T)AirPlayMenu.GetType().GetField(field).GetValue(AirPlayMenu);
        }

        /// <summary>The cards shown on the current page of the list on show.</summary>
        public T[] Cards<T>() where T : MainMenuBaseItem
        {
            PageCanvas page = Cylinder.GetComponentsInChildren<PageCanvas>().FirstOrDefault(p => p.PageInfo.Page == p.PageInfo.ListInfo.CurrentPage);
            return page == null ? new T[0] : page.GetComponentsInChildren<T>();
        }

        public string[] Titles()
        {
            return Cards<MainMenuBaseItem>().Select(card => card is MainMenuVideoItem video ? video.nameTitle.text : ((MainMenuFolderItem)card).nameTitle.text).ToArray();
        }

        public void Gaze(Component control)
        {
            Gaze(Scene, control);
        }

        /// <summary>Turns the head to a card of the cylinder for a while, then looks up again.</summary>
        public void Look(Component card, float seconds)
        {
            Transform camera = Scene.UsedCamera.transform;
            camera.rotation = Quaternion.LookRotation(card.transform.position - camera.position);
            Run(seconds);
            camera.rotation = LookingUp;
            Run(0.2f);
        }

        /// <summary>Brings the control up in front of the camera until the gaze ring clicks it, then puts it back for a second.</summary>
        public static void Gaze(VRInteractionScene scene, Component control)
        {
            Transform camera = scene.UsedCamera.transform;
            Vector3 place = control.transform.position;
            control.transform.position = camera.position + camera.forward * 2;
            if (control.GetComponent<BoxCollider>() == null)
            {
                control.gameObject.AddComponent<BoxCollider>();
            }
            Run(3);
            control.transform.position = place;
            Run(1);
        }

        /// <summary>Runs frames of a tenth of a second.</summary>
        public static void Run(float seconds)
        {
            for (float time = 0; time < seconds - 0.01f; time += 0.1f)
            {
                Engine.RunFrame(0.1f);
            }
        }

        /// <summary>
        /// A video card template as the scene holds it (hidden), with its collider, its popup and its
        /// play button (shown when the card is looked at) in front of it.
        /// </summary>
        public static MainMenuVideoItem VideoCard(GameObject parent, VRInteractionScene scene)
        {
            MainMenuVideoItem card = Template<MainMenuVideoItem>("Video card", parent);
            card.gameObject.AddComponent<ItemPopupScript>();
            card.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.35f, 0.5f);
            card.playButtonScript = Part<VideoItemPlayButton>("Play", card.gameObject);
            card.playButtonScript.scene = scene;
            card.playButtonScript.gameObject.AddComponent<VRInteractiveItem>();
            card.playButtonScript.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.2f);
            card.playButtonScript.transform.localPosition = new Vector3(0, 0, -0.05f);
            card.playButtonScript.gameObject.SetActive(false);
            card.playButton = card.playButtonScript.gameObject.AddComponent<RawImage>();
            return OwnParts(card);
        }

        /// <summary>A folder card template: three thumbnails, the first one looked at and clicked.</summary>
        private MainMenuFolderItem FolderCard(GameObject parent)
        {
            MainMenuFolderItem card = Template<MainMenuFolderItem>("Folder card", parent);
            card.gameObject.AddComponent<ItemPopupScript>();
            card.cylinderListController = Cylinder;
            card.topController = Top;
            card.canvas = Enumerable.Range(0, 3).Select(i => Part<Image>("Canvas " + i, card.gameObject)).ToArray();
            card.canvas[0].gameObject.AddComponent<VRInteractiveItem>();
            card.canvas[0].gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.35f, 0.5f);
            OwnParts(card);
            foreach (Component part in card.canvas.Append<Component>(card.coverPanel).Append(card.nameTitle))
            {
                part.gameObject.AddComponent<FolderCanvasAnimator>();
            }
            return card;
        }

        private static T Template<T>(string name, GameObject parent) where T : Component
        {
            T template = Part<T>(name, parent);
            template.gameObject.SetActive(false);
            return template;
        }

        public static T Part<T>(string name, GameObject parent) where T : Component
        {
            var part = new GameObject(name);
            part.transform.SetParent(parent.transform, false);
            return typeof(T) == typeof(Transform) ? (T)(Component)part.transform : part.AddComponent<T>();
        }

        /// <summary>Gives each unset engine-typed inspector field (GameObject, Transform, Text, Image...) its own object.</summary>
        public static T OwnParts<T>(T component) where T : Component
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (type.Assembly != typeof(GameObject).Assembly || !(type == typeof(GameObject) || type.IsSubclassOf(typeof(Component))) || field.GetValue(component) is UnityEngine.Object set && set != null)
                {
                    continue;
                }
                Transform part = Part<Transform>(field.Name, component.gameObject);
                field.SetValue(component, type == typeof(GameObject) ? part.gameObject : type == typeof(Transform) ? part : part.gameObject.AddComponent(type));
            }
            return component;
        }
    }
}
