/*
 * One quality button, such as HD. A click switches the current featured video to this button's
 * videoDefinitionType, and the button's look shows whether that quality is the one in use. Other
 * code pushes the active definition in through the write-only Props setter, which re-renders only
 * when a different PropsType object arrives. RenderUI makes the button solid when both definitions
 * match and half transparent otherwise. While the reticle is over it, Update keeps the controller
 * UI interactive; the click handler is attached in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using VRPlayer.Constants;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.GUIs {
    [RequireComponent(typeof(VRVideoGUIInteractiveItem), typeof(CanvasGroup))]
    public class VideoDefinitionButton : MonoBehaviour {

        public VideoDefinitionType videoDefinitionType;

        private const float SOLID_ALPHA = 1f;
        private const float TRANSPARANT_ALPHA = 0.5f;
        private const float TRANSPARANT = 0f;
        private CanvasGroup mCanvasGroup;
        private VRVideoGUIInteractiveItem mVrInteractiveItem;
        public CacheProgressController cacheProgressController;
        
        /// <summary>
        /// The last props received; null until Props is first set.
        /// </summary>
        private PropsType props;
        public PropsType Props {
            set {
                // PropsType is a class without its own equality, so this is a reference check: a
                // new PropsType carrying the same definition still triggers RenderUI.
                if(props == value) {
                    return;
                }
                this.props = value;
                RenderUI();
            }
        }
        
        /// <summary>
        /// Carries the definition currently in use into the button.
        /// </summary>
        public class PropsType {
            public PropsType(VideoDefinitionType definitionType) {
                DefinitionType = definitionType;
            }
        
            public VideoDefinitionType DefinitionType { get; set; }
        }
        
        void Awake () {
            mCanvasGroup = GetComponent<CanvasGroup> ();

            if (cacheProgressController == null) {
                throw new MissingComponentException ("CacheProgresssController not attached!");
            }
        }
        
        // Use this for initialization
        void Start () {

        }

        void Update () {
            if (mVrInteractiveItem.IsOver) {
                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
            }
        }

        private void OnEnable () {
            mVrInteractiveItem = GetComponent<VRVideoGUIInteractiveItem> ();
            mVrInteractiveItem.OnClick += HandleClick;
        }

        private void OnDisable () {
            mVrInteractiveItem.OnClick -= HandleClick;
        }
        
        /// <summary>
        /// Media that is not featured is ignored. For a featured video, the definition is changed,
        /// the controller UI is kept interactive and the cache progress readiness is reset.
        /// </summary>
        void HandleClick () {
            if (VideoSourceWrapper.Instance.GetCurrentVideoMedia() is DataModels.FeaturedVideoMedia) {
                DataModels.FeaturedVideoMedia featuredMedia = (DataModels.FeaturedVideoMedia)VideoSourceWrapper.Instance.GetCurrentVideoMedia ();
                featuredMedia.SetDefinition (this.videoDefinitionType);

                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();

                cacheProgressController.ResetReady();
            }
        }

        private void RenderUI() {
            // Props set before Awake has fetched the canvas group are not rendered. Because the
            // setter skips a repeat of the same object, they show only after a different object
            // arrives.
            if (mCanvasGroup == null) {
                return;
            }
            // Example: an HD button that receives props with DefinitionType SD gets alpha 0.5, and
            // one that receives HD gets 1. A videoDefinitionType other than the five listed leaves
            // the alpha unchanged.
            if (videoDefinitionType == VideoDefinitionType.LD) {
                if (props.DefinitionType == VideoDefinitionType.LD) {
                    mCanvasGroup.alpha = SOLID_ALPHA;
                } else {
                    mCanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            } else if (videoDefinitionType == VideoDefinitionType.HD) {
                if (props.DefinitionType == VideoDefinitionType.HD) {
                    mCanvasGroup.alpha = SOLID_ALPHA;
                } else {
                    mCanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            } else if (videoDefinitionType == VideoDefinitionType.SD) {
                if (props.DefinitionType == VideoDefinitionType.SD) {
                    mCanvasGroup.alpha = SOLID_ALPHA;
                } else {
                    mCanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            } else if (videoDefinitionType == VideoDefinitionType.FHD) {
                if (props.DefinitionType == VideoDefinitionType.FHD) {
                    mCanvasGroup.alpha = SOLID_ALPHA;
                } else {
                    mCanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            } else if (videoDefinitionType == VideoDefinitionType._4K) {
                if (props.DefinitionType == VideoDefinitionType._4K) {
                    mCanvasGroup.alpha = SOLID_ALPHA;
                } else {
                    mCanvasGroup.alpha = TRANSPARANT_ALPHA;
                }
            }
        }
    }
}
