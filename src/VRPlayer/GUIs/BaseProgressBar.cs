using UnityEngine;
using UnityEngine.UI;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
	/// <summary>
	/// Base of the player's bars. A click turns the gaze point on the bar into a progress, 0 at the
	/// left point and 1 at the right end, and hands it to ProcessClick. Subclasses have their own
	/// Awake and Update, so this class uses only Start, OnEnable and OnDisable.
	/// </summary>
	[RequireComponent(typeof(VRVideoGUIInteractiveItem))]
	public abstract class BaseProgressBar : MonoBehaviour
	{
		// The bar's length in world units, from the left point to the right end.
		protected const float PROGRESS_BAR_LENGTH = 0.6f;

		public VideoPlayController videoController;
		public VideoPlayScene videoPlayScene;

		public Image progressBarImage;
		// Only the seek bar shows a hint fill, so it is not checked here.
		public Image progressBarHint;
		public GameObject progressBarLeftPoint;

		protected VRVideoGUIInteractiveItem vrInteractiveItem;

		private void Start ()
		{
			if (videoController == null) {
				throw new MissingComponentException ("VideoPlayController not attached!");
			}

			if (videoPlayScene == null) {
				throw new MissingComponentException ("VideoPlayScene not attached!");
			}

			if (progressBarImage == null) {
				throw new MissingComponentException ("Progress Bar Image not attached!");
			}

			if (progressBarLeftPoint == null) {
				throw new MissingComponentException ("Progress Bar Left Point not attached!");
			}

			PostStart ();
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

		private void HandleClick ()
		{
			// The gaze point's distance from the left point along the bar, over the bar length;
			// a point left of the bar gives 0 and one past its end gives 1.
			Vector3 offset = videoPlayScene.UsedVREyeRaycaster.CurrentInteractibleLocation - progressBarLeftPoint.transform.position;
			float progress = Vector3.Dot (offset, progressBarImage.transform.right) / PROGRESS_BAR_LENGTH;
			ProcessClick (Mathf.Clamp01 (progress));
		}

		protected abstract void ProcessClick (float progress);

		// Called at the end of Start, once the fields are checked.
		protected virtual void PostStart ()
		{
		}
	}
}
