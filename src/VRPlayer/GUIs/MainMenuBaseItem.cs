/*
 * Base for gaze-driven main menu items. Update watches BoxCollider, which a subclass must assign,
 * and calls OnItemEnable or OnItemDisable once per change in the collider's enabled state. The pop
 * helpers start iTween value tweens on a target object, and iTween calls back by name into
 * OnUpdateZ or the position setters on that object, so the target needs a component with those
 * methods. Subclasses also supply the four background show and hide hooks.
 */
using UnityEngine;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRStandardAssets.Utils.VRInteractiveItem))]
    public abstract class MainMenuBaseItem : MonoBehaviour
    {
        protected const float POP_ANIMATION_TIME = 0.8f;
        protected const float POPOUT_DISTANCE = 0.1f;

        public bool IsFadeOuting { get; set; }
        public BoxCollider BoxCollider { get; set; }

        /// <summary>
        /// These two flags make the hooks edge-triggered. Both start false, so on the first frame
        /// with a collider, the hook matching its current state fires.
        /// </summary>
        private bool isItemEnable;
        private bool isItemDisable;
        
        protected virtual void Update()
        {
            // No hook fires until a subclass assigns BoxCollider.
            if (BoxCollider != null)
            {
                if (BoxCollider.enabled && !this.isItemEnable)
                {
                    this.isItemDisable = false;
                    this.isItemEnable = true;
                    this.OnItemEnable();
                }
                if (!BoxCollider.enabled && !this.isItemDisable)
                {
                    this.isItemDisable = true;
                    this.isItemEnable = false;
                    this.OnItemDisable();
                }
            }
        }

        protected void OnUpdateZ(float z)
        {
            Vector3 localPosition = transform.localPosition;
            localPosition.z = z;
            transform.localPosition = localPosition;
        }

        /// <summary>
        /// The float overloads animate only z; the Vector3 overloads below replace the whole local
        /// position.
        /// </summary>
        protected void OnPopUp(GameObject targetObj, float sourceZ, float targetZ)
        {
            iTween.ValueTo(targetObj, iTween.Hash("from", sourceZ, "to", targetZ, "easetype",
                iTween.EaseType.easeOutExpo, "time", POP_ANIMATION_TIME, "onupdate", "OnUpdateZ"));
        }

        protected void OnPopBack(GameObject targetObj, float sourceZ, float targetZ)
        {
            iTween.ValueTo(targetObj, iTween.Hash("from", sourceZ, "to", targetZ, "easetype",
                iTween.EaseType.easeOutExpo, "time", POP_ANIMATION_TIME, "onupdate", "OnUpdateZ"));
        }

        protected void OnPopUpUpdatePosition(Vector3 position)
        {
            transform.localPosition = position;
        }

        protected void OnPopBackUpdatePosition(Vector3 position)
        {
            transform.localPosition = position;
        }

        protected void OnPopUp(GameObject targetObj, Vector3 sourcePosition, Vector3 targetPosition)
        {
            iTween.ValueTo(targetObj, iTween.Hash("from", sourcePosition, "to", targetPosition, "easetype",
                iTween.EaseType.easeOutExpo, "time", POP_ANIMATION_TIME, "onupdate",
                "OnPopUpUpdatePosition"));
        }

        protected void OnPopBack(GameObject targetObj, Vector3 sourcePosition, Vector3 targetPosition)
        {
            iTween.ValueTo(targetObj, iTween.Hash("from", sourcePosition, "to", targetPosition, "easetype",
                iTween.EaseType.easeOutExpo, "time", POP_ANIMATION_TIME,
                "onupdate", "OnPopBackUpdatePosition"));
        }

        protected abstract void OnItemEnable();
        protected abstract void OnItemDisable();

        public abstract void HidePrePrevBackground(bool isDelay);
        public abstract void HidePreNextBackground(bool isDelay);
        public abstract void ShowPreNextBackground();
        public abstract void ShowPrePrevBackground();
    }
}
