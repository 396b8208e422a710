/*
 * Gaze button that toggles playback and shows one of three icons. Its owner pushes state in
 * through Props: each new PropsType redraws the icons, and a click then pauses, resumes or
 * restarts the video based on the state last pushed.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;
using VRPlayer.Utils;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
	[RequireComponent(typeof(VRVideoGUIInteractiveItem))]
	public class VideoPlayButton : MonoBehaviour
	{
		/// <summary>
		/// Snapshot of player state pushed in by the owner; its fields are read at click time as
		/// well as at render time.
		/// </summary>
		public class PropsType
		{
			public VRPlayer.MedaiPlayer.PlayCtrl.PLAYER_STATE VideoCurrentState { get; set; }

			public bool IsPaused { get; set; }

			public bool IsEnded { get; set; }

			public PropsType (
				VRPlayer.MedaiPlayer.PlayCtrl.PLAYER_STATE videoCurrentState, bool isPaused, bool isEnded)
			{
				VideoCurrentState = videoCurrentState;
				IsPaused = isPaused;
				IsEnded = isEnded;
			}
		}

		public VideoPlayController videoController = null;
		public VideoPlayScene videoPlayScene = null;

		public RawImage pauseIcon;
		public RawImage playIcon;
		public RawImage replayIcon;

		private VRVideoGUIInteractiveItem m_VRInteractiveItem;


		private void Awake ()
		{
			if (videoController == null) {
				throw new MissingComponentException ("VideoPlayController not attached!");
			}

			if (videoPlayScene == null) {
				throw new MissingComponentException ("VideoPlayScene not attached!");
			}

			if (pauseIcon == null) {
				throw new MissingComponentException ("Pause Icon not attached!");
			}

			if (playIcon == null) {
				throw new MissingComponentException ("Play Icon not attached!");
			}

			if (replayIcon == null) {
				throw new MissingComponentException ("Replay Icon not attached!");
			}
		}

		private PropsType props;

		public PropsType Props {
			set {
				// Reference comparison, since PropsType defines no equality. Assigning the same
				// instance again, even after changing its fields, does not redraw, so pass a new
				// PropsType for each change.
				if (props == value) {
					return;
				}
				props = value;
				RenderUI ();
			}
		}

		/// <summary>
		/// Paused shows play, ended shows replay, and only a state that is neither shows pause; a
		/// PLAYING state with IsPaused and IsEnded both false shows just the pause icon.
		/// </summary>
		private void RenderUI ()
		{
			UIUtils.SetRawImageAlpha (playIcon, props.IsPaused ? 1.0f : 0.0f);
			UIUtils.SetRawImageAlpha (pauseIcon, !props.IsPaused && !props.IsEnded ? 1.0f : 0.0f);
			UIUtils.SetRawImageAlpha (replayIcon, props.IsEnded ? 1.0f : 0.0f);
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
			// Clicks made while the controller UI is in transition are dropped entirely, including
			// the interactive refresh.
			if (videoController.IsControllerUITransition ()) {
				return;
			}

			SwitchPlayState ();
			VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
		}

		/// <summary>
		/// Acts on the last Props received, so Props must have been set before the first click;
		/// states other than PLAYING, PAUSED and END do nothing.
		/// </summary>
		private void SwitchPlayState ()
		{
			if (props.VideoCurrentState == VRPlayer.MedaiPlayer.PlayCtrl.PLAYER_STATE.PLAYING) {
				videoController.Pause ();

				PluginUtils.Umeng.Event ("unity_pause");

			} else if (props.VideoCurrentState == VRPlayer.MedaiPlayer.PlayCtrl.PLAYER_STATE.PAUSED) {
				videoController.Resume ();

				PluginUtils.Umeng.Event ("unity_play");
			} else if (props.VideoCurrentState == VRPlayer.MedaiPlayer.PlayCtrl.PLAYER_STATE.END) {
				videoController.Play ();

				PluginUtils.Umeng.Event ("unity_restart");
			}
		}
	}

}
