/*
 * One selectable row in the subtitle or track list. Each frame it slides its text while gazed at
 * and picks a target alpha: highlight when the video's current subtitle or audio track ends with
 * this row's Name, normal otherwise. It then eases the CanvasGroup alpha toward that target. A
 * click writes Name to the current video's subtitle or audio track; for tracks it also selects by
 * index and shows a toast. It then restores the controller UI and closes the panel. The list
 * builder sets the controller, panel, mode and index before the row's first frame.
 */
namespace VRPlayer.GUIs
{
	using MedaiPlayer;
	using PluginUtils;
	using i18n;
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using VRStandardAssets.Utils;

	[RequireComponent(typeof(VRVideoGUIInteractiveItem), typeof(CanvasGroup))]
	public class ExtendListItem : MonoBehaviour
	{
		private const float ITEM_ALPAH_CHANGE_SPEED = 4.0f;
		private const float ITEM_SHOW_UP_SPEED = 16.0f;
		private const float ITEM_HIDE_DISTANCE = 0.5f;
		private const float MARQUEEN_SPEED = 0.06f;
		private const float ALPHA_HIDE = 0;
		private const float ALPHA_SHOW = 0.5f;
		private const float ALPHA_HIGHLIGHT = 1.0f;
		private const float PANEL_WIDTH = 100;
		private const float ITEM_ORIGION_POSITION_X = 0;

		public Text nameText;

		private float m_ExpectedAlpha = ALPHA_SHOW;
		private float m_ExpectedZ;
		private float m_TextWidth;
		private VRVideoGUIInteractiveItem m_VRInteractiveItem;
		private CanvasGroup m_CanvasGroup;
		private VideoPlayController m_VideoPlayController;
		private GameObject extendPanel;
		private ExtendCanvas.ExtendModel currentExtendModel;
		private int trackIndex;

		/// <summary>
		/// Slide distance is the amount by which the measured text width exceeds 100, divided by
		/// 200. Example: width 260 gives 0.8; anything narrower than 100 gives 0 and no sliding.
		/// </summary>
		private float MARQUEEN_OFFSET
		{
			get
			{
				float offset = m_TextWidth - PANEL_WIDTH < 0 ? 0 : m_TextWidth - PANEL_WIDTH;
				return offset / 200;
			}
		}
		public string Name { get; set; }

		private void Awake()
		{
			if (nameText == null)
			{
				throw new MissingComponentException("FileNameText not attached!");
			}

			m_CanvasGroup = GetComponent<CanvasGroup>();
		}

		private void Start()
		{
			// Name is copied to the label only here, so it must be set before the row's first
			// frame.
			nameText.text = Name;
		}

		private void OnEnable()
		{
			m_VRInteractiveItem = GetComponent<VRVideoGUIInteractiveItem>();
			m_VRInteractiveItem.OnClick += HandleClick;
		}
		
		private void OnDisable()
		{
			m_VRInteractiveItem.OnClick -= HandleClick;
		}

		public void SetVideoPlayController(VideoPlayController controller)
		{
			m_VideoPlayController = controller;
		}

		public void SetExtendPanel(GameObject panel)
		{
			extendPanel = panel;
		}

		public void FadeIn()
		{
			m_ExpectedAlpha = ALPHA_SHOW;
			gameObject.SetActive(true);
		}

		public void FadeOut()
		{
			m_ExpectedAlpha = ALPHA_HIDE;
			gameObject.SetActive(false);
		}

		private void Update()
		{
			if (m_VRInteractiveItem != null && m_VRInteractiveItem.IsOver)
			{
				// Gazing keeps the controller UI active and slides the text left; once gaze
				// leaves, the text snaps back to x = 0.
				VideoControllerUIStateWrapper.Instance.ActivateUIInteractive();
				Marquee();
			}
			else
			{
				Vector3 originNamePosition = nameText.gameObject.transform.localPosition;
				if (Mathf.Abs(originNamePosition.x) > Mathf.Epsilon)
				{
					originNamePosition.x = 0;
					nameText.gameObject.transform.localPosition = originNamePosition;
				}
			}

			if (Name != null && m_VideoPlayController != null && m_VideoPlayController.CurrentVideo != null)
			{
				if (currentExtendModel == ExtendCanvas.ExtendModel.SUBTITLE)
				{
					if (m_VideoPlayController.CurrentVideo.CurrentSubtitle != null)
					{
						string currentVideoSubtitle =
							Uri.UnescapeDataString(m_VideoPlayController.CurrentVideo.CurrentSubtitle);
						// Ordinal suffix match, so a current value with a leading path still
						// highlights the row; "subs/en.srt" highlights a row named "en.srt". When
						// the current value is null, the previous target is kept.
						if (currentVideoSubtitle.EndsWith(Name, StringComparison.Ordinal))
						{
							m_ExpectedAlpha = ALPHA_HIGHLIGHT;
						}
						else
						{
							m_ExpectedAlpha = ALPHA_SHOW;
						}
					}
				}
				else
				{
					if (m_VideoPlayController.CurrentVideo.CurrentAudioTrack != null)
					{
						string currentAudioTrack =
							Uri.UnescapeDataString(m_VideoPlayController.CurrentVideo.CurrentAudioTrack);
						if (currentAudioTrack.EndsWith(Name, StringComparison.Ordinal))
						{
							m_ExpectedAlpha = ALPHA_HIGHLIGHT;
						}
						else
						{
							m_ExpectedAlpha = ALPHA_SHOW;
						}
					}
				}
			}
			else
			{
				m_ExpectedAlpha = ALPHA_SHOW;
			}

			ClampToExpectedAlpha(m_ExpectedAlpha);
		}

		/// <summary>
		/// Moves alpha toward the target at 4 units per second and snaps once it crosses; going
		/// from 0.5 to 1.0 takes about 0.125 s.
		/// </summary>
		private void ClampToExpectedAlpha(float alpha)
		{
			if (Math.Abs(m_CanvasGroup.alpha - alpha) > Mathf.Epsilon)
			{
				if (m_CanvasGroup.alpha > alpha)
				{
					m_CanvasGroup.alpha -= ITEM_ALPAH_CHANGE_SPEED * Time.deltaTime;
					if (m_CanvasGroup.alpha <= alpha)
					{
						m_CanvasGroup.alpha = alpha;
					}
				}
				else if (m_CanvasGroup.alpha < alpha)
				{
					m_CanvasGroup.alpha += ITEM_ALPAH_CHANGE_SPEED * Time.deltaTime;
					if (m_CanvasGroup.alpha >= alpha)
					{
						m_CanvasGroup.alpha = alpha;
					}
				}
			}
		}

		private void OnGUI()
		{
			// Width comes from the IMGUI label style rather than the Text component's font, and
			// Marquee relies on it.
			m_TextWidth = GUI.skin.label.CalcSize(new GUIContent(Name)).x;
		}

		private void Marquee()
		{
			Vector3 originNamePosition = nameText.gameObject.transform.localPosition;
			// Moves left at 0.06 units per second until x passes -MARQUEEN_OFFSET, possibly by up
			// to one frame's step.
			if (originNamePosition.x > -MARQUEEN_OFFSET)
			{
				originNamePosition.x -= MARQUEEN_SPEED * Time.deltaTime;
				nameText.gameObject.transform.localPosition = originNamePosition;
			}
		}

		private void HandleClick()
		{
			// Subtitles are chosen by Name alone; tracks also pass trackIndex to the controller.
			if (currentExtendModel == ExtendCanvas.ExtendModel.SUBTITLE)
			{
				m_VideoPlayController.CurrentVideo.CurrentSubtitle = Name;
			}
			else
			{
				m_VideoPlayController.CurrentVideo.CurrentAudioTrack = Name;
				m_VideoPlayController.selectTrack(trackIndex);
				ToastUtils.Instance.ShowToast(Translation.GetLanguage("AUDIO_TRACK_LOAD_SUCCESS"));
			}
			m_VideoPlayController.ActivateControllerUI(true);

			// The panel may be unset here, in which case only the controller UI is restored.
			if (extendPanel != null)
			{
				extendPanel.SetActive(false);
			}
		}

		public void SetCurrentExtendModel(ExtendCanvas.ExtendModel extendModel)
		{
			this.currentExtendModel = extendModel;
		}

		public void SetTrackIndex(int trackIndex) {
			this.trackIndex = trackIndex;
		}
	}
}
