/*
 * Progress bar for the playing video, driven by a PropsType that holds the player state, seek
 * position and duration in milliseconds. Each new Props value fills the bar, writes the current
 * and total times, and updates a hover hint whose fill follows the gaze point along the bar. A
 * click on the bar is handled through ProcessClick, which seeks to the matching time.
 */
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.MedaiPlayer;
using VRPlayer.Utils;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
	[RequireComponent(typeof(VRVideoGUIInteractiveItem))]
	public class VideoProgressBar : BaseProgressBar
	{
		protected const int MILLISECONDS_IN_SECOND = 1000;
		protected const float PROGRESS_BAR_HINT_ALPHA = 0.4f;
		protected const float PROGRESS_BAR_HINT_ALPHA_CHANGE_SPEED = 0.02f;

		public Text videoCurrentTime;
		public Text videoTotalTime;

		public class PropsType
		{
			public PlayCtrl.PLAYER_STATE VideoCurrentState { get; set; }

			public int SeekPosition { get; set; }

			public int VideoDuration { get; set; }

			public PropsType (PlayCtrl.PLAYER_STATE videoCurrentState, int seekPosition, int videoDuration)
			{
				VideoCurrentState = videoCurrentState;
				SeekPosition = seekPosition;
				VideoDuration = videoDuration;
			}
		}

		private void Awake ()
		{
			if (videoCurrentTime == null) {
				throw new MissingComponentException ("Video Current Time not attached!");
			}

			if (videoTotalTime == null) {
				throw new MissingComponentException ("Video Total Time not attached!");
			}
		}

		private PropsType props;

		public PropsType Props {
			set {
				// Compared by reference: RenderUI, and with it the hover hint, updates only when a
				// different PropsType instance is assigned.
				if (props == value) {
					return;
				}
				props = value;
				RenderUI ();
			}
		}

		private void RenderUI ()
		{
			// A zero duration (still preparing) shows no progress; the clamp caps values above 1.
			float progress = props.VideoDuration > 0 ? (float)props.SeekPosition / (float)props.VideoDuration : 0;

			if (progress > 1)
				progress = 1;
			progressBarImage.fillAmount = progress;
			SetVideoTime ();

			// Once playback reaches END, the video's LastWatched is cleared to 0.
			if (props.VideoCurrentState == PlayCtrl.PLAYER_STATE.END
			    && videoController.CurrentVideo.LastWatched != 0) {
				videoController.CurrentVideo.LastWatched = 0;
			}

			if (vrInteractiveItem.IsOver) {
				if (progressBarHint.color.a < PROGRESS_BAR_HINT_ALPHA) {
					UIUtils.ChangeImageAlpha (progressBarHint, PROGRESS_BAR_HINT_ALPHA_CHANGE_SPEED);
				}

				// The hint fill is the world distance from the bar's left point to the gaze hit
				// point, divided by PROGRESS_BAR_LENGTH: a hit half the bar length from the left
				// point gives a fill of 0.5.
				float progressBarCurrentTransnformLength = Vector3.Distance (progressBarLeftPoint.transform.position, videoPlayScene.UsedVREyeRaycaster.CurrentInteractibleLocation);
				progress = progressBarCurrentTransnformLength / PROGRESS_BAR_LENGTH;
				progressBarHint.fillAmount = progress;

				VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
			} else {
				if (progressBarHint.color.a > 0) {
					UIUtils.ChangeImageAlpha (progressBarHint, -PROGRESS_BAR_HINT_ALPHA_CHANGE_SPEED);
				}

				// The fill is cleared only after the fade-out reaches exactly zero alpha, so the
				// hint keeps its last fill while it fades.
				if (progressBarHint.fillAmount > 0) {
					if (progressBarHint.color.a == 0) {
						progressBarHint.fillAmount = 0;
					}
				}
			}

		}

		private void SetVideoTime ()
		{
			SetVideoTime (props.SeekPosition);
		}

		/// <summary>
		/// Milliseconds are divided by 1000 and truncated to whole seconds before formatting, so
		/// 125900 ms becomes 125 s.
		/// </summary>
		private void SetVideoTime (int millisecond)
		{
			videoCurrentTime.text = StringUtils.GetMinSecFromSeconds ((int)(millisecond / (float)MILLISECONDS_IN_SECOND));
			videoTotalTime.text = "/ " + StringUtils.GetMinSecFromSeconds ((int)((props.VideoDuration) / (float)MILLISECONDS_IN_SECOND));
		}


		/// <summary>
		/// progress is the clicked fraction of the bar; with a 200000 ms duration, 0.25 seeks to
		/// 50000 ms.
		/// </summary>
		protected override void ProcessClick (float progress)
		{
			float targetTime = props.VideoDuration * progress;
			videoController.SeekTo ((int)targetTime);

			VideoControllerUIStateWrapper.Instance.ActivateUIInteractive ();
			PluginUtils.Umeng.Event ("unity_progress_ajusts");
		}

		protected override void PostStart () {}
	}
}
