/*
 * Animates scale with iTween on gaze events rather than per-frame steps. Entering tweens from
 * originScale up to scaleChangeSize with an elastic ease over 0.5 s, and leaving tweens linearly
 * back over 0.2 s. iTween calls OnUpdateScale by name with each value.
 */
using UnityEngine;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRInteractiveItem))]
    public class ItemPopupScript2 : MonoBehaviour
    {
        public float originScale = 0.1f;
        /// <summary>
        /// Used as the absolute enlarged scale, not as a factor of originScale.
        /// </summary>
        public float scaleChangeSize = 1.1f;

        public VRInteractiveItem VrInteractiveItem { get; set; }

        void OnEnable()
        {
            VrInteractiveItem = GetComponent<VRInteractiveItem>();
            VrInteractiveItem.OnOver += HandleOver;
            VrInteractiveItem.OnOut += HandleOut;
        }

        void OnDisable()
        {
            VrInteractiveItem.OnOver -= HandleOver;
            VrInteractiveItem.OnOut -= HandleOut;
        }

        private void HandleOut()
        {
            // Starts from scaleChangeSize regardless of how far the grow tween had got.
            iTween.ValueTo(gameObject, iTween.Hash("from", scaleChangeSize, "to", originScale, "easetype", iTween.EaseType.linear, "time", 0.2f, "onupdate", "OnUpdateScale"));
        }

        private void HandleOver()
        {
            iTween.ValueTo(gameObject, iTween.Hash("from", originScale, "to", scaleChangeSize, "easetype", iTween.EaseType.easeOutElastic, "time", 0.5f, "onupdate", "OnUpdateScale"));
        }

        /// <summary>
        /// The name must match the "onupdate" string in both tweens; the z scale is set to 0.
        /// </summary>
        void OnUpdateScale(float scale)
        {
            gameObject.transform.localScale = new Vector3(scale, scale, 0);
        }
    }
}
