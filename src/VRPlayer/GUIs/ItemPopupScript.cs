/*
 * Grows the object's x and y scale while the gaze is over its VRInteractiveItem, or over an
 * optional second one, and shrinks it back otherwise. It moves scaleChangeSpeed per frame between
 * originScale and originScale times scaleChangeSize.
 */
using UnityEngine;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRInteractiveItem))]
    public class ItemPopupScript : MonoBehaviour
    {
        public float originScale = 0.1f;
        public float scaleChangeSpeed = 0.001f;
        public float scaleChangeSize = 1.1f;

        public VRInteractiveItem VrInteractiveItem { get; set; }
        public VRInteractiveItem VrInteractiveItem2 { get; set; }

        private float targetScale;

        void OnEnable()
        {
            // With the defaults the target is 0.1 × 1.1 = 0.11, so growing from 0.1 takes about
            // ten frames at 0.001 each.
            targetScale = originScale * scaleChangeSize;
            if (VrInteractiveItem == null)
            {
                VrInteractiveItem = GetComponent<VRInteractiveItem>();
            }
        }

        void OnUpdateScale(Vector3 scale)
        {
            gameObject.transform.localScale = scale;
        }

        void Update()
        {
            if (VrInteractiveItem.IsOver ||
                (VrInteractiveItem2 != null && VrInteractiveItem2.IsOver))
            {
                // Only x is compared, but x and y move together and z is untouched. The last step
                // can pass the bound by less than one step.
                if (gameObject.transform.localScale.x < targetScale)
                {
                    gameObject.transform.localScale += new Vector3(scaleChangeSpeed, scaleChangeSpeed, 0);
                }
            }
            else
            {
                if (gameObject.transform.localScale.x > originScale)
                {
                    gameObject.transform.localScale -= new Vector3(scaleChangeSpeed, scaleChangeSpeed, 0);
                }
            }
        }
    }
}
