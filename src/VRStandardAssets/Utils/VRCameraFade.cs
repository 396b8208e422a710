using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace VRStandardAssets.Utils
{
    // This class fades the camera's view in and out through an image
    // in front of it, for example between scenes.
    public class VRCameraFade : MonoBehaviour
    {
        /// <summary>
        /// Raised at the end of every fade, in or out. Handlers stay subscribed, and a handler
        /// added while the fade in runs is called when the fade in ends.
        /// </summary>
        public event Action OnFadeComplete;

        /// <summary>
        /// BaseScene sets these right after AddComponent, so they are first read in Start.
        /// </summary>
        public Image m_FadeImage;                       // The image covering the view; its alpha is the fade.
        public float m_FadeDuration = 2f;               // How long the fade in at start takes.
        public bool m_FadeInOnSceneLoad;                // Fade in when a scene is loaded.
        public bool m_FadeInOnStart;                    // Fade in when this component starts.

        private bool m_IsFading;                        // Whether a fade is running now.

        public bool IsFading
        {
            get { return m_IsFading; }
        }

        /// <summary>
        /// The fade is added to each scene's camera when the scene is built, so its Start comes
        /// right after the scene load: either flag fades in here. A fade out asked for before
        /// Start wins over the fade in.
        /// </summary>
        private void Start()
        {
            if (m_FadeImage == null)
            {
                throw new MissingComponentException("Fade image not attached!");
            }

            if ((m_FadeInOnStart || m_FadeInOnSceneLoad) && !m_IsFading)
            {
                SetAlpha(1f);
                StartCoroutine(Fade(0f, m_FadeDuration));
            }
        }

        /// <summary>
        /// Takes the image to opaque over duration seconds, then raises OnFadeComplete. Ignored
        /// while a fade runs. fadeAudio is kept for the callers; this player fades no audio.
        /// </summary>
        public void FadeOut(float duration, bool fadeAudio = false)
        {
            if (m_IsFading)
            {
                return;
            }

            StartCoroutine(Fade(1f, duration));
        }

        /// <summary>
        /// Moves the alpha from its current value to targetAlpha, one step per frame from the
        /// next frame on, by Time.deltaTime.
        /// </summary>
        private IEnumerator Fade(float targetAlpha, float duration)
        {
            m_IsFading = true;
            float startAlpha = m_FadeImage.color.a;
            float timer = 0f;

            while (timer < duration)
            {
                yield return null;
                timer += Time.deltaTime;
                SetAlpha(Mathf.Lerp(startAlpha, targetAlpha, timer / duration));
            }

            SetAlpha(targetAlpha);
            m_IsFading = false;

            if (OnFadeComplete != null)
            {
                OnFadeComplete();
            }
        }

        private void SetAlpha(float alpha)
        {
            Color color = m_FadeImage.color;
            color.a = alpha;
            m_FadeImage.color = color;
        }
    }
}
