/*
 * Shows and hides the hint icons around the player's gaze controls each frame. When the full
 * controller UI is active, the hide icon and the recenter and setting images are shown and the
 * show icon is hidden. Otherwise, while the gaze is over this object, the trigger button, or the
 * recenter, setting, novice-help or lock-mode item, the show, recenter and setting images become
 * opaque and the hide icon clear. Once the gaze leaves them all, the show icon fades out, and the
 * other images are hidden along with the novice-help and lock-mode objects.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRPlayer.Utils;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{

	public class VideoHintButton : MonoBehaviour
	{
		const float ICON_TARGET_ALPHA = 1f;
		const float ICON_ALPHA_CHANGE_SPEED = 0.1f;

		public VideoContainer videoContainer;
		public VideoPlayController videoController;
		public GameObject uiHolder;

		public VideoPlayScene videoPlayScene;

		public RawImage hintShowUIIcon;
		public RawImage hintHideUIIcon;

		public VideoUITriggerButton triggerButton;
		public VRVideoGUIInteractiveItem recenterButton;
		public VRVideoGUIInteractiveItem settingButton;
		public VRVideoGUIInteractiveItem noviceHelpButton;
		public VRVideoGUIInteractiveItem lockModeButton;

		public RawImage recenterImage;
		public RawImage settingImage;

		public GameObject noviceHelp;

		public GameObject lockMode;


		/// <summary>
		/// Interactive item on this GameObject, fetched again in each OnEnable.
		/// </summary>
		private VRVideoGUIInteractiveItem vrInteractiveItem;

		private void Awake ()
		{

			if (noviceHelp == null) {
				throw new MissingComponentException ("Novice Help Button not attached!");
			}

			if (lockMode == null) {
				throw new MissingComponentException ("LockModeButton Button not attached!");
			}

			if (videoContainer == null) {
				throw new MissingComponentException ("VideoContainer not attached!");
			}

			if (videoController == null) {
				throw new MissingComponentException ("VideoPlayController not attached!");
			}

			if (videoPlayScene == null) {
				throw new MissingComponentException ("VideoPlayScene not attached!");
			}

			if (hintShowUIIcon == null) {
				throw new MissingComponentException ("Hint Show UI Icon not attached!");
			}
				
			if (hintHideUIIcon == null) {
				throw new MissingComponentException ("Hint Hide UI Icon not attached!");
			}

			if (uiHolder == null) {
				throw new MissingComponentException ("UI Holder not attached!");
			}

			if (triggerButton == null) {
				throw new MissingComponentException ("triggerButton not attached!");
			}

			if (recenterImage == null) {
				throw new MissingComponentException ("RecenterButton not attached!");
			}

			if (recenterButton == null) {
				throw new MissingComponentException ("RecenterButton not attached!");
			}

			if (settingImage == null) {
				throw new MissingComponentException ("SettingImage not attached!");
			}
		}

		/// <summary>
		/// Replaces the inspector values of settingButton, noviceHelpButton and lockModeButton with
		/// the VRVideoGUIInteractiveItem on the setting image, novice-help and lock-mode objects,
		/// so those objects must carry one before Update reads them.
		/// </summary>
		private void Start ()
		{
			settingButton = settingImage.gameObject.GetComponent<VRVideoGUIInteractiveItem> ();
			noviceHelpButton = noviceHelp.GetComponent<VRVideoGUIInteractiveItem> ();
			lockModeButton = lockMode.GetComponent<VRVideoGUIInteractiveItem> ();
		}

		private void OnEnable ()
		{
			vrInteractiveItem = GetComponent<VRVideoGUIInteractiveItem> ();
		}

		private void OnDisable ()
		{
		}

		private void Update ()
		{
			// The active controller UI takes priority: the return skips the hover checks, so the
			// novice-help and lock-mode objects are left as they are.
			if (videoController.IsControllerUIActive ()) {
				if (hintShowUIIcon.color.a > 0) {
					UIUtils.SetRawImageAlpha (hintShowUIIcon, 0);
				}

				if (hintHideUIIcon.color.a < 1) {
					UIUtils.SetRawImageAlpha (hintHideUIIcon, 1);
				}

				if (recenterImage.color.a < 1) {
					UIUtils.SetRawImageAlpha (recenterImage, 1);
				}

				if (settingImage.color.a < 1) {
					UIUtils.SetRawImageAlpha (settingImage, 1);
				}

				return;
			}

			// Any one of the six hovered items keeps the hint cluster visible, so moving the gaze
			// from one to another does not hide it.
			if (vrInteractiveItem.IsOver || triggerButton.GetVRInteractiveItem.IsOver
			    || recenterButton.IsOver || settingButton.IsOver || noviceHelpButton.IsOver || lockModeButton.IsOver) {

				if (settingImage.color.a < 1) {
					UIUtils.SetRawImageAlpha (settingImage, 1);
				}

				if (recenterImage.color.a < 1) {
					UIUtils.SetRawImageAlpha (recenterImage, 1);
				}

				if (hintShowUIIcon.color.a < 1) {
					UIUtils.SetRawImageAlpha (hintShowUIIcon, 1);
				}

				if (hintHideUIIcon.color.a >= 0) {
					UIUtils.SetRawImageAlpha (hintHideUIIcon, 0);
				}
			} else {
				// Only the show icon fades, passing -0.1 per frame to ChangeRawImageAlpha; the
				// other images drop to zero at once.
				if (hintShowUIIcon.color.a > 0) {
					UIUtils.ChangeRawImageAlpha (hintShowUIIcon, -ICON_ALPHA_CHANGE_SPEED);
				}

				if (hintHideUIIcon.color.a > 0) {
					UIUtils.SetRawImageAlpha (hintHideUIIcon, 0);
				}

				if (recenterImage.color.a > 0) {
					UIUtils.SetRawImageAlpha (recenterImage, 0);
				}

				if (settingImage.color.a > 0) {
					UIUtils.SetRawImageAlpha (settingImage, 0);
				}

				// Repeated every frame while nothing is hovered.
				lockMode.SetActive (false);
				noviceHelp.SetActive (false);
			}

		}
	}
}
