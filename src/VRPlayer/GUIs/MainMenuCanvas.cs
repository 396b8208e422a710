/*
 * Lays out video, folder or featured items on a horizontally scrolling canvas, and scrolls it by
 * how far the camera is turned left or right. Each Update chooses the empty-menu and
 * category-label state, activates and fills up to three queued items, and advances the scroll
 * offset and scrollbar. It then compares the visible index range with last frame's: items leaving
 * it are hidden, and items entering it are created if needed and queued. Items are kept in
 * index-aligned lists of menu objects and fade-in animations, and AirPlay thumbnails are
 * downloaded by coroutines with a cap on how many run at once. ReloadingItems discards everything
 * so the following frames rebuild from VideoSourceWrapper's current data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;
using VRPlayer.Scenes;

namespace VRPlayer.GUIs
{
    public class MainMenuCanvas : MonoBehaviour
    {
        // Maximum length in one text line of the file name
        private const int VIDEO_TITLE_MAX_LENGTH_IN_ONE_LINE = 25;

        // Maximum length in two texts line of the file name
        private const int VIDEO_TITLE_MAX_LENGTH_IN_TWO_LINE = 40;

        /// <summary>
        /// Scroll speed grows by this much per degree of camera yaw beyond MENU_STATIC_THRESHOLD,
        /// up to MENU_SCROLL_SPEED_MAX; the cap is reached at 125 degrees.
        /// </summary>
        private const float MENU_SCROLL_SPEED_UNIT = 0.005f;

        private const float MENU_SCROLL_SPEED_MAX = 0.5f;

        /// <summary>
        /// Degrees of yaw either side of straight ahead within which the menu does not scroll.
        /// </summary>
        private const float MENU_STATIC_THRESHOLD = 25.0f;

        // How many items can be updated each frame(each loop)
        private const int MAX_UPDATED_ITEM_PER_FRAME = 3;

        // How many MainMenuVideoItem can be downloading texture's the moment
        private const int MAX_DOWNLOADING_TEXTURE = 3;

        // Speed of alpha value changing when fading in
        private const float SCROLLBAR_ALPAH_CHANGE_SPEED = 0.02f;

        // In every interval 0.01f between loading every video 
        private const float LOADING_VIDEO_INTERVAL = 0.01f;

        // Fixed horizontal interval of every video in menu
        private const float HORIZONTAL_INTERVAL = 2.2f;

        private const float VIDEO_ITEM_SHOW_AREA = 11f;

        // Vertical Number of video items shows in each column 
        private const int VERTICAL_SIZE = 3;

        // Horizontal Number of video items shows in each Row
        private const int HORIZONTAL_SIZE = 5;

        // Secondary feature/Feature vertical interval
        private const float LOCAL_VIDEO_VERTICAL_INTERVAL = 1.5f;

        private const float FEATURED_VIDEO_VERTICAL_INTERVAL = 2.3f;
        /// <summary>
        /// Bounds the category loop in ComputeItemPosition; the first category fills the upper row
        /// and every later featured video goes to the lower row.
        /// </summary>
        public const int FEATURE_LINE_COUNT = 2;

        // Width of the horizontal slider
        private const float SCROLLBAR_WIDTH = 11.0f;

        // Position of the horizontal slider
        private const float SCROLLBAR_POSITION_Y = -3.0f;

        private const float SCROLLBAR_POSITION_Z = -0.02f;

        // Height of the horizontal slider
        private const float SCROLLBAR_HEIGHT = 0.05f;
        private const int MILLISECONDS_IN_SECOND = 1000;

        public MainMenuVideoItem videoItemPrefab;
        public MainMenuFolderItem folderItemPrefab;
        public MainMenuScene mainMenuScene;
        public CategoryLabelItem categoryItemUp;
        public CategoryLabelItem categoryItemDown;
        public GameObject emptyVideoMenu;
        public GameObject localStreamingVideoMenu;

        // Text label to display in horizontally workspace  
        private List<CategoryLabelItem> categoryItems;

        /// <summary>
        /// Indexed by item index in the current list, parallel to fadeInAnimations; a slot stays
        /// null until that index first comes into view.
        /// </summary>
        private List<MainMenuBaseItem> mainMenuItems;
        private List<ItemFadeInAnimation> fadeInAnimations;

        /// <summary>
        /// Videos whose thumbnail coroutine is running, so that a later frame does not start a
        /// second download for the same video.
        /// </summary>
        private HashSet<BaseVideoMedia> downloadingThumbnail = new HashSet<BaseVideoMedia>();

        // Items status check whether the item is being update
        private Queue<int> pendingUpdateItems;

        // Horizontal scroll bar Count of current visible Items in this secen
        private int lastFrameItemL;

        /// <summary>
        /// With lastFrameItemL, this is the half-open range [L, R) of indexes that were in view
        /// last frame. int.MaxValue and -1 form an empty range, so after Start or a reload every
        /// index in view counts as newly entering.
        /// </summary>
        private int lastFrameItemR;
        /// <summary>
        /// Number of running DownloadTextureAndMetadata coroutines, held to at most
        /// MAX_DOWNLOADING_TEXTURE by the check in Update.
        /// </summary>
        private int textureDownloadingCount;

        // Horizontal scroll Bar
        private float scrollSpeed;

        public Image scrollbarImage;
        public GameObject scrollbarCanvas;
        public CanvasGroup scrollbarCanvasGroup;

        // Horizontal Scroll bar transition flag
        private bool scrollbarTransition;

        /// <summary>
        /// How far, in local x units, the canvas is shifted left; Update keeps it between 0 and
        /// MaxScrollOffset when there are more than five columns.
        /// </summary>
        private float scrollOffset;
        /// <summary>
        /// Position of the first item, at the top of the first column of the local grid.
        /// </summary>
        private readonly Vector3 LOCAL_VIDEO_START_POSITION = new Vector3(-4.4f, 1.5f, 0.0f);

        // tying the initial & intermediate position
        private readonly Vector3 FEATURED_VIDEO_START_POSITION = new Vector3(-4.4f, 0.8f, 0.0f);

        private void Awake()
        {
            if (videoItemPrefab == null)
            {
                throw new MissingComponentException("MainMenuVideoItemPrefab not attached!");
            }

            if (mainMenuScene == null)
            {
                throw new MissingComponentException("MainMenuScene not attached!");
            }

            if (emptyVideoMenu == null)
            {
                throw new MissingComponentException("EmptyVideoMenu not attached!");
            }

            if (categoryItemUp == null)
            {
                throw new MissingComponentException("CategoryLabelItem Up not attached!");
            }

            if (categoryItemDown == null)
            {
                throw new MissingComponentException("CategoryLabelItem Down not attached!");
            }

            if (scrollbarCanvas == null)
            {
                throw new MissingComponentException("ScrollbarCanvas not attached!");
            }

            if (scrollbarImage == null)
            {
                throw new MissingComponentException("ScrollbarImage not attached!");
            }

            if (scrollbarCanvasGroup == null)
            {
                throw new MissingComponentException("ScrollbarCanvasGroup not attached!");
            }

            // Order matters: Update writes featured category 0 into the upper label and category 1
            // into the lower one.
            categoryItems = new List<CategoryLabelItem>();
            categoryItems.Add(categoryItemUp);
            categoryItems.Add(categoryItemDown);
        }

        private void Start()
        {
            VideoSourceWrapper.Instance.StartLoading();

            // The item lists and the queue are created here rather than in Awake, and Update
            // indexes into them from its first frame.
            mainMenuItems = new List<MainMenuBaseItem>();
            fadeInAnimations = new List<ItemFadeInAnimation>();
            pendingUpdateItems = new Queue<int>();

            scrollbarCanvas.SetActive(false);

            // Offset refresh when change the page
            scrollOffset = ComputeScrollOffsetByIndex(VideoSourceWrapper.Instance.GetIndex());

            // An empty previous range, so the first Update treats every visible index as new. The
            // starting scrollOffset comes from the index VideoSourceWrapper reports, so the menu
            // opens scrolled to that item's column.
            lastFrameItemL = int.MaxValue;
            lastFrameItemR = -1;
            scrollSpeed = 0;
            gameObject.transform.position = new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Any index among the first 15 (three rows by five columns, one screen) leaves the menu
        /// unscrolled; later ones scroll to their own column. For example, index 20 is in column 20
        /// / 3 = 6, giving 6 × 2.2 = 13.2. The result is not clamped here; Update clamps it to
        /// MaxScrollOffset only when there are more than five columns.
        /// </summary>
        private float ComputeScrollOffsetByIndex(int index)
        {
            if (index < VERTICAL_SIZE * HORIZONTAL_SIZE)
            {
                return 0;
            }

            return index / VERTICAL_SIZE * HORIZONTAL_INTERVAL;
        }

        // Initialize the position of the video items
        private Vector3 ComputeItemPosition(int index)
        {
            // In the featured layout the first category's videos sit in the upper row at x = start
            // + index × 2.2, and every later video goes to the lower row 2.3 below, with x
            // restarting at the start. With four videos in the first category, index 2 lands at
            // (0, 0.8) and index 5 at (-2.2, -1.5). With no categories, every index goes to the
            // lower row.
            if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.FEATURED_VIDEO)
            {
                var x = FEATURED_VIDEO_START_POSITION.x + index * HORIZONTAL_INTERVAL;
                var y = FEATURED_VIDEO_START_POSITION.y;
                var z = FEATURED_VIDEO_START_POSITION.z;
                var featuredCategories = VideoSourceWrapper.Instance.GetFeaturedCategories();
                var categoryCount = featuredCategories.Count;
                var startIndex = 0;
                for (var k = 0; k < FEATURE_LINE_COUNT && k < categoryCount; k++)
                {
                    var videoList = VideoSourceWrapper.Instance.GetFeaturedVideosByCategory(featuredCategories[k]);

                    // startIndex counts only the first category, so the second loop pass repeats
                    // the same upper-row test.
                    if (k == 0)
                    {
                        startIndex += videoList.Count;
                    }

                    if (startIndex > index)
                    {
                        x = FEATURED_VIDEO_START_POSITION.x + index * HORIZONTAL_INTERVAL;
                        y = FEATURED_VIDEO_START_POSITION.y;
                        z = FEATURED_VIDEO_START_POSITION.z;
                        return new Vector3(x, y, z);
                    }
                }

                x = FEATURED_VIDEO_START_POSITION.x + (index - startIndex) * HORIZONTAL_INTERVAL;
                y = FEATURED_VIDEO_START_POSITION.y - FEATURED_VIDEO_VERTICAL_INTERVAL;
                z = FEATURED_VIDEO_START_POSITION.z;
                return new Vector3(x, y, z);
            }
            else
            {
                // The local grid fills column by column, three rows each: index 7 is column 2, row
                // 1, at (0, 0).
                var x = LOCAL_VIDEO_START_POSITION.x + index / VERTICAL_SIZE * HORIZONTAL_INTERVAL;
                var y = LOCAL_VIDEO_START_POSITION.y - (index % VERTICAL_SIZE) * LOCAL_VIDEO_VERTICAL_INTERVAL;
                var z = LOCAL_VIDEO_START_POSITION.z;
                return new Vector3(x, y, z);
            }
        }

        /// <summary>
        /// A partly filled final column counts; for example 14 items give 5 columns. Featured
        /// items lie one per column in two rows, so they take the columns of the longer row.
        /// </summary>
        private int ColumnNum => VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.FEATURED_VIDEO
            ? Math.Max(FeaturedUpperRowCount, ItemCount - FeaturedUpperRowCount)
            : (VideoSourceWrapper.Instance.CurrentItemCount() + VERTICAL_SIZE - 1) / VERTICAL_SIZE;

        /// <summary>
        /// The featured items in the upper row: those of the first category, as ComputeItemPosition
        /// places them.
        /// </summary>
        private int FeaturedUpperRowCount
        {
            get
            {
                var featuredCategories = VideoSourceWrapper.Instance.GetFeaturedCategories();
                return featuredCategories.Count == 0
                    ? 0
                    : VideoSourceWrapper.Instance.GetFeaturedVideosByCategory(featuredCategories[0]).Count;
            }
        }

        /// <summary>
        /// Offset at which the last column reaches the right edge of a five-column screen: 7
        /// columns give 2 × 2.2 = 4.4. It is zero or negative with five or fewer columns, and then
        /// Update does not scroll.
        /// </summary>
        private float MaxScrollOffset =>
            (ColumnNum - HORIZONTAL_SIZE) * HORIZONTAL_INTERVAL;

        private int ItemCount => VideoSourceWrapper.Instance.CurrentItemCount();

        // Size of the horizontal Scroll Bar
        private float ScrollbarImageWidth => ColumnNum <= HORIZONTAL_SIZE
            ? 0f
            : SCROLLBAR_WIDTH / ((ColumnNum - 1) / (float) (HORIZONTAL_SIZE - 1));

        // Auxiliary method gets video more in features and  others in index page
        private BaseVideoMedia GetVideoAtIndex(int index)
        {
            // Featured indexes run across all featured categories; other categories index
            // VideoSourceWrapper's media list directly.
            if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.FEATURED_VIDEO)
            {
                return VideoSourceWrapper.Instance.GetFeaturedVideoAtIndex(index);
            }

            return VideoSourceWrapper.Instance.GetVideoMediaList()[index];
        }

        // Helper method 
        private VideoFolder GetFolderAtIndex(int index)
        {
            return VideoSourceWrapper.Instance.GetVideoFolderList()[index];
        }

        private void InstantiateItemAtIndex(int index)
        {
            // Pads both parallel lists with nulls so that any index can be assigned directly, even
            // one beyond the current end.
            while (index >= mainMenuItems.Count)
            {
                mainMenuItems.Add(null);
                fadeInAnimations.Add(null);
            }

            if (mainMenuItems[index] == null)
            {
                MainMenuBaseItem menuItem = null;
                // Folder items are used only at the root of folder style; inside a folder, and in
                // flat style, items are video items.
                if (VideoSourceWrapper.Instance.IsFolderStyle() &&
                    VideoSourceWrapper.Instance.GetCurrentFolder() == null)
                {
                    menuItem = Instantiate(folderItemPrefab);
                }
                else
                {
                    menuItem = Instantiate(videoItemPrefab);
                }

                // Created hidden and already in place; Update activates it and starts its fade-in
                // when the index is dequeued from pendingUpdateItems.
                menuItem.gameObject.SetActive(false);
                menuItem.gameObject.transform.SetParent(gameObject.transform, false);
                menuItem.gameObject.transform.localPosition = ComputeItemPosition(index);
                mainMenuItems[index] = menuItem;

                var fadeInAnimation = new ItemFadeInAnimation(menuItem);
                fadeInAnimations[index] = fadeInAnimation;
            }
        }

        // Helper Method 
        private MainMenuBaseItem GetMainMenuItemAtIndex(int index)
        {
            return index >= mainMenuItems.Count ? null : mainMenuItems[index];
        }

        // By Pass Condition it Stop update videos with context at scene
        private void StopUpdateItemWithContentAtIndex(int index)
        {
            var menuItem = GetMainMenuItemAtIndex(index);
            // Folder items have no thumbnail updates to stop; any other item is treated as a video
            // item.
            if (!(menuItem is MainMenuFolderItem))
            {
                var videoItem = (MainMenuVideoItem) menuItem;
                videoItem.StopUpdateThumbnail();
            }
        }


        // Update videos Context based on this scene requirements
        private void UpdateItemWithContentAtIndex(int index)
        {
            var menuItem = GetMainMenuItemAtIndex(index);
            // A folder item receives the folder at this index; any other item receives the video,
            // its index, the scene's camera fade and automatic thumbnail refresh.
            if (menuItem is MainMenuFolderItem)
            {
                var folderItem = (MainMenuFolderItem) menuItem;
                var videoFolder = GetFolderAtIndex(index);
                folderItem.SetVideoFolder(videoFolder);
            }
            else
            {
                var videoItem = (MainMenuVideoItem) menuItem;
                var video = GetVideoAtIndex(index);
                videoItem.SetMediaVideo(video);
                videoItem.SetMediaVideoIndex(index);
                videoItem.SetVRCameraFade(mainMenuScene.UsedCameraFade);
                videoItem.IsAutoRefreshTumbnail = true;
            }
        }

        /// <summary>
        /// Cancels the fades, destroys every item, and resets the offset and the previous range, so
        /// the next Update re-creates the items in view from the current style, folder and
        /// category. Pending indexes are dropped because they refer to the discarded list.
        /// </summary>
        public void ReloadingItems()
        {
            foreach (var fadeInAnimation in fadeInAnimations)
            {
                if (fadeInAnimation != null)
                {
                    fadeInAnimation.HideAndCancel();
                }
            }

            foreach (var mainMenuItem in mainMenuItems)
            {
                if (mainMenuItem != null)
                {
                    Destroy(mainMenuItem.gameObject);
                }
            }

            mainMenuItems = new List<MainMenuBaseItem>();
            fadeInAnimations = new List<ItemFadeInAnimation>();
            scrollOffset = 0;
            lastFrameItemL = int.MaxValue;
            lastFrameItemR = -1;
            pendingUpdateItems.Clear();
        }

        // Fading Coroutine
        private IEnumerator FadeOutScrollbarCanvasGroup()
        {
            scrollbarTransition = true;
            while (scrollbarCanvasGroup.alpha > 0)
            {
                scrollbarCanvasGroup.alpha -= SCROLLBAR_ALPAH_CHANGE_SPEED;
                if (ShouldShowScrollbar())
                {
                    break;
                }

                yield return null;
            }

            scrollbarCanvas.SetActive(false);
            scrollbarTransition = false;
        }

        // Fading Coroutine
        private IEnumerator FadeInScrollbarCanvasGroup()
        {
            scrollbarTransition = true;
            // The canvas is activated before the loop so the bar is visible while alpha rises; the
            // loop stops early if scrolling ends.
            scrollbarCanvas.SetActive(true);
            while (scrollbarCanvasGroup.alpha < 1)
            {
                scrollbarCanvasGroup.alpha += SCROLLBAR_ALPAH_CHANGE_SPEED;
                if (!ShouldShowScrollbar())
                {
                    break;
                }

                yield return null;
            }

            scrollbarTransition = false;
        }

        #region Testing Utils

        // Testing whether  Menu to Scroll

        private bool ShouldShowScrollbar()
        {
            // True only while the content is wider than five columns and the head is turned past
            // the dead zone. scrollSpeed stays nonzero even when the offset is clamped at an end.
            return ColumnNum > HORIZONTAL_SIZE && Mathf.Abs(scrollSpeed) > 0;
        }

        // Index range of the items around the visible part of the menu
        private void GetIndexRangeInViewport(out int lower, out int upper)
        {
            // Column of the current offset, rounded up: an offset of 5.0 gives ceil(2.27) = 3.
            var column = (int) Math.Ceiling(scrollOffset / HORIZONTAL_INTERVAL);
            if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.FEATURED_VIDEO)
            {
                // One item per column in each row: from 3 columns behind in the upper row to 2
                // columns ahead in the lower row.
                lower = Math.Max(0, column - 3);
                // Lower-row indexes start after FeaturedUpperRowCount, so the upper bound adds
                // that count to the column reach.
                upper = Math.Min(ItemCount, FeaturedUpperRowCount + column + HORIZONTAL_SIZE + 2);
                return;
            }

            // For the local grid this takes the 15 items of a full screen starting at that column,
            // then widens by three columns behind and two ahead. Offset 5.0 gives 9..24, widened
            // to 0..30, with each end capped at the item count.
            lower = column * VERTICAL_SIZE;
            upper = Math.Min(lower + HORIZONTAL_SIZE * VERTICAL_SIZE, ItemCount);

            lower = Math.Max(0, lower - VERTICAL_SIZE * 3);
            upper = Math.Min(ItemCount, upper + VERTICAL_SIZE * 2);
        }

        // Testing Scrolling state
        private float ComputeMenuScrollSpeed()
        {
            var speed = 0f;
            // Camera yaw is folded into 0..180 with a sign, so 350° becomes 10° to the left.
            // Beyond 25°, each degree adds 0.005: a yaw of 45° gives 0.1, and a yaw of 315° gives
            // -0.1.
            var angle = mainMenuScene.UsedCamera.transform.eulerAngles.y;
            var negative = false;
            if (angle > 180)
            {
                negative = true;
                angle = 360.0f - angle;
            }

            if (angle < MENU_STATIC_THRESHOLD)
            {
                return 0.0f;
            }

            speed = (angle - MENU_STATIC_THRESHOLD) * MENU_SCROLL_SPEED_UNIT;
            if (speed > MENU_SCROLL_SPEED_MAX)
            {
                speed = MENU_SCROLL_SPEED_MAX;
            }

            if (negative)
            {
                speed = -speed;
            }

            return speed;
        }

        private void SetScrollbarByMenuCanvas()
        {
            if (ShouldShowScrollbar())
            {
                // The transition flag keeps a second fade coroutine from starting while one is
                // running.
                if (!scrollbarCanvas.activeSelf && !scrollbarTransition)
                {
                    StartCoroutine(FadeInScrollbarCanvasGroup());
                }

                // The thumb narrows as the column count grows, and it slides across
                // SCROLLBAR_WIDTH minus its own width, centred on zero. With 7 columns the thumb
                // is 11 / (6 / 4) ≈ 7.33 wide, leaving 3.67 of travel; at half the maximum offset
                // it sits at 1.83 - 1.83 = 0.
                scrollbarImage.rectTransform.sizeDelta = new Vector2(ScrollbarImageWidth, SCROLLBAR_HEIGHT);
                var ScrollbarImageRange = SCROLLBAR_WIDTH - ScrollbarImageWidth;
                var pos = ScrollbarImageRange
                          * (scrollOffset / ((ColumnNum - HORIZONTAL_SIZE) * HORIZONTAL_INTERVAL));
                pos += (ScrollbarImageWidth - SCROLLBAR_WIDTH) / 2;
                scrollbarImage.transform.position = new Vector3(pos, SCROLLBAR_POSITION_Y, SCROLLBAR_POSITION_Z);
            }
            else if (scrollbarCanvas.activeSelf && !scrollbarTransition)
            {
                StartCoroutine(FadeOutScrollbarCanvasGroup());
            }
        }

        #endregion

        private void Update()
        {
            // This first part of each frame only chooses which overlay shows: the empty-menu
            // panel, the local streaming panel when AirPlay is not connected, and the category
            // labels, which are shown only for featured videos.
            if (VideoSourceWrapper.Instance.IsCurrentCategory(MediaType.AIR_PLAY_VIDEO))
            {
                emptyVideoMenu.SetActive(false);

                if (VideoSourceWrapper.Instance.AirPlayConnected())
                {
                    localStreamingVideoMenu.SetActive(false);
                    if (ItemCount == 0)
                    {
                        mainMenuScene.ChangeAirPlayEmptyVideoText();
                        emptyVideoMenu.SetActive(true);
                    }
                    else
                    {
                        emptyVideoMenu.SetActive(false);
                    }
                }
                else
                {
                    localStreamingVideoMenu.SetActive(true);
                }

                categoryItemUp.gameObject.SetActive(false);
                categoryItemDown.gameObject.SetActive(false);
            }
            else if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.LOCAL_VIDEO)
            {
                localStreamingVideoMenu.SetActive(false);
                // While a search is running, an empty list is not reported as empty.
                if (!VideoSourceWrapper.Instance.IsSearching && ItemCount == 0)
                {
                    mainMenuScene.ChangeLocalEmptyVideoText();
                    emptyVideoMenu.SetActive(true);
                }
                else
                {
                    emptyVideoMenu.SetActive(false);
                }

                categoryItemUp.gameObject.SetActive(false);
                categoryItemDown.gameObject.SetActive(false);
            }
            else if (VideoSourceWrapper.Instance.GetCurrentCategory() == MediaType.FEATURED_VIDEO)
            {
                localStreamingVideoMenu.SetActive(false);
                var videoCategories = Singleton<VideoSourceManager>.Instance.GetFeaturedCategories();
                var count = videoCategories.Count;
                var length = categoryItems.Count;

                // Labels are filled when categories exist or while either label is still blank.
                // With no categories, the empty panel replaces the labels only once both labels
                // hold text from an earlier fill.
                if (count > 0 || string.IsNullOrEmpty(categoryItemUp.categoryName.text) ||
                    string.IsNullOrEmpty(categoryItemDown.categoryName.text))
                {
                    emptyVideoMenu.SetActive(false);
                    // Stops at the smaller of the two label slots and the category count; a label
                    // beyond that count keeps its earlier state.
                    for (var i = 0; i < length && i < count; i++)
                    {
                        categoryItems[i].categoryName.text = videoCategories[i].name;
                        categoryItems[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    categoryItemUp.gameObject.SetActive(false);
                    categoryItemDown.gameObject.SetActive(false);
                    emptyVideoMenu.SetActive(true);
                    mainMenuScene.ChangeFeaturedEmptyVideoText();
                }
            }

            // At most three queued items per frame are activated and filled, spreading the
            // creation cost over several frames. An item that is still hidden starts its fade-in
            // from the pushed-back, dark state.
            for (var i = 0; i < MAX_UPDATED_ITEM_PER_FRAME && pendingUpdateItems.Count > 0; i++)
            {
                var updateIndex = pendingUpdateItems.Dequeue();
                if (!mainMenuItems[updateIndex].gameObject.activeSelf)
                {
                    mainMenuItems[updateIndex].gameObject.SetActive(true);
                    fadeInAnimations[updateIndex].ResetToFadedOutState();
                }

                UpdateItemWithContentAtIndex(updateIndex);
            }

            // Horizontal Scroll  
            if (ColumnNum > HORIZONTAL_SIZE)
            {
                scrollSpeed = ComputeMenuScrollSpeed();
                // Speed is scaled by 90 per second, so a speed of 0.1 moves about 9 units a
                // second, roughly four columns.
                scrollOffset += scrollSpeed * Time.deltaTime * 90;

                if (scrollOffset < 0f)
                {
                    scrollOffset = 0f;
                }

                if (scrollOffset > MaxScrollOffset)
                {
                    scrollOffset = MaxScrollOffset;
                }
            }

            // The canvas is moved only when the offset has changed by more than 0.01; the
            // scrollbar is updated every frame, so it fades out once scrolling stops.
            if (Math.Abs(transform.localPosition.x - -scrollOffset) > 0.01)
            {
                transform.localPosition = new Vector3(-scrollOffset, 0.0f, 0.0f);
            }
            SetScrollbarByMenuCanvas();

            int l, u;
            GetIndexRangeInViewport(out l, out u);

            // Support to populate the play list
            for (var i = Math.Min(lastFrameItemL, l); i < lastFrameItemR || i < u; i++)
            {
                // prev and curr mark membership in last frame's and this frame's ranges, and the
                // loop walks their union. Going from [0, 30) to [3, 33), indexes 0–2 left view and
                // are hidden, 3–29 only advance their fade, and 30–32 are created if needed and
                // queued.
                var prev = lastFrameItemL <= i && i < lastFrameItemR;
                var curr = l <= i && i < u;
                // Every existing item in the union advances its fade-in, including items that are
                // about to be hidden.
                if (GetMainMenuItemAtIndex(i) != null && !fadeInAnimations[i].IsFinished)
                {
                    fadeInAnimations[i].Update();
                }

                if (prev && curr)
                {
                    continue;
                }

                if (prev && !curr)
                {
                    fadeInAnimations[i].HideAndCancel();
                    StopUpdateItemWithContentAtIndex(i);
                    continue;
                }

                // Items that re-enter view keep their object and are only queued again for
                // activation and content.
                if (GetMainMenuItemAtIndex(i) == null)
                {
                    InstantiateItemAtIndex(i);
                }

                pendingUpdateItems.Enqueue(i);
            }

            // First check existing thumbnails, then download new Thumbnails
            if (VideoSourceWrapper.Instance.IsFlatStyle() &&
                VideoSourceWrapper.Instance.IsCurrentCategory(MediaType.AIR_PLAY_VIDEO))
            {
                // check existing thumbnails
                for (var i = l; i < u; i++)
                {
                    // Downloads run only for AirPlay videos in flat style and only for indexes in
                    // the current range. StartCoroutine runs DownloadTextureAndMetadata up to its
                    // first yield straight away, which raises textureDownloadingCount and adds the
                    // video to downloadingThumbnail, so this same loop starts at most three
                    // downloads.
                    if (GetVideoAtIndex(i).Thumbnail == null && !downloadingThumbnail.Contains(GetVideoAtIndex(i)) &&
                        textureDownloadingCount < MAX_DOWNLOADING_TEXTURE)
                    {
                        // download new thumbnail
                        StartCoroutine(DownloadTextureAndMetadata(i));
                    }
                }
            }

            // Saved last so that the next frame can tell which indexes entered or left view.
            lastFrameItemL = l;
            lastFrameItemR = u;
        }

        /// <summary>
        /// The count and the set are updated before the first yield so that Update sees the
        /// download at once. The thumbnail is created before the metadata is fetched, and both
        /// entries are released when both steps are done.
        /// </summary>
        private IEnumerator DownloadTextureAndMetadata(int i)
        {
            textureDownloadingCount++;
            var video = GetVideoAtIndex(i);
            downloadingThumbnail.Add(video);

            // even though download image later than duration, but need to display image faster then duration.
            yield return VideoSourceWrapper.Instance.CreateLocalStreamingThumbnail(video);
            yield return VideoSourceWrapper.Instance.DownloadLocalStreamingMetadata(video);

            // The index is looked up again after the awaits, so the item found is whatever is at
            // that index once the downloads finish; a reloaded menu may have no video item there.
            var videoItem = GetMainMenuItemAtIndex(i) as MainMenuVideoItem;
            if (videoItem != null)
            {
                videoItem.UpdateThumbnailAndDuration(video);
            }

            downloadingThumbnail.Remove(video);

            textureDownloadingCount--;
        }
    }
}
