/*
 * Keeps a quad's aspect ratio matched to the video size that a VideoPlayController reports. Awake
 * first checks that the controller is set and that the layout string is supported. After that,
 * each Update asks VideoSizeChanged whether a new non-zero size has appeared. When it has, the
 * quad's X scale is recomputed from its current Y scale, so height and depth stay fixed. Stereo
 * layouts then correct the width so that one eye's picture keeps its shape.
 */
using UnityEngine;
namespace VRPlayer.MedaiPlayer
{
    public class VideoSizeReset : MonoBehaviour
    {
        public VideoPlayController videoController;
        public GameObject videoQuad = null;
        public string videoType;

        int videoWidth;
        int videoHeight;

        void Awake()
        {
            if(videoController == null)
            {
                throw new MissingComponentException("VideoPlayController not attached!");
            }

            // The layout must match one of these three strings exactly, including case; anything
            // else stops the component at startup.
            if (videoType != "mono" && videoType != "stereo_sbs" && videoType != "stereo_ou")
            {
                throw new UnityException("Unsupported MediaVideoType: " + videoType);
            }

            videoWidth = 0;
            videoHeight = 0;
        }


        void Update()
        {
            if(VideoSizeChanged())
            {
                float originalHeight =  videoQuad.transform.localScale.y;
                // Width is the aspect ratio times the kept height. For example, 1920x1080 at
                // height 2 gives 3.56.
                float newWidth = (float)videoWidth / (float)videoHeight * originalHeight;
                float originalDepth = videoQuad.transform.localScale.z;

                // A side-by-side frame wider than 3:1 carries both eyes, so each eye is half as
                // wide. For example, 3840x1080 gives ratio 3.56, which halves to 16:9.
                if (videoType == "stereo_sbs" && (float)videoWidth / (float)videoHeight > 3)
                    newWidth *= 0.5f;

                // An over-under frame taller than wide carries both eyes, so each eye is half as
                // high. For example, 1920x2160 becomes 16:9.
                if (videoType == "stereo_ou" && (float)videoWidth / (float)videoHeight < 1)
                    newWidth *= 2f;

                videoQuad.transform.localScale = new Vector3(newWidth, originalHeight, originalDepth);
            }
        }

     
        
        
        bool VideoSizeChanged()
        {
            int newWidth = videoController.VideoWidth;
            int newHeight = videoController.VideoHeight;
            
            // A zero width or height is ignored, which also keeps Update from dividing by zero.
            // The size is stored only when it differs, so the quad is rescaled once for each new
            // size.
            if(newWidth != 0 && newHeight != 0 && (newWidth != videoWidth || newHeight != videoHeight))
            {
                videoWidth = newWidth;
                videoHeight = newHeight;
                return true;
            }

            return false;
        }
    }
}
