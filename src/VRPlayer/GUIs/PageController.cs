/*
 * Holds the page data types for a cylinder list and shows a "current/total" page label.
 * CenterController only checks at Awake that its previous-page and next-page objects are assigned;
 * PageItemTransform, PageInfo and ListInfo are plain containers. PageController derives the page
 * count from VideoSourceWrapper's current item count at 12 items per page. Its CurrentPage setter
 * stores the value plus one, so callers pass a zero-based index and reads give the one-based
 * number used by the label and the next/previous checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.GUIs
{
    public class CenterController : MonoBehaviour
    {
        public GameObject PrePage;
        public GameObject NextPage;

        void Awake()
        {
            if (PrePage == null)
            {
                throw new MissingComponentException("PrePage not attached!");
            }

            if (NextPage == null)
            {
                throw new MissingComponentException("NextPage not attached!");
            }
        }
    }

    public class PageItemTransform
    {
        public List<Vector3> PositionItems { get; set; }
        public List<Vector3> PopupPositionItems { get; set; }
        public List<Quaternion> RotationItems { get; set; }
    }

    public class PageInfo
    {
        public ListInfo ListInfo { get; set; }
        public int Page { get; set; }
        public bool IsPrepareTurnPage { get; set; }
        public PageItemTransform ItemTransform { get; set; }
    }

    public class ListInfo
    {
        public CylinderListController CylinderListController { get; set; }
        public Queue<PageCanvas> PageDeque = new Queue<PageCanvas>();
        public List<PageCanvas> PageCanvases = new List<PageCanvas>();
        public int Angle { get; set; }
        public bool IsInitialized { get; set; }
        public bool IsRotating { get; set; }
        public bool IsPreRotating { get; set; }
        public int CurrentPage { get; set; }
        public Transform ParentTransform { get; set; }
    }

	public class PageController : MonoBehaviour
	{
		private const int PAGE_MAX_COUNT = 12;

		private int currentPage;
		public int CurrentPage
		{
			// The getter is private, so other code can only write the page.
			private get
			{
				return currentPage;
			}
			set
			{
				// Example: setting 0 stores 1, so the first page shows as "1/N".
				currentPage = value + 1;
			}
		}
		
		public Text pageText;

		private void Start()
		{
			if (pageText == null)
			{
				throw new MissingComponentException("PageText not attached!");
			}
		}

		private void Update()
		{
			if (pageText != null)
			{
				// With no items the label shows 0/0 instead of the stored page.
				if (GetPageCount() == 0)
				{
					pageText.text = 0 + "/" + 0;
				}
				else
				{
					pageText.text = CurrentPage + "/" + GetPageCount();
				}
			}
		}
		
		private static int GetPageCount()
		{
			// Rounds up: 25 items give 25/12 = 2 plus one for the remainder, so 3 pages; 24 give
			// exactly 2; 0 give 0.
			int pageCount = VideoSourceWrapper.Instance.CurrentItemCount() / PAGE_MAX_COUNT;
			if (VideoSourceWrapper.Instance.CurrentItemCount() % PAGE_MAX_COUNT != 0)
			{
				pageCount++;
			}
			return pageCount;
		}
		
		public bool IsHasNextPage()
		{
			// Example: with 25 items, page 2 has a next page and page 3 does not; with no items
			// this is always false.
			return (CurrentPage < GetPageCount());
		}

		public bool IsHasPrePage()
		{
			// True from the second one-based page onward.
			return (CurrentPage > 1);
		}
	}
}
