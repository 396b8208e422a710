/*
 * Runs a first-run walkthrough overlay on the main menu. It hides itself at Start when the
 * PlayerPrefs completion key exists or steps is null. Otherwise it shows the first of two step
 * objects, and each click hides the current step and shows the next one. After the last step it
 * deactivates itself and writes the key, so later launches skip it.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using VRPlayer.Scenes;

namespace VRPlayer.GUIs
{
    [RequireComponent(typeof(VRInteractiveItem))]
    public class NUXMainMenuCanvas : MonoBehaviour
    {
        public GameObject[] steps;
        public float stepDuration = 3;
        /// <summary>
        /// Starts at -1 so no step is shown yet; the first MoveToNextStep raises it to 0.
        /// </summary>
        private int nuxSetpIndex = -1;
        private GameObject[] usedSteps;
        public MainMenuScene mainMenuScene;

        private VRInteractiveItem vrInteractiveItem;

        void Awake()
        {
            if (mainMenuScene == null)
            {
                throw new MissingComponentException("MainMenuScene not attached!");
            }
        }

        void OnEnable()
        {
            vrInteractiveItem = GetComponent<VRInteractiveItem>();
            vrInteractiveItem.OnClick += HandleClick;
        }

        void OnDisable()
        {
            vrInteractiveItem.OnClick -= HandleClick;
        }

        void Start()
        {
            if (PlayerPrefs.HasKey("FINISHED_MAIN_MENU_NUX_PREF_KEY") || steps == null)
            {
                gameObject.SetActive(false);
                return;
            }

            // Only the first two entries of steps are used, so steps needs at least two elements.
            // Trace: index 0 shows, a click moves to 1, and the next click reaches 2, which equals
            // Length, so the overlay closes.
            usedSteps = new GameObject[]{ steps[0], steps[1] };
            MoveToNextStep();
        }

        void Update()
        {
        }

        void MoveToNextStep()
        {
            // Skips the hide on the first call, while the index is still -1.
            if (nuxSetpIndex >= 0 && nuxSetpIndex < usedSteps.Length)
            {
                usedSteps[nuxSetpIndex].SetActive(false);
            }
            nuxSetpIndex++;

            if (nuxSetpIndex < usedSteps.Length)
            {
                usedSteps[nuxSetpIndex].SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
                PlayerPrefs.SetInt("FINISHED_MAIN_MENU_NUX_PREF_KEY", 1);
            }
        }

        void HandleClick()
        {
            MoveToNextStep();
        }
    }
}
