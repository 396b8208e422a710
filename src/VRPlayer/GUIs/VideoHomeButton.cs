/*
 * Returns to the main menu when its interactive item is clicked, fading the scene camera out over
 * one second and loading the menu once the fade finishes; hovering the button keeps the controller
 * UI interactive.
 */
using UnityEngine;
using VRPlayer.MedaiPlayer;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
	[RequireComponent(typeof(VRVideoGUIInteractiveItem))]
	public class VideoHomeButton : MonoBehaviour
	{
		const float CAMERA_FADE_DURATION = 1f;

		public VRPlayer.Scenes.VideoPlayScene videoPlayScene;

		private VRVideoGUIInteractiveItem m_VRInteractiveItem;


		private void Awake ()
		{
			if (videoPlayScene == null) {
				throw new MissingComponentException ("VideoPlayScene not attached!");
			}
		}

		private void Update ()
		{
			if (m_VRInteractiveItem.IsOver) {
				VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
			}
		}

		private void OnEnable ()
		{
			m_VRInteractiveItem = GetComponent<VRVideoGUIInteractiveItem> ();
			m_VRInteractiveItem.OnClick += HandleClick;
		}

		private void OnDisable ()
		{
			m_VRInteractiveItem.OnClick -= HandleClick;
		}

		private void HandleClick ()
		{
			// Subscribe before starting the fade so the completion event has a handler when it
			// fires.
			videoPlayScene.UsedCameraFade.OnFadeComplete += VRPlayer.Utils.SceneUtils.LoadMainMenu;
			videoPlayScene.UsedCameraFade.FadeOut (CAMERA_FADE_DURATION, false);
		}
	}
}
