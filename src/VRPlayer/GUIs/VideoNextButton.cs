/*
 * Gaze button that moves the playlist one video forward or back, depending on forward, and plays
 * the newly chosen video; hovering keeps the controller UI interactive.
 */
using UnityEngine;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
	[RequireComponent(typeof(VRVideoGUIInteractiveItem))]
	public class VideoNextButton : MonoBehaviour
	{
		public VideoPlayController videoController;

		public VideoPlayScene videoPlayScene;

		public bool forward = true;

		private VRVideoGUIInteractiveItem vrInteractiveItem;

		private void Awake ()
		{

			if (videoController == null) {
				throw new MissingComponentException ("VideoPlayController not attached!");
			}

			if (videoPlayScene == null) {
				throw new MissingComponentException ("VideoPlayScene not attached!");
			}
		}

		private void Update ()
		{
			if (vrInteractiveItem.IsOver) {
				VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
			}
		}

		private void OnEnable ()
		{
			vrInteractiveItem = GetComponent<VRVideoGUIInteractiveItem> ();
			vrInteractiveItem.OnClick += HandleClick;
		}

		private void OnDisable ()
		{
			vrInteractiveItem.OnClick -= HandleClick;
		}

		/// <summary>
		/// The index is compared before and after the move. At either end of the list, where
		/// HasNextVideo or HasPreviousVideo fails, nothing is unloaded and the current video is not
		/// reloaded or restarted. Otherwise the controller stops and unloads before the index
		/// changes, then loads the new current video and plays it.
		/// </summary>
		private void HandleClick ()
		{
			int previousSourceIndex = VideoSourceWrapper.Instance.GetIndex ();
			if (forward && VideoSourceWrapper.Instance.HasNextVideo ()) {     
				videoController.UnLoadStop ();
				VideoSourceWrapper.Instance.ForwardVideo ();

				PluginUtils.Umeng.Event ("unity_next");
			} else if (forward == false && VideoSourceWrapper.Instance.HasPreviousVideo ()) {
				videoController.UnLoadStop ();
				VideoSourceWrapper.Instance.BackwardVideo ();

				PluginUtils.Umeng.Event ("unity_pre");
			}

			int currentSourceIndex = VideoSourceWrapper.Instance.GetIndex ();


			if (previousSourceIndex != currentSourceIndex) {
				videoController.UpdateCurrentVideo ();
				videoController.Play ();
			}

			// Runs even when the index did not change, so a click at the end of the list still
			// keeps the controls interactive.
			VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
		}
	}

}
