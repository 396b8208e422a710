/*
 * Sets up gaze interaction on a scene's camera and switches its reticle and progress ring between
 * a normal hint mode and next-page or previous-page modes. Awake runs the base setup and then adds
 * a CircularProgress, a VRInput and a VREyeRaycaster to the camera object. It wires them to each
 * other and to the camera's existing Reticle, and the three properties hand them to subclasses.
 * The page switches point the reticle and ring at ring images, toggle the arrow objects, start the
 * ring animation and attach this scene's four page events to the progress component.
 * SwitchNormalHintPoint restores the normal images and detaches those handlers, and OnAnimeEnd
 * starts the raycaster's circle progress when the ring animation finishes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.GUIs;
using VRStandardAssets.Utils;

namespace VRPlayer.Scenes
{
    /* VR 場景通用 VR 互動組件
     * 
     */

    public abstract class VRInteractionScene : BaseScene
    {
        /// <summary>
        /// Set once in CreateCommonVRIteractionComponent during Awake; subclasses reach them only
        /// through the read-only properties below.
        /// </summary>
        private VRInput usedVRInput;
        private VREyeRaycaster usedEyeRaycaster;
        private CircularProgress usedCircularProgress;

        /// <summary>
        /// Handlers on these events are handed to the progress component only when a page mode is
        /// entered.
        /// </summary>
        public event Action OnPreNextPage;  
        public event Action OnPrePrevPage;  
        public event Action OnPrePageEnd;   
        public event Action OnPrePageOut;  

        protected override void Awake()
        {
            base.Awake();
            CreateCommonVRIteractionComponent();

            // Each check throws MissingComponentException, so a missing component stops Awake
            // before a subclass's own checks, which run after base.Awake, are reached.
            if (usedVRInput == null)
            {
                throw new MissingComponentException("GVR Input not attached!");
            }

            if (usedEyeRaycaster == null)
            {
                throw new MissingComponentException("GVR EyeRaycaster not attached!");
            }

            if (usedCircularProgress == null)
            {
                throw new MissingComponentException("GVR CircularProgress not attached!");
            }

        }

        public VRInput UsedVRInput
        {
            get { return usedVRInput; }
        }

        public VREyeRaycaster UsedVREyeRaycaster
        {
            get { return usedEyeRaycaster; }
        }

        public CircularProgress UsedCircularProgress
        {
            get { return usedCircularProgress; }
        }



        /// <summary>
        /// AddComponent adds a new instance on every call, so running this twice would leave two
        /// sets on the camera; it is called only from Awake.
        /// </summary>
        private void CreateCommonVRIteractionComponent()
        {
            Transform in_transform = usedCamera.transform;

            // 1. Reticle + Ring Showing
            //前視焦點
            Reticle reticle = in_transform.gameObject.GetComponent<Reticle>();
            //視焦點進度條
            CircularProgress circularProgress = in_transform.gameObject.AddComponent<CircularProgress>();
            circularProgress.m_Duration = 2.0f;
            // GetComponentsInChildren includes the camera's own transform and, in this overload,
            // only active objects. The first object named "GUIProgress" is used and the loop stops
            // there. If none matches, the progress component gets only its 2.0 duration and no
            // image or transform.
            Transform[] transformList = in_transform.GetComponentsInChildren<Transform>();
            foreach (Transform currentTransform in transformList)
            {
                if (currentTransform.name == "GUIProgress")
                {
                    circularProgress.m_DefaultDistance = 10.0f;
                    circularProgress.m_UseNormal = true;
                    circularProgress.m_Image = currentTransform.gameObject.GetComponent<Image>();
                    circularProgress.m_Camera = in_transform;
                    circularProgress.m_Transform = currentTransform;
                    break;
                }
            }

            // 2. 按键辅助组件和眼动检测辅助组件
            VRInput vrInput = in_transform.gameObject.AddComponent<VRInput>();
            VREyeRaycaster vrEyeRaycaster = in_transform.gameObject.AddComponent<VREyeRaycaster>();
            vrEyeRaycaster.m_Camera = in_transform;
            
            // 1 << 2 is 4, a mask with only bit 2 set, so exactly one layer index is selected.
            vrEyeRaycaster.m_ExclusionLayers = 1 << 2;
            vrEyeRaycaster.m_Reticle = reticle;
            vrEyeRaycaster.m_CircularProgress = circularProgress;
            // The raycaster gets the same reticle, progress and input instances that this scene
            // exposes, so all of them act on one shared set.
            vrEyeRaycaster.m_VrInput = vrInput;
            vrEyeRaycaster.m_DelaySeconds = 0.3f;    // 动画过度delay
            vrEyeRaycaster.m_ShowDebugRay = false;
            vrEyeRaycaster.m_DebugRayLength = 5f;
            vrEyeRaycaster.m_DebugRayDuration = 1f;
            vrEyeRaycaster.m_RayLength = 500f;
            vrEyeRaycaster.VrInteractionScene = this;

            // The fields are assigned only after all wiring has run; if anything above throws,
            // they stay null.
            usedVRInput = vrInput;
            usedEyeRaycaster = vrEyeRaycaster;
            usedCircularProgress = circularProgress;

        }

        /// <summary>
        /// Attached to RingProgress.OnAnimEnd when a page mode starts and detached in
        /// SwitchNormalHintPoint. The null check covers a call made before Awake has set the
        /// raycaster.
        /// </summary>
        public void OnAnimeEnd()
        {
            if (usedEyeRaycaster != null)
            {
                usedEyeRaycaster.StartCircleProgress();
            }
        }

        /// <summary>
        /// Puts the reticle and progress ring back on the guiReticle and guiProgress images and
        /// clears the page flags. It detaches the ring-animation handler and the four page
        /// handlers, then raises OnPrePageOut for this scene's own subscribers.
        /// </summary>
        public override void SwitchNormalHintPoint()
        {
            //BaseScene 切換文字的和物件的
            base.SwitchNormalHintPoint();

            // reticle 來回切換
            Reticle reticle = this.usedCamera.GetComponent<Reticle>();
            reticle.m_Image = this.guiReticle.GetComponent<Image>();
            reticle.m_ReticleTransform = this.guiReticle.transform;
            // Normal mode sets the reticle distance to 200 and use-normal to true, while the ring
            // stays at 10. The page modes leave these two reticle values as they were.
            reticle.m_DefaultDistance = 200.0f;
            reticle.m_UseNormal = true;
            reticle.IsPageStatus = false;

            // circularProgress 來回切換
            this.usedCircularProgress.m_DefaultDistance = 10.0f;
            this.usedCircularProgress.m_UseNormal = true;
            this.usedCircularProgress.m_Image = this.guiProgress.GetComponent<Image>();
            this.usedCircularProgress.m_Transform = this.guiProgress.transform;
            this.usedCircularProgress.IsPageStatus = false;


            // Removing OnAnimeEnd when it was never added has no effect, so this also works as a
            // first call with no page mode before it.
            ringProgressUI.GetComponent<RingProgress>().OnAnimEnd -= OnAnimeEnd;

            // 註銷Event
            if (this.usedCircularProgress != null)
            {
                // These remove what a page switch added. When an event has no subscribers its
                // value is null and the removal does nothing.
                this.usedCircularProgress.OnPreNextPage -= OnPreNextPage;
                this.usedCircularProgress.OnPrePrevPage -= OnPrePrevPage;
                this.usedCircularProgress.OnPrePageEnd -= OnPrePageEnd;
                this.usedCircularProgress.OnPrePageOut -= OnPrePageOut;

                // Raised on every return to normal mode, whether or not a page mode was active
                // before.
                if (this.OnPrePageOut != null)
                {
                    //離開頁面讀秒條。
                    this.OnPrePageOut();
                }
            }
        }

        /// <summary>
        /// Next-page mode uses the ring images and sets IsPreNextPage to true. It shows the
        /// previous-page arrows and hides the next-page arrows, then starts the ring animation,
        /// whose end starts the raycaster's circle progress.
        /// </summary>
        public override void SwitchNextPageHintPoint()
        {
            base.SwitchNextPageHintPoint();
            // reticle 來回切換
            Reticle reticle = this.usedCamera.GetComponent<Reticle>();
            reticle.m_Image = this.ringReticel.GetComponent<Image>();
            reticle.m_ReticleTransform = this.ringReticel.transform;
            reticle.IsPageStatus = true;

            // circularProgress 來回切換
            usedCircularProgress.m_DefaultDistance = 10.0f;
            usedCircularProgress.m_UseNormal = true;
            usedCircularProgress.m_Image = this.ringProgress.GetComponent<Image>();
            usedCircularProgress.m_Transform = this.ringProgress.transform;
            usedCircularProgress.IsPageStatus = true;
            usedCircularProgress.IsPreNextPage = true;

            foreach (GameObject iter in ringPrevPageArrow)
            {
                iter.SetActive(true);
            }

            foreach (GameObject iter in ringNextPageArrow)
            {
                iter.SetActive(false);
            }

            // The handler is attached before StartAnim, so the end of this animation reaches
            // OnAnimeEnd.
            ringProgressUI.GetComponent<RingProgress>().OnAnimEnd += OnAnimeEnd;
            ringProgressUI.GetComponent<RingProgress>().StartAnim();

            //開始讀時間條。
            this.usedCircularProgress.OnPreNextPage += OnPreNextPage;
            // += adds the scene's subscriber list as it stands now. Handlers added to this scene's
            // events later are not included until the next switch, and a null event adds nothing.
            this.usedCircularProgress.OnPrePrevPage += OnPrePrevPage;
            this.usedCircularProgress.OnPrePageEnd += OnPrePageEnd;
            this.usedCircularProgress.OnPrePageOut += OnPrePageOut;
        }

        /// <summary>
        /// Mirrors SwitchNextPageHintPoint with IsPreNextPage false and the arrows reversed:
        /// next-page arrows on, previous-page arrows off.
        /// </summary>
        public override void SwitchPrevPageHintPoint()
        {
            base.SwitchPrevPageHintPoint();
            // reticle 來回切換
            Reticle reticle = this.usedCamera.GetComponent<Reticle>();
            reticle.m_Image = this.ringReticel.GetComponent<Image>();
            reticle.m_ReticleTransform = this.ringReticel.transform;
            reticle.IsPageStatus = true;

            // circularProgress 來回切換
            this.usedCircularProgress.IsPageStatus = true;
            this.usedCircularProgress.IsPreNextPage = false;
            this.usedCircularProgress.m_DefaultDistance = 10.0f;
            this.usedCircularProgress.m_UseNormal = true;
            this.usedCircularProgress.m_Image = this.ringProgress.GetComponent<Image>();
            this.usedCircularProgress.m_Transform = this.ringProgress.transform;

            foreach (GameObject iter in ringPrevPageArrow)
            {
                iter.SetActive(false);
            }

            foreach (GameObject iter in ringNextPageArrow)
            {
                iter.SetActive(true);
            }

            // As in the next-page switch, the handler goes on before the animation starts.
            ringProgressUI.GetComponent<RingProgress>().OnAnimEnd += OnAnimeEnd;
            ringProgressUI.GetComponent<RingProgress>().StartAnim();

            // 開始讀時間條。
            this.usedCircularProgress.OnPreNextPage += OnPreNextPage;
            this.usedCircularProgress.OnPrePrevPage += OnPrePrevPage;
            this.usedCircularProgress.OnPrePageEnd += OnPrePageEnd;
            this.usedCircularProgress.OnPrePageOut += OnPrePageOut;
        }
    }
}
