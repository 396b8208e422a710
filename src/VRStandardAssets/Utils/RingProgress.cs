using System;
using System.Collections;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    // On the root of the page hint ring ("Prefabs/Ring Progress"): a short
    // intro in which the ring grows to its size, then OnAnimEnd.
    public class RingProgress : MonoBehaviour
    {
        public event Action OnAnimEnd;              // The intro has ended.

        [SerializeField] private float m_AnimDuration = 0.3f;      // Seconds the intro takes.

        private Vector3 m_FullScale;                // The ring's own size, from the prefab.
        private Coroutine m_AnimRoutine;

        private void Awake()
        {
            m_FullScale = transform.localScale;
        }

        /// <summary>
        /// Plays the intro from the start, also when one is running. Hiding the ring stops the
        /// intro without OnAnimEnd.
        /// </summary>
        public void StartAnim()
        {
            if (m_AnimRoutine != null)
            {
                StopCoroutine(m_AnimRoutine);
            }
            m_AnimRoutine = StartCoroutine(PlayAnim());
        }

        private void OnDisable()
        {
            // A ring hidden in the middle of its intro comes back at full size.
            transform.localScale = m_FullScale;
            m_AnimRoutine = null;
        }

        private IEnumerator PlayAnim()
        {
            float timer = 0f;
            transform.localScale = Vector3.zero;

            while (timer < m_AnimDuration)
            {
                yield return null;
                timer += Time.deltaTime;
                transform.localScale = m_FullScale * Mathf.Clamp01(timer / m_AnimDuration);
            }

            m_AnimRoutine = null;

            if (OnAnimEnd != null)
            {
                OnAnimEnd();
            }
        }
    }
}
