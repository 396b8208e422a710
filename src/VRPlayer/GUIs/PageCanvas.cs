/*
 * Builds and fills the grid of up to twelve menu items for one page of the cylinder list. Update
 * creates item objects for this page's data indices, queues those indices, then fills and shows
 * the items. The items stay visible and clickable only while this page is the current one. The
 * show, hide and edge-background methods act on the built items, and ReloadingItems destroys them
 * so the next Update rebuilds the page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;

using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
	public class PageCanvas : MonoBehaviour
	{
		private static readonly int COLUMN = 4;
		private static readonly int LINE = 3;
		/// <summary>
		/// There are twelve slots per page, so page p covers data indices p*12 to p*12+11.
		/// </summary>
		private static readonly int MAX_VIDEO_ITEM_COUNT = COLUMN * LINE;
		public PageInfo PageInfo { get; set; }

		/// <summary>
		/// Holds global data indices whose items were just created and still need content; the same
		/// Update drains it.
		/// </summary>
		private Queue<int> pendingUpdateItems = new Queue<int>();
		private List<MainMenuBaseItem> mainMenuItems = new List<MainMenuBaseItem>();

		public MainMenuVideoItem videoItemPrefab;
		public MainMenuFolderItem folderItemPrefab;

		private void Update()
		{
			if (PageInfo == null)
			{
				return;
			}

			// Creation resumes after the slots already built. On page 2 with 30 items in total and
			// none built, the loop creates slots 0 to 5 for indices 24 to 29.
			int validItemsCount = mainMenuItems.Count;
			int itemDataIndex = PageInfo.Page * MAX_VIDEO_ITEM_COUNT + validItemsCount;

			for (; validItemsCount < MAX_VIDEO_ITEM_COUNT
			       && itemDataIndex < PageInfo.Page * MAX_VIDEO_ITEM_COUNT + MAX_VIDEO_ITEM_COUNT
			       && itemDataIndex < VideoSourceWrapper.Instance.CurrentItemCount(); itemDataIndex++, validItemsCount++)
			{
				if (GetMainMenuItemAtIndex(validItemsCount) == null)
				{
					InstantiateItemAtIndex(validItemsCount);
					pendingUpdateItems.Enqueue(itemDataIndex);
				}
			}

			bool isCurrentPageShow = PageInfo.Page == PageInfo.ListInfo.CurrentPage;
			while (pendingUpdateItems.Count > 0)
			{
				int videoIndex = pendingUpdateItems.Dequeue();
				// Maps a global index back to its slot, so index 27 on page 2 goes to slot 3.
				int inerItemIndex = videoIndex % MAX_VIDEO_ITEM_COUNT;
				// Only items that are still inactive get content, so an index whose item is
				// already shown is dropped.
				if (!mainMenuItems[inerItemIndex].gameObject.activeSelf)
				{
					UpdateItemWithContentAtIndex(inerItemIndex, videoIndex);
					mainMenuItems[inerItemIndex].gameObject.SetActive(isCurrentPageShow);
				}
			}

			foreach (MainMenuBaseItem item in mainMenuItems)
			{
				if (item.BoxCollider != null)
				{
					// Colliders are off on other pages and while the list is pre-rotating, so
					// those items can't be gazed at or clicked.
					item.BoxCollider.enabled = isCurrentPageShow && !PageInfo.ListInfo.IsPreRotating;
				}
			}
		}

		public void ShowPrePrevBackground()
		{
			for (int index = 0; index < mainMenuItems.Count; index++)
			{
				// These are the slots whose index mod 4 is 3.
				if (index == 3 || index == 7 || index == 11)
				{
					mainMenuItems[index].ShowPrePrevBackground();
				}
			}
		}

		public void HidePrePrevBackground(bool isDelay)
		{
			for (int index = 0; index < mainMenuItems.Count; index++)
			{
				if (index == 3 || index == 7 || index == 11)
				{
					mainMenuItems[index].HidePrePrevBackground(isDelay);
				}
			}
		}

		public void ShowPreNextBackground()
		{
			for (int index = 0; index < mainMenuItems.Count; index++)
			{
				// These are the slots whose index mod 4 is 0, the counterpart of the previous-page
				// set.
				if (index == 0 || index == 4 || index == 8)
				{
					mainMenuItems[index].ShowPreNextBackground();
				}
			}
		}

		public void HidePreNextBackground(bool isDelay)
		{
			for (int index = 0; index < mainMenuItems.Count; index++)
			{
				if (index == 0 || index == 4 || index == 8)
				{
					mainMenuItems[index].HidePreNextBackground(isDelay);
				}
			}
		}
		
		public void ShowAllItems()
		{
			// The items a HideAllItems still waits on stay shown.
			StopAllCoroutines();
			foreach (MainMenuBaseItem menuItem in mainMenuItems)
			{
				menuItem.gameObject.SetActive(true);
			}
		}

		public void HideAllItems()
		{
			// Titles of video and folder items are hidden at once, even on items whose own hiding
			// waits for a fade-out.
			foreach (MainMenuBaseItem menuItem in mainMenuItems)
			{
				if (menuItem is MainMenuVideoItem)
				{
					((MainMenuVideoItem)menuItem).nameTitle.gameObject.SetActive(false);
				}
				if (menuItem is MainMenuFolderItem)
				{
					((MainMenuFolderItem)menuItem).nameTitle.gameObject.SetActive(false);
				}
			}

			foreach (MainMenuBaseItem menuItem in mainMenuItems)
			{
				if (menuItem.IsFadeOuting)
				{
					// An item still fading out is hidden only after its fade ends, by the
					// coroutine below.
					StartCoroutine(DelayHideItem(menuItem));
				}
				else
				{
					menuItem.gameObject.SetActive(false);
				}
			}
		}

		private IEnumerator DelayHideItem(MainMenuBaseItem mainMenuBaseItem)
		{
			while (mainMenuBaseItem.IsFadeOuting)
			{
				yield return null;
			}
			mainMenuBaseItem.gameObject.SetActive(false);
		}
		
		private void InstantiateItemAtIndex(int index)
		{
			// Pads the list with nulls so the slot index is valid before it is filled.
			while (index >= mainMenuItems.Count)
			{
				mainMenuItems.Add(null);
			}

			if (mainMenuItems[index] == null)
			{
				MainMenuBaseItem menuItem = null;
				// Folder items are used only in folder style at the top level, with no folder
				// entered; otherwise the slot holds a video item.
				if (VideoSourceWrapper.Instance.IsFolderStyle() && VideoSourceWrapper.Instance.GetCurrentFolder() == null)
				{
					if (folderItemPrefab == null)
					{
						throw new MissingComponentException("Folder Item Prefab not attached!");
					}

					menuItem = Instantiate(folderItemPrefab);
					menuItem.gameObject.transform.SetParent(this.gameObject.transform);
				}
				else
				{
					if (videoItemPrefab == null)
					{
						throw new MissingComponentException("Video Item Prefab not attached!");
					}

					menuItem = Instantiate(videoItemPrefab);
					menuItem.gameObject.transform.SetParent(this.gameObject.transform);
				}
				menuItem.gameObject.transform.localPosition = PageInfo.ItemTransform.PositionItems[index];
				menuItem.gameObject.transform.localRotation = PageInfo.ItemTransform.RotationItems[index];

				// Each axis becomes COFFEICIENT times the prefab scale plus SCALE_OFFSET, and the
				// popup script takes the resulting x as its base scale.
				Vector3 scaleVector = CylinderListController.COFFEICIENT * menuItem.gameObject.transform.localScale;
				menuItem.gameObject.transform.localScale = new Vector3(scaleVector.x + CylinderListController.SCALE_OFFSET,
					scaleVector.y + CylinderListController.SCALE_OFFSET, scaleVector.z + CylinderListController.SCALE_OFFSET);

				ItemPopupScript popScript = menuItem.gameObject.GetComponent<ItemPopupScript>();
				popScript.originScale = menuItem.gameObject.transform.localScale.x;
				popScript.enabled = true;
				// New items start hidden, and Update's queue later gives them content and shows
				// them.
				menuItem.gameObject.SetActive(false);

				mainMenuItems[index] = menuItem;
			}
		}

		public void ReloadingItems()
		{
			foreach (MainMenuBaseItem mainMenuItem in mainMenuItems)
			{
				if (mainMenuItem is MainMenuVideoItem)
				{
					MainMenuVideoItem videoItem = (MainMenuVideoItem)mainMenuItem;
					// Thumbnail updates are stopped before the object is destroyed.
					videoItem.StopUpdateThumbnail();
				}
				if (mainMenuItem != null && mainMenuItem.gameObject != null)
				{
					Destroy(mainMenuItem.gameObject);
				}
			}
			// With both collections empty, the next Update rebuilds every slot starting from slot
			// 0.
			mainMenuItems.Clear();
			pendingUpdateItems.Clear();
		}
		
		private void UpdateItemWithContentAtIndex(int innerItemIndex, int outerDataIndex)
		{
			MainMenuBaseItem menuItem = GetMainMenuItemAtIndex(innerItemIndex);
			// The branch follows the kind of item that was built, not the current browse style.
			if (menuItem is MainMenuFolderItem)
			{
				MainMenuFolderItem videoFolderItem = (MainMenuFolderItem)menuItem;
				VideoFolder videoFolder = GetFolderAtIndex(outerDataIndex);
				
				videoFolderItem.PopupPosition = PageInfo.ItemTransform.PopupPositionItems[innerItemIndex];
				videoFolderItem.SetVideoFolder(videoFolder);
			}
			else
			{
				MainMenuVideoItem videoItem = (MainMenuVideoItem)menuItem;
				BaseVideoMedia videoItemMedia = GetVideoAtIndex(outerDataIndex);
				
				videoItem.SetMediaVideo(videoItemMedia);
				videoItem.PopupPosition = PageInfo.ItemTransform.PopupPositionItems[innerItemIndex];
				videoItem.SetMediaVideoIndex(outerDataIndex);
			}
		}

		private VideoFolder GetFolderAtIndex(int index)
		{
			return VideoSourceWrapper.Instance.GetVideoFolderList()[index];
		}

		private BaseVideoMedia GetVideoAtIndex(int index)
		{
			// Featured videos come from the sample data service, and every other category comes
			// from the current media list.
			if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.FEATURED_VIDEO)
			{
				return VideoSourceWrapper.Instance.SampleDataService.GetFeaturedVideoAtIndex(index);
			}
			return VideoSourceWrapper.Instance.GetVideoMediaList()[index];
		}
		
		private MainMenuBaseItem GetMainMenuItemAtIndex(int index)
		{
			return (index < mainMenuItems.Count) ? mainMenuItems[index] : null;
		}
	}
}
