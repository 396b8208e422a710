/*
 * Fades its canvas group from opaque to clear over hintShowTime seconds, then deactivates itself
 * and rewinds the timer for the next showing.
 */
using UnityEngine;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs {
    [RequireComponent(typeof(CanvasGroup))]
    public class SubtitleHint : MonoBehaviour {
        private float m_HintShowedTime = 0;
        public float hintShowTime = 3;

        private void Start() {
            Reset();
        }
        private void Update() {
            m_HintShowedTime += Time.deltaTime;
            // Example: with hintShowTime 3, after 1.5 seconds percent is 0.5 and alpha is 0.5.
            var percent = m_HintShowedTime / hintShowTime;
            
            if (percent >= 1) {
                gameObject.SetActive(false);
                Reset();
            }

            GetComponent<CanvasGroup>().alpha = 1 - percent;
        }
        private void Reset() {
            GetComponent<CanvasGroup>().alpha = 1;
            m_HintShowedTime = 0f;
        }
    }
}
