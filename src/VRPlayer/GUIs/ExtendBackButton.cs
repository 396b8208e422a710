/*
 * Closes the extend panel and brings back the controller UI when the VR item on the same object is
 * clicked. The handler is subscribed in OnEnable and removed in OnDisable, so repeated enabling
 * does not stack handlers.
 */
namespace VRPlayer.GUIs
{
	using MedaiPlayer;
	using VRStandardAssets.Utils;
	using UnityEngine;

	public class ExtendBackButton : MonoBehaviour
	{
		public GameObject extendPanel;
		public VideoPlayController videoPlayController;

		private VRInteractiveItem vrInteractiveItem;
		
		public void Awake()
		{
			if (extendPanel == null)
			{
				throw new MissingComponentException("Extend Panel not attached!");
			}

			if (videoPlayController == null)
			{
				throw new MissingComponentException("Video Play Controller not attached!");
			}
		}
		private void OnEnable()
		{
			// Requires a VRInteractiveItem on this object; without one, the subscription on the
			// next line throws.
			vrInteractiveItem = GetComponent<VRInteractiveItem>();
			vrInteractiveItem.OnClick += HandleClick;
		}
		
		private void OnDisable()
		{
			vrInteractiveItem.OnClick -= HandleClick;
		}
		
		private void HandleClick()
		{
			extendPanel.SetActive(false);
			videoPlayController.ActivateControllerUI(true);
		}
	}
}
