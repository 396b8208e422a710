using UnityEngine;
using UnityEngine.UI;

using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;

namespace VRPlayer.GUIs
{
	public class PageController : MonoBehaviour
	{
		/// <summary>
		/// Must match the 12 items per page used by PageCanvas.
		/// </summary>
		private const int PAGE_MAX_COUNT = 12;

		private int currentPage;
		public int CurrentPage
		{
			private get
			{
				return currentPage;
			}
			set
			{
				// Stored one-based: setting page 0 displays as 1.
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
		
		/// <summary>
		/// Ceiling division: 25 items give 3 pages, 0 items give 0.
		/// </summary>
		private static int GetPageCount()
		{
			int pageCount = VideoSourceWrapper.Instance.CurrentItemCount() / PAGE_MAX_COUNT;
			if (VideoSourceWrapper.Instance.CurrentItemCount() % PAGE_MAX_COUNT != 0)
			{
				pageCount++;
			}
			return pageCount;
		}
		
		public bool IsHasNextPage()
		{
			return (CurrentPage < GetPageCount());
		}

		public bool IsHasPrePage()
		{
			// One-based, so page 1 has no previous page.
			return (CurrentPage > 1);
		}
	}
}
