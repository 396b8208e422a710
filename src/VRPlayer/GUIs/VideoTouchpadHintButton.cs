/*
 * Shows a touchpad hint while the pointer is over this button. Each frame it either makes both
 * fade components visible and resets the shared controller UI timer, or hides them once the
 * pointer leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using VRStandardAssets.Utils;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRVideoGUIInteractiveItem))]
    public class VideoTouchpadHintButton : MonoBehaviour
    {
        private VRVideoGUIInteractiveItem vrInteractiveItem;
        public CanvasGroupFadeInOutScript hintTextFadeComponent;
        public CanvasGroupFadeInOutScript hintBacktoundFadeComponent;

        void Awake()
        {
            vrInteractiveItem = GetComponent<VRVideoGUIInteractiveItem>();
        }

        void Update()
        {
            // isVisible is written on every frame, not only when the pointer enters or leaves.
            if (vrInteractiveItem.IsOver)
            {
                hintTextFadeComponent.isVisible = true;
                hintBacktoundFadeComponent.isVisible = true;

                VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
            }
            else
            {
                hintTextFadeComponent.isVisible = false;
                hintBacktoundFadeComponent.isVisible = false;
            }
        }
    }
}
