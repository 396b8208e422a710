/*
 * Tweens the local z position of the object it sits on. Each pop call starts an iTween value tween
 * from sourceZ to targetZ over 0.8 seconds with exponential ease-out, and iTween feeds each
 * interpolated value back into OnUpdateZ.
 */
using UnityEngine;

namespace VRPlayer.GUIs
{
    public class FolderCanvasAnimator : MonoBehaviour
    {
        protected const float POP_ANIMATION_TIME = 0.8f;
      
        /// <summary>
        /// The tweens reach this method through the string "OnUpdateZ", so renaming it stops the
        /// motion; x and y are kept.
        /// </summary>
        public void OnUpdateZ(float z)
        {
            Vector3 localPosition = transform.localPosition;
            localPosition.z = z;
            transform.localPosition = localPosition;
        }

        public void OnPopUp(float sourceZ, float targetZ)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", sourceZ, "to", targetZ, "easetype",
                iTween.EaseType.easeOutExpo, "time", POP_ANIMATION_TIME, "onupdate", "OnUpdateZ"));
        }

        public void OnPopBack(float sourceZ, float targetZ)
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", sourceZ, "to", targetZ, "easetype",
                iTween.EaseType.easeOutExpo, "time", POP_ANIMATION_TIME, "onupdate", "OnUpdateZ"));
        }
    }
}
