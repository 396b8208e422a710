/*
 * Mirrors a VideoPlayController's current video texture onto a UI RawImage every frame, after
 * Awake has confirmed that both references are assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.Example
{
    public class VideoTextureExample : MonoBehaviour
    {
        public VideoPlayController videoController;
        public RawImage rawImage;

        void Awake()
        {
            if (videoController == null)
            {
                throw new MissingComponentException("VideoPlayController not attached!");
            }
            if (rawImage == null)
            {
                throw new MissingComponentException("RawImage not attached!");
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Reassigned each frame, so a texture the controller replaces later is picked up.
            rawImage.texture = videoController.VideoTexture;
        }
    }
}
