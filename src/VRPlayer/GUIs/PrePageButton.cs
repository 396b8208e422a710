/*
 * Turns a gaze click on this object into a request to show the previous page of the cylinder list.
 */
using UnityEngine;
using UnityEngine.UI;

using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;

using VRStandardAssets.Utils;

using UnityEngine.EventSystems;

namespace VRPlayer.GUIs
{
	[RequireComponent(typeof(VRInteractiveItem))]
	public class PrePageButton : MonoBehaviour
	{
		private VRInteractiveItem vrInteractiveItem;

		public CylinderListController cylinderListController;

		private void Awake()
		{
			if (cylinderListController == null)
			{
				throw new MissingComponentException("CylinderListController not attached");
			}
		}

		private void OnEnable()
		{
			// The item is fetched on each enable, and OnDisable clears it after removing the
			// handler, so each subscription is paired with one removal.
			vrInteractiveItem = GetComponent<VRInteractiveItem>();
			vrInteractiveItem.OnClick += HandleClick;
		}

		private void HandleClick()
		{
			cylinderListController.PrevPage();
		}

		private void OnDisable()
		{
			vrInteractiveItem.OnClick -= HandleClick;
			vrInteractiveItem = null;
		}
	}
}
