/*
 * Builds and scrolls a vertical list of subtitle or audio-track choices for the current video.
 * ReloadingItems must be called to create the list; until then, Update returns at once. Each frame
 * Update adds at most one item from the current video's Subtitles or AudioTracks and scrolls the
 * canvas from the camera's pitch. It then clamps the offset, moves the scrollbar, and toggles only
 * the items that entered or left a window of up to five visible rows. The rows receive the
 * controller, panel, mode and track index from here and handle selection themselves.
 */
namespace VRPlayer.GUIs
{
	using MedaiPlayer;
	using DataModels;
	using i18n;
	using Scenes;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;

	public class ExtendCanvas : MonoBehaviour
	{
		public enum ExtendModel
		{
			SUBTITLE,
			TRACK
		}

		/// <summary>
		/// Pitch in degrees inside which the list stays still.
		/// </summary>
		private const float MENU_STATIC_THRESHOLD = 1.0f;
		private const float MENU_SCROLL_SPEED_UNIT = 0.002f;
		private const float MENU_SCROLL_SPEED_MAX = 0.5f;
		private const float ITEM_GAP = 0.05f;
		private const float ITEM_CONTENT_HEIGHT = 0.05f;
		private const float ITEM_FULL_HEIGHT = ITEM_CONTENT_HEIGHT + ITEM_GAP;

		public VideoPlayScene videoPlayScene;
		public VideoPlayController videoPlayController;

		public CanvasGroup scrollCanvasGroup;
		public Image scrollbarImage;
		public ExtendListItem listItemPrefab;
		public GameObject extendPanel;

		private List<ExtendListItem> itemList;
		private int m_NewLowerIndex;
		private int m_NewUpperIndex;
		/// <summary>
		/// The value -1 means no window has been applied yet, so rows created before the first
		/// range update start hidden and are faded in by Update.
		/// </summary>
		private int m_OldLowerIndex = -1;
		private int m_OldUpperIndex = -1;
		private float m_ScrollOffset;
		private Vector3 ORIGIN_ITEM_POSITION = new Vector3(0, 0.14f, 0);
		private Vector3 ORIGIN_CANVAS_POSITION = new Vector3(-0, 0, 0);
		private float SCROLLBAR_WIDTH = 0.02f;
		private float SCROLLBAR_HEIGHT = 0.25f;
		private int MAX_SHOW_NUM = 5;

		public ExtendModel CurrentExtendModel { get; set; }

		/// <summary>
		/// Never less than MAX_SHOW_NUM, so with three items the window still spans indices 0 to 4
		/// and MAX_OFFSET is 0. Example: 8 items give MAX_NUM 8 and MAX_OFFSET (8 - 5) * 0.05 =
		/// 0.15.
		/// </summary>
		private int MAX_NUM
		{
			get
			{
				if (itemList.Count <= MAX_SHOW_NUM)
				{
					return MAX_SHOW_NUM;
				}
				return itemList.Count;
			}
		}
		private float MAX_OFFSET
		{
			get
			{
				return (MAX_NUM - MAX_SHOW_NUM) * ITEM_GAP;
			}
		}

		private BaseVideoMedia CurrentVideo
		{
			get
			{
				return videoPlayController.CurrentVideo;
			}
		}

		/// <summary>
		/// The thumb shrinks as items are added. Example: 8 items give 0.25 / (8 / 4) = 0.125. Five
		/// or fewer items give 0, and the bar is hidden.
		/// </summary>
		private float ScrollbarImageHeight
		{
			get
			{
				return itemList.Count <= MAX_SHOW_NUM ? 0.0f : SCROLLBAR_HEIGHT / ((itemList.Count / (MAX_SHOW_NUM - 1.0f)));
			}
		}

		private bool ShouldShowScrollbar()
		{
			return itemList.Count > MAX_SHOW_NUM;
		}

		private void SetScrollbarByMenuCanvas()
		{
			if (ShouldShowScrollbar()) {
				if (!scrollCanvasGroup.gameObject.activeSelf) {
					scrollCanvasGroup.gameObject.SetActive (true);
				}
				scrollbarImage.rectTransform.sizeDelta = new Vector2 (SCROLLBAR_WIDTH, ScrollbarImageHeight);
				float localScrollbarHeight = SCROLLBAR_HEIGHT - ScrollbarImageHeight;
				// Scrolled fraction of the full range times the free track length. Example: with 8
				// items and offset 0.075, 0.125 * 0.075 / 0.15 = 0.0625. The divisor equals
				// MAX_OFFSET whenever the bar is shown, so it is not zero here.
				float windowOffset = localScrollbarHeight * (m_ScrollOffset / ((itemList.Count - MAX_SHOW_NUM) * ITEM_GAP));
				scrollbarImage.transform.localPosition = new Vector3 (-0.015f, -windowOffset + 0.125f, 0);
			} else {
				if (scrollCanvasGroup.gameObject.activeSelf)
				{
					scrollCanvasGroup.gameObject.SetActive(false);
				}
			}
		}

		private void Awake()
		{
			if (listItemPrefab == null)
			{
				throw new MissingComponentException("ListItemPrefab not attached!");
			}

			if (videoPlayScene == null)
			{
				throw new MissingComponentException("VideoPlayScene not attached!");
			}

			if (videoPlayController == null)
			{
				throw new MissingComponentException("VideoPlayController not attached!");
			}

			if (scrollCanvasGroup == null)
			{
				throw new MissingComponentException("ScrollCanvasGroup not attached!");
			}

			if (scrollbarImage == null)
			{
				throw new MissingComponentException("ScrollbarImage not attached!");
			}

			if (extendPanel == null)
			{
				throw new MissingComponentException("ExtendPanel not attached!");
			}
		}
		
		private void Update()
		{
			if (itemList == null)
			{
				return;
			}

			// Rows are appended one per frame, and the next source index is itemList.Count, which
			// keeps row order identical to the source list.
			if (CurrentExtendModel == ExtendModel.SUBTITLE)
			{
				if (CurrentVideo.Subtitles != null && itemList.Count < CurrentVideo.Subtitles.Count)
				{
					string showName = CurrentVideo.Subtitles[itemList.Count];
					InitListItemAtIndex(showName, itemList.Count);
				}
			}
			else
			{
				if (CurrentVideo.AudioTracks != null && itemList.Count < CurrentVideo.AudioTracks.Length)
				{
					TrackItem track = CurrentVideo.AudioTracks[itemList.Count];
					InitTrackListItemAtIndex(track.InfoInline, track.Index, itemList.Count);
				}
			}
			
			float computedDelta = ComputeMenuScrollSpeed();
			// The pitch speed is scaled by frame time and a factor of 90, then clamped so the list
			// stays between its top and its last page.
			m_ScrollOffset += computedDelta * Time.deltaTime * 90;

			if (m_ScrollOffset < 0)
			{
				m_ScrollOffset = 0;
			}

			if (m_ScrollOffset > MAX_OFFSET)
			{
				m_ScrollOffset = MAX_OFFSET;
			}

			transform.localPosition =
				new Vector3(ORIGIN_CANVAS_POSITION.x, m_ScrollOffset + ORIGIN_CANVAS_POSITION.y, ORIGIN_CANVAS_POSITION.z);
			
			SetScrollbarByMenuCanvas();

			GetNewRange();
			// Row visibility is only touched when the window actually changes.
			if (m_OldLowerIndex == m_NewLowerIndex && m_OldUpperIndex == m_NewUpperIndex)
			{
				return;
			}

			// Rows inside both windows or outside both keep their state; only rows crossing an
			// edge are faded.
			for (int i = 0; i < itemList.Count; ++i)
			{
				bool oldInRange = (m_OldLowerIndex <= i) && (i <= m_OldUpperIndex);
				bool newInRange = (m_NewLowerIndex <= i) && (i <= m_NewUpperIndex);

				if (oldInRange && newInRange)
				{
					continue;
				}
				if (!oldInRange && !newInRange)
				{
					continue;
				}

				if (oldInRange && !newInRange)
				{
					itemList[i].FadeOut();
				}
				else
				{
					itemList[i].FadeIn();
				}
			}

			m_OldLowerIndex = m_NewLowerIndex;
			m_OldUpperIndex = m_NewUpperIndex;
		}

		/// <summary>
		/// Turns camera pitch into a signed scroll speed. Angles above 180 are folded to 360 - x
		/// and marked negative. Example: x = 351 gives 9 degrees and -(9 - 1) * 0.002 = -0.016,
		/// while x = 20 gives 0.038. The magnitude is capped at 0.5, and positive pitch moves the
		/// window toward later rows.
		/// </summary>
		private float ComputeMenuScrollSpeed()
		{
			float degree = videoPlayScene.UsedCamera.transform.eulerAngles.x;
			bool negative = false;
			if (degree > 180)
			{
				negative = true;
				degree = 360 - degree;
			}

			if (degree < 0)
			{
				if (Math.Abs(degree) < 180)
				{
					negative = true;
					degree = -degree;
				}
				else
				{
					degree = 360 + degree;
				}
			}

			if (degree < MENU_STATIC_THRESHOLD)
			{
				return 0;
			}

			float delta = (degree - MENU_STATIC_THRESHOLD) * MENU_SCROLL_SPEED_UNIT;
			if (delta > MENU_SCROLL_SPEED_MAX)
			{
				delta = MENU_SCROLL_SPEED_MAX;
			}

			if (negative)
			{
				delta = -delta;
			}

			return delta;
		}

		private void GetNewRange()
		{
			// The offset divided by the row step is rounded up, so a partly passed row drops out.
			// Example: offset 0.06 gives ceil(1.18) = 2, and the upper index is min(MAX_NUM - 1,
			// 6).
			m_NewLowerIndex = (int) Math.Ceiling(m_ScrollOffset / (double) 0.051f);
			m_NewUpperIndex = Math.Min(MAX_NUM - 1, m_NewLowerIndex + MAX_SHOW_NUM - 1);
		}

		/// <summary>
		/// Destroys the existing rows and starts an empty list for Update to refill; the scroll
		/// offset and the applied window are kept.
		/// </summary>
		public void ReloadingItems()
		{
			if (itemList != null)
			{
				foreach (ExtendListItem item in itemList)
				{
					Destroy(item.gameObject);
				}
			}
			itemList = new List<ExtendListItem>();
		}

		/// <summary>
		/// Subtitle rows pass -1 as trackIndex. Parenting with worldPositionStays false makes the
		/// computed position relative to this canvas.
		/// </summary>
		private void InitTrackListItemAtIndex(string showName, int trackIndex, int computeItemPositionIndex)
		{
			ExtendListItem listItem = Instantiate(listItemPrefab);
			listItem.Name = Uri.UnescapeDataString(showName);
			listItem.SetCurrentExtendModel(CurrentExtendModel);
			listItem.SetVideoPlayController(videoPlayController);
			listItem.SetExtendPanel(extendPanel);
			listItem.SetTrackIndex(trackIndex);
			listItem.gameObject.transform.SetParent(gameObject.transform, false);
			listItem.gameObject.transform.localPosition = ComputeItemPosition(computeItemPositionIndex);
			// Shown only inside the window already applied; Update toggles it when the window moves.
			listItem.gameObject.SetActive(m_OldLowerIndex <= computeItemPositionIndex && computeItemPositionIndex <= m_OldUpperIndex);
			itemList.Add(listItem);
		}

		private void InitListItemAtIndex(string showName, int computeItemPositionIndex)
		{
			InitTrackListItemAtIndex(showName, -1, computeItemPositionIndex);
		}

		private Vector3 ComputeItemPosition(int index)
		{
			float x = ORIGIN_ITEM_POSITION.x;
			// Each row sits ITEM_GAP below the one before it, starting at y 0.14; for example,
			// index 3 gives 0.14 - 0.15 = -0.01.
			float y = ORIGIN_ITEM_POSITION.y - index * ITEM_GAP;
			float z = ORIGIN_ITEM_POSITION.z;
			
			return new Vector3(x, y, z);
		}

	}
}
