/*
 * Turns gaze clicks on this object's VRInteractiveItem into CylinderListController.NextPage. The
 * subscription is made on enable and removed on disable, where the cached item is dropped and
 * looked up again next time.
 */
using UnityEngine;
using VRStandardAssets.Utils;
using VRPlayer.MedaiPlayer;
using VRPlayer.DataModels;

namespace VRPlayer.GUIs
{
	public class NextPageButton : MonoBehaviour
	{
		private VRInteractiveItem vrInteractiveItem;
		public CylinderListController cylinderListController;

		void Awake()
		{
			if(cylinderListController == null) {
				throw new MissingComponentException("CylinderListController not attached");
			}
		}

		void OnEnable()
		{
			vrInteractiveItem = this.GetComponent<VRInteractiveItem>();
			vrInteractiveItem.OnClick += HandleClick;
		}

		void HandleClick()
		{
			cylinderListController.NextPage();
		}

		void OnDisable()
		{
			vrInteractiveItem.OnClick -= HandleClick;
			vrInteractiveItem = null;
		}
		
	}
}
