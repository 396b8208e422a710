using UnityEngine;
using UnityEngine.UI;

namespace VRStandardAssets.Utils
{
    // This class allows FPS to be shown in app.
    public class VRFPSCounter : MonoBehaviour
    {
        /// <summary>
        /// Weight of the newest frame in the exponential moving average. 0.1 keeps 90% of the
        /// previous estimate.
        /// </summary>
        private const float k_SmoothingCoef = .1f;                                  // How much to smooth out the result.

        private UnityEngine.UI.Text m_Text;                                               // The text to output the results to.
        private float m_DeltaTime;                                                        // The increasing value of the delta time.


        // Use this for initialization.
        private void Start ()
        {
            m_Text = GetComponent<Text>();
        }


        // The Unity Update function.
        private void Update ()
        {
            // Calculate a smoothed out delta time.
            m_DeltaTime += (Time.deltaTime - m_DeltaTime)*k_SmoothingCoef;

            // Calculate the FPS.
            float fps = 1/m_DeltaTime;

            // Output the FPS to the screen.
            m_Text.text = Mathf.FloorToInt(fps) + " fps";

            // The enable the feature to be toggled off and on.
            if (Input.GetKeyDown (KeyCode.F))
            {
                m_Text.enabled = !m_Text.enabled;
            }
        }
    }
}
