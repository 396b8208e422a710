using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace VRPlayer.Scenes
{
	/// <summary>
	/// Base for every scene component: Awake forces landscape, builds the Google VR camera rig and
	/// camera UI from Resources prefabs, finds their children by name and wires a fade, a gaze
	/// reticle and, for the video scene, the video controllers to them. The subclass type picks the
	/// path: LoadingScene gets the lighter UI and stops before the reticle, MainMenuScene turns the
	/// rig 85 degrees, and VideoPlayScene gets the extra wiring. The protected fields filled here
	/// are shared with subclasses, and the Switch methods later toggle between the gaze reticle and
	/// the ring UI.
	/// </summary>
	public abstract class BaseScene : MonoBehaviour
	{
        /// <summary>
        /// These are Resources.Load paths; if a prefab is missing, the as-cast yields null and
        /// Instantiate throws, which stops Awake.
        /// </summary>
        private const string PREFABS_GVRMAIN = "GoogleVR/Prefabs/GvrMain";
        private const string PREFABS_RECENTER_UI_CONTROLLER = "Prefabs/Recenter UI Controller";
        private const string PREFABS_VRCAMERAUI = "Prefabs/VRCameraUI";
        private const string PREFABS_VRCAMERAUI_LESS = "Prefabs/VRCameraUI Less";
        private const string PREFABS_RING_PROGRESS = "Prefabs/Ring Progress";
        private const string TAG_VIDEO_CONTROLLER = "VideoController";
        private const string PREFABS_STEREO_CAMERA = "Prefabs/StereoCamera";
        private const string PREFABS_DEBUG_CANVAS = "Prefabs/Debug Canvas";

        /// <summary>
        /// Filled by createCommonComponent; Awake throws if the camera, holder or fade stays null,
        /// so subclasses can use them after base.Awake returns.
        /// </summary>
        protected GameObject usedCameraHolder = null;
        protected GameObject usedCamera = null;
        protected GameObject usedCameraUI = null;
        protected VRCameraFade usedCameraFade = null;

        protected GameObject ringProgressUI = null;
        protected GameObject ringReticel = null;
        protected GameObject ringProgress = null;
        /// <summary>
        /// These are lists because every child with the matching name is collected, while the
        /// single fields below keep only the last match.
        /// </summary>
        protected List<GameObject> ringPrevPageArrow = new List<GameObject>();
        protected List<GameObject> ringNextPageArrow = new List<GameObject>();

        protected GameObject guiReticle = null;
        protected GameObject guiProgress = null;
        protected GameObject hintPanel = null;

		protected BaseScene()
		{
			
		}

		private void OnApplicationPause(bool bPause)
		{
			if (!bPause)
			{
			}
		}

		/// <summary>
		/// Subclass overrides call this first; a thrown MissingComponentException ends the Awake
		/// chain, so their own checks do not run.
		/// </summary>
		protected virtual void Awake()
        {
            Screen.orientation = ScreenOrientation.Landscape;
            createDebugCanvas();

            CreateGvrComponent();

            if(usedCameraFade == null)
            {
                throw new MissingComponentException("GVR CameraFade not attached!");
            }

            if(usedCamera == null)
            {
                throw new MissingComponentException("GVR Camera not attached!");
            }

            if(usedCameraHolder == null)
            {
                throw new MissingComponentException("GVR CameraHolder not attached!");
            }
        }

        private void CreateGvrComponent()
        {
            GameObject cameraHolder = UnityEngine.Object.Instantiate(Resources.Load(PREFABS_GVRMAIN, typeof(GameObject)) as GameObject);
            // The loading scene loads the lighter camera UI variant; all other scenes get the full
            // one.
            GameObject cameraUI = UnityEngine.Object.Instantiate(Resources.Load(this is LoadingScene ? PREFABS_VRCAMERAUI_LESS : PREFABS_VRCAMERAUI, typeof(GameObject)) as GameObject);

            createCommonComponent(cameraHolder, cameraUI);
        }

        private void createCommonComponent(GameObject cameraHolder, GameObject cameraUI) {
            usedCameraHolder = cameraHolder;
            usedCameraUI = cameraUI;
 
            ringProgressUI = UnityEngine.Object.Instantiate(Resources.Load(PREFABS_RING_PROGRESS, typeof(GameObject)) as GameObject);
            ringProgressUI.SetActive(false);

            // The true argument includes inactive children, which is needed because ringProgressUI
            // was just deactivated and its children would otherwise be skipped.
            Transform[] ringTransforms = ringProgressUI.GetComponentsInChildren<Transform>(true);
            foreach(Transform transform in ringTransforms) {
                if(transform.name == "Next Page Arrow") {
                    ringNextPageArrow.Add(transform.gameObject);
                }

                if(transform.name == "Prev Page Arrow") {
                    ringPrevPageArrow.Add(transform.gameObject);
                }

                if(transform.name == "Reticel") {
                    ringReticel = transform.gameObject;
                }

                if(transform.name == "Progress") {
                    ringProgress = transform.gameObject;
                }
            }

            
            // Without the true argument only active children are searched; a GUIReticle that is
            // inactive in the prefab would leave guiReticle null, and the reticle setup below
            // would throw.
            Transform[] cameraUITransforms = usedCameraUI.GetComponentsInChildren<Transform>();
            foreach(Transform transform in cameraUITransforms) {
                if(transform.name == "GUIReticle") {
                    guiReticle = transform.gameObject;
                }

                if(transform.name == "GUIProgress") {
                    guiProgress = transform.gameObject;
                }

                if(transform.name == "HintPanel") {
                    hintPanel = transform.gameObject;
                }
            }

            // create event listener
            gameObject.AddComponent<VRPlayer.Utils.GVREventListener>();

            Transform findMainCamera = null;
            Transform[] transforms = usedCameraHolder.GetComponentsInChildren<Transform>();
            Transform mainCameraLeft = null;
            Transform rightCamera = null;

            foreach(Transform transform in transforms) {
                if(transform.name == "Main Camera") {
                    findMainCamera = transform;
                }

                if(transform.name == "Main Camera Left") {
                    mainCameraLeft = transform;
                }

                if(transform.name == "Main Camera Right") {
                    rightCamera = transform;
                }
            }

            // Both eye cameras are checked before the main camera because their culling masks are
            // set before the main camera is used.
            if(mainCameraLeft == null) {
                throw new MissingComponentException("Main Camera Left not found!");
            }

            if(rightCamera == null) {
                throw new MissingComponentException("Main Camera Right not found!");
            }

            // Each eye camera gets its own fixed culling mask; both need a Camera component or
            // these lines throw.
            mainCameraLeft.gameObject.GetComponent<Camera>().cullingMask = 1073742135;

            rightCamera.gameObject.GetComponent<Camera>().cullingMask = -2147483337;


            if(findMainCamera == null) {
                throw new MissingComponentException("Main Camera not found!");
            }

            // Parenting to the main camera makes the ring and the camera UI follow the main
            // camera's movement and rotation.
            ringProgressUI.transform.SetParent(findMainCamera);
            usedCameraUI.transform.SetParent(findMainCamera);

            // Positions are set in world space after parenting: the UI lands at z = 0.32 and the
            // rig at z = 0, since both helper distances are constants.
            usedCameraUI.transform.position = new Vector3 (0, 0, getVRCameraUIDistance());

            usedCameraHolder.transform.position = new Vector3 (0, 0, getCameraDistance());
            if(this is MainMenuScene) {
                usedCameraHolder.transform.rotation = Quaternion.Euler(0, 85, 0);
            }

            // The fade lives on the main camera and draws with the Image on the camera UI's
            // FadePanel; FindChild with a plain name looks only at direct children, so FadePanel
            // must sit directly under the camera UI root.
            usedCameraFade = findMainCamera.gameObject.AddComponent<VRCameraFade>();
            usedCameraFade.m_FadeDuration = 1.5f;
            usedCameraFade.m_FadeInOnSceneLoad = true;
            usedCameraFade.m_FadeInOnStart = true;
            usedCameraFade.m_FadeImage = usedCameraUI.transform.FindChild("FadePanel").gameObject.GetComponent<Image>();

            // This is assigned before the loading-scene return so that Awake's null checks pass
            // for that scene too.
            usedCamera = findMainCamera.gameObject;

            if(this is LoadingScene) {
                return;
            }

            // The gaze reticle uses GUIReticle's Image and transform; guiReticle must have been
            // found above or this throws.
            Reticle reticle = findMainCamera.gameObject.AddComponent<Reticle>();
            reticle.m_Image = guiReticle.gameObject.GetComponent<Image>();
            reticle.m_ReticleTransform = guiReticle.transform;
            reticle.m_Camera = findMainCamera;
            reticle.m_DefaultDistance = 10f;
            reticle.m_UseNormal = true;

            // The video scene needs an object tagged VideoController that carries both
            // VideoContainer and VideoPlayController; FindWithTag returns null when none exists,
            // and the next calls then throw.
            if(this is VideoPlayScene) {
                GameObject videoController = GameObject.FindWithTag(TAG_VIDEO_CONTROLLER);
                VRPlayer.MedaiPlayer.VideoContainer videoContainer = videoController.GetComponent<VRPlayer.MedaiPlayer.VideoContainer>();
                VRPlayer.MedaiPlayer.VideoPlayController videoPlayController = videoController.GetComponent<VRPlayer.MedaiPlayer.VideoPlayController>();
                videoPlayController.gvrReticleImage = guiReticle;

                // Only the hint panel is optional; the other lookups in this block are used
                // without null checks.
                if(hintPanel != null) {
                    videoContainer.gvrRepositionHintPanel = hintPanel.GetComponent<Text>();
                }

                videoPlayController.lockButton.gvrMainCameraRectTransform = findMainCamera.transform;

                // A recenter UI is created under the main camera and cross-linked with the video
                // container, the novice helper on this scene's GameObject and the recenter button,
                // which receives the UI object rather than the controller component.
                GameObject recenterUIController = UnityEngine.Object.Instantiate(Resources.Load(PREFABS_RECENTER_UI_CONTROLLER, typeof(GameObject)) as GameObject);
                recenterUIController.transform.SetParent(findMainCamera);
                VRPlayer.GUIs.RecenterController recenterController = recenterUIController.GetComponent<VRPlayer.GUIs.RecenterController>();
                recenterController.videoContainer = videoContainer;
                videoContainer.gvrViewer = usedCameraHolder.GetComponent<GvrViewer>();
                VRPlayer.GUIs.VideoPlayNoviceHlperController videoPlayNoviceHlperController = this.GetComponent<VRPlayer.GUIs.VideoPlayNoviceHlperController>();
                videoPlayNoviceHlperController.gvrRecenterController = recenterController;
                videoPlayController.recenterButton.GetComponent<VRPlayer.GUIs.RecenterButton>().gvrRecenterController = recenterUIController;
            }
        }

        protected virtual void Update()
        {
            
        }

        private void createDebugCanvas() {
        }

        /// <summary>
        /// These constants set the camera UI and rig positions in createCommonComponent.
        /// </summary>
        private float getVRCameraUIDistance() {
            return 0.32f;
        }

        private float getCameraDistance() {
            return 0f;
        }

        private float getDebugCanvasDistance() {
            float debugCanvasDistance = 8f;
            if(this is VideoPlayScene) {
                debugCanvasDistance = 6f;
            }
            return debugCanvasDistance;
        }

        /// <summary>
        /// Normal mode turns the gaze reticle and progress on and the ring UI off; the next two
        /// methods do the reverse, in the same way for both directions.
        /// </summary>
        public virtual void SwitchNormalHintPoint() {
            guiReticle.SetActive(true);
            guiProgress.SetActive(true);
            ringProgressUI.SetActive(false);
        }

        public virtual void SwitchNextPageHintPoint() {
            guiReticle.SetActive(false);
            guiProgress.SetActive(false);
            ringProgressUI.SetActive(true);
        }

        public virtual void SwitchPrevPageHintPoint() {
            guiReticle.SetActive(false);
            guiProgress.SetActive(false);
            ringProgressUI.SetActive(true);
        }

        #region 属性
        /// <summary>
        /// Read-only views of the fields set in Awake; they are null before Awake has run.
        /// </summary>
        public GameObject UsedCamera {
            get {
                return usedCamera;
            }
        }

        public GameObject UsedCameraHolder {
            get {
                return usedCameraHolder;
            }
        }

        public VRCameraFade UsedCameraFade {
            get {
                return usedCameraFade;
            }
        }

        #endregion
	}
}
