/*
 * Spins the transform of the first child RawImage at per-axis degree rates while IsRotate is set.
 * After IsRotate clears, it keeps spinning until the rotation quaternion's z component is back
 * within 0.1.
 */
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;
using UnityEngine.SceneManagement;
using System;

namespace VRPlayer.GUIs
{
    public class AutoSpinningScript : MonoBehaviour
    {
        public float xDegreePerSecond;
        public float yDegreePerSecond;
        public float zDegreePerSecond = 360f;
        public bool clockwise = true;

        public bool IsRotate { get; set; }

        private Transform rawImageTr;

        // Use this for initialization
        void Start()
        {
            rawImageTr = GetComponentInChildren<RawImage>().transform;
        }

        // Update is called once per frame
        void Update()
        {
            // rotation.z is a quaternion component, not an angle; for a pure z spin it is
            // sin(angle/2), so 0.1 stops the spin within about 11.5 degrees of upright.
            if (IsRotate || Math.Abs(rawImageTr.rotation.z) > 0.1f)
            {
                // The direction flips all three axes together.
                var direction = clockwise ? 1 : -1;
                rawImageTr.Rotate(new Vector3(xDegreePerSecond * Time.deltaTime * direction, yDegreePerSecond * Time.deltaTime * direction, zDegreePerSecond * Time.deltaTime * direction));
            }
            else
            {
                rawImageTr.Rotate(new Vector3(0, 0, 0));
            }
        }
    }
}
