/*
 * Base class for gaze-clicked dialog buttons. While enabled, it wires the subclass's HandleClick
 * to the required VRInteractiveItem's OnClick, and it unwires it on disable, so a hidden button
 * gets no clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof (VRInteractiveItem))]
    public abstract class BaseDialogButton : MonoBehaviour
    {
        private VRInteractiveItem vrInteractiveItem;

        private void OnEnable()
        {
            vrInteractiveItem = GetComponent<VRInteractiveItem>();
            vrInteractiveItem.OnClick += HandleClick;
        }

        private void OnDisable()
        {
            vrInteractiveItem.OnClick -= HandleClick;
        }

        protected abstract void HandleClick();
    }
}
