/*
 * Colours the attached renderer green while the gaze is over the linked VRInteractiveItem and red
 * once it leaves. Handlers are added in OnEnable and removed in OnDisable, so re-enabling the
 * component never subscribes them twice.
 */
using UnityEngine;
using VRStandardAssets.Utils;

namespace VRPlayer.Example
{
	public class GVRGazeInputExample : MonoBehaviour
	{
		public VRInteractiveItem vrInteractiveItem;

		private void Awake ()
		{
			if (vrInteractiveItem == null) {
				throw new MissingComponentException ("VRInteractiveItem not attached!");
			}
		}

		private void OnEnable ()
		{
			vrInteractiveItem.OnOver +=HandleOnOver;
			vrInteractiveItem.OnOut +=HandleOnOut;
		}


		private void OnDisable () {
			vrInteractiveItem.OnOver -=HandleOnOver;
			vrInteractiveItem.OnOut -=HandleOnOut;
		}

		private void HandleOnOver () {
			GetComponent<Renderer> ().material.color = Color.green;
		}

		private void HandleOnOut () {
			GetComponent<Renderer> ().material.color = Color.red;
		}
	}
}
