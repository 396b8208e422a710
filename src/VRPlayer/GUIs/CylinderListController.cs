/*
 * Arranges paged item lists around the viewer on six 60-degree sectors and turns the ring one
 * sector per page when the user swipes. The local, featured and airplay lists each keep their own
 * ListInfo. A ListInfo holds the parent transform that is rotated, the current page and angle, and
 * a queue of up to three built pages kept in page order, with the same pages also listed in
 * PageCanvases. A swipe checks the rotating flag and the page controller, starts an iTween
 * rotation from the stored angle, moves the current page, builds the page beyond the new current
 * one and destroys any page pushed out of the queue. Main-menu events show the neighbouring page's
 * items as a preview before a turn, and Update pushes the current page to the page controller
 * every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using VRPlayer.Scenes;
using VRStandardAssets.Utils;
using UnityEngine;

namespace VRPlayer.GUIs {
    /// <summary>
    /// Awake must run before any Switch call, because it builds the six layouts and binds each
    /// ListInfo to its parent transform. No list has pages until it is first switched to or reset.
    /// </summary>
    public class CylinderListController : MonoBehaviour {
       
        #region Inspector Property
        public CenterController centerController;
        public PageController pageController;
        public MainMenuScene mainMenuScene;
        public TopController topController;

        /// <summary>
        /// Parent of one list's pages. Only the parent of the list that was last switched to stays
        /// active, and rotating it turns all of that list's pages together.
        /// </summary>
        public Transform localList;
        public Transform featuredList;
        public Transform airplayList;
        /// <summary>
        /// CreatePage instantiates this once for each page it builds. The copy is parented under
        /// the list's transform and destroyed when it leaves the queue or the list is reset.
        /// </summary>
        public PageCanvas pagePrefab;
        #endregion
        #region property
        /// <summary>
        /// The list that swipes, preview events, rotation callbacks and UpdatePageStatus act on.
        /// Awake sets it to the local list, and each Switch method replaces it.
        /// </summary>
        private ListInfo currentListInfo;
        /// <summary>
        /// Six item layouts filled in Awake, indexed 0 to 5 in the order
        /// GeneratorPageItemTransforms adds them. Each covers one 60-degree sector, and CreatePage
        /// picks one by index.
        /// </summary>
        private List<PageItemTransform> pageItemTransforms = new List<PageItemTransform> ();

        public const float COFFEICIENT = 1.5f;
        public const float VIDEO_OFFSET_Y = 0.3f;
        /// <summary>
        /// Y rotation given to the list parent on reset and, in world space, to each new page.
        /// </summary>
        public const int PAGE_OFFSET_ROTATE_Y = 85;
        public const float SCALE_OFFSET = 0.16f;

        /// <summary>
        /// Lowest page number. PrevPage stops here, and PrevPageEnd drops a page instead of adding
        /// one when it reaches it.
        /// </summary>
        private const int FIRST_PAGE = 0;
        private const int BASE_CYLINDER_SCALE_RATIO = 9;
        /// <summary>
        /// Most pages a list keeps built. Once past the first turns this is the page before, the
        /// current page and the page after.
        /// </summary>
        private const int PAGE_DEQUE_MAX_COUNT = 3;
        /// <summary>
        /// Degrees the list parent turns for one page. Six sectors of this size close the circle of
        /// layouts.
        /// </summary>
        private const int ROTATE_ANGLE = 60;
        /// <summary>
        /// How far, in the horizontal plane, CalculatePopupPosition pulls each item toward the
        /// vertical axis.
        /// </summary>
        private const float PUPUP_DISTANCE = 0.2f;
        /// <summary>
        /// Length in seconds of the rotation tween started by RotateAngleAnim.
        /// </summary>
        private const float POP_ANIMATION_TIME = 0.65f;
        private const float TALRIRIX_REWIND_THRESHOLD = 0.3f;

        /// <summary>
        /// Per-list state that survives switching, so a list comes back on the page and at the
        /// angle it was left at.
        /// </summary>
        ListInfo localListInfo = new ListInfo();
        ListInfo featuredListInfo = new ListInfo();
        ListInfo airplaylistInfo = new ListInfo();
        IEnumerator _onRotateAnimEnd;

        #endregion
        /// <summary>
        /// Throws MissingComponentException for any unset inspector reference, since most handlers
        /// below use them without null checks. The layouts must exist before any page is created,
        /// so they are built here, and then each list is bound to its transform.
        /// </summary>
        private void Awake() {
            if (centerController == null) {
                throw new MissingComponentException("CenterController not attached");
            }
            if (pageController == null) {
                throw new MissingComponentException("PageController not attached");
            }
            if (mainMenuScene == null) {
                throw new MissingComponentException("MainMenuScene not attached");
            }
            if (topController == null) {
                throw new MissingComponentException("topController not attached");
            }
            if (localList == null) {
                throw new MissingComponentException("LocaList not attached");
            }
            if (featuredList == null) {
                throw new MissingComponentException("FeaturedList not attached");
            }
            if (airplayList == null) {
                throw new MissingComponentException("AirplayList not attached");
            }
            if (pagePrefab == null) {
                throw new MissingComponentException("PagePrefab not attached");
            }
            GeneratorPageItemTransforms();
            InitializationListInfo();
        }

        /// <summary>
        /// Handlers are attached here and removed in OnDisable with the same delegates, so
        /// disabling and enabling the object does not stack duplicate subscriptions.
        /// </summary>
        private void OnEnable() {
            mainMenuScene.UsedVRInput.OnSwipe += HandleSwipe;
            mainMenuScene.OnPreNextPage += HandlePreNextPage;
            mainMenuScene.OnPrePrevPage += HandlePrePrevPage;
            mainMenuScene.OnPrePageOut += HandleOnPrePageOut;
        }


        private void OnDisable() {
            mainMenuScene.UsedVRInput.OnSwipe -= HandleSwipe;
            mainMenuScene.OnPreNextPage -= HandlePreNextPage;
            mainMenuScene.OnPrePrevPage -= HandlePrePrevPage;
            mainMenuScene.OnPrePageOut -= HandleOnPrePageOut;
        }

        /// <summary>
        /// A page-out preview event ends the preview the same way a finished turn does.
        /// </summary>
        private void HandleOnPrePageOut() {
            HandlePrePageEnd();
        }

        /// <summary>
        /// Clears the turn-preparation flag on every loaded page. The current page gets its items
        /// shown and both background calls made with false. Every other page gets both background
        /// calls made with true and its items hidden. This runs after each swipe-driven turn and
        /// when a preview ends, so only the current page's items stay visible.
        /// </summary>
        private void HandlePrePageEnd() {
            foreach (var pageCanvas in currentListInfo.PageCanvases) {
                pageCanvas.PageInfo.IsPrepareTurnPage = false;
                if (currentListInfo.CurrentPage == pageCanvas.PageInfo.Page) {
                    pageCanvas.ShowAllItems();
                    pageCanvas.HidePrePrevBackground(false);
                    pageCanvas.HidePreNextBackground(false);
                } else {
                    pageCanvas.HidePrePrevBackground(true);
                    pageCanvas.HidePreNextBackground(true);
                    pageCanvas.HideAllItems();
                }
            }
        }

        /// <summary>
        /// Previews the previous page by picking the loaded page with the lowest page number, not
        /// CurrentPage - 1. With pages 1, 2 and 3 loaded and page 2 current, page 1 is marked, its
        /// items are shown and its previous background is shown. On page 0 the lowest loaded page
        /// is the current page itself. With no pages loaded the minimum stays int.MaxValue and
        /// nothing matches.
        /// </summary>
        private void HandlePrePrevPage() {
            int minPageIndex = int.MaxValue;
            foreach (var pageCanvas in currentListInfo.PageCanvases) {
                if (minPageIndex >= pageCanvas.PageInfo.Page) {
                    minPageIndex = pageCanvas.PageInfo.Page;
                }
            }

            foreach (var pageCanvas in currentListInfo.PageCanvases) {
                if (minPageIndex == pageCanvas.PageInfo.Page) {
                    pageCanvas.PageInfo.IsPrepareTurnPage = true;
                    pageCanvas.ShowAllItems();
                    pageCanvas.ShowPrePrevBackground();
                    break;
                }
            }                 
        }

        /// <summary>
        /// Mirror of HandlePrePrevPage: it finds the loaded page with the highest page number,
        /// starting from 0, then marks it and shows its items and next background. With pages 0 and
        /// 1 loaded and page 0 current, page 1 is chosen. An empty page list leaves nothing to
        /// change.
        /// </summary>
        private void HandlePreNextPage() {
            
            int maxPageIndex = 0;
            foreach (var pageCanvas in currentListInfo.PageCanvases) {
                if (maxPageIndex <= pageCanvas.PageInfo.Page) {
                    maxPageIndex = pageCanvas.PageInfo.Page;
                }
            }

            foreach (var pageCanvas in currentListInfo.PageCanvases) {
                if (maxPageIndex == pageCanvas.PageInfo.Page) {
                    pageCanvas.PageInfo.IsPrepareTurnPage = true;
                    pageCanvas.ShowAllItems();
                    pageCanvas.ShowPreNextBackground();
                    break;
                }
            }                 
        }

        /// <summary>
        /// Runs every frame so the page controller and the next and previous indicators follow the
        /// current list, including right after a switch or reset.
        /// </summary>
        private void Update() {
            UpdatePageStatus();
        }

        /// <summary>
        /// LEFT turns forward and RIGHT turns back, each only when the current list is not rotating
        /// and the page controller reports a page in that direction. The IsRotating check keeps a
        /// second turn from starting while the first tween is still running. HandlePrePageEnd runs
        /// after the turn, so the preview state is cleared for the new current page.
        /// </summary>
        private void HandleSwipe(VRInput.SwipeDirection swipeDirection) {
            switch (swipeDirection) {
                case VRInput.SwipeDirection.NONE:
                    break;
                case VRInput.SwipeDirection.LEFT:
                    if (!currentListInfo.IsRotating && pageController.IsHasNextPage()) {
                        NextPage();
                        HandlePrePageEnd();
                    }
                    break;
                case VRInput.SwipeDirection.RIGHT:
                    if (!currentListInfo.IsRotating && pageController.IsHasPrePage()) {
                        PrevPage();
                        HandlePrePageEnd();
                    }
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the local and airplay lists from page 0; the featured list is not touched here.
        /// </summary>
        public void ResetAllListDatas() {
            ResetAllList(localListInfo);
            ResetAllList(airplaylistInfo);
        }

        /// <summary>
        /// Returns a list to page 0. It resets the parent rotation, angle and page, calls
        /// ReloadingItems and Destroy on each loaded page, and empties the canvas list and the
        /// queue. It then builds pages 0 and 1 again. IsInitialized is set so that a later Switch
        /// call does not build a second pair of pages.
        /// </summary>
        private void ResetAllList(ListInfo listInfo) {
            ResetListAngle(listInfo);
            foreach (var pageCanvas in listInfo.PageCanvases) {
                pageCanvas.ReloadingItems();
                Destroy(pageCanvas.gameObject);
            }
            listInfo.PageCanvases.Clear();

            foreach (var pageCanvas in listInfo.PageDeque) {
                pageCanvas.ReloadingItems();
                GameObject.Destroy(pageCanvas);
            }
            listInfo.PageDeque.Clear();
            listInfo.IsInitialized = true;
            InitializationStartPage(listInfo);
        }

        /// <summary>
        /// Returns the current list to page 0 with its pages 0 and 1 built again, whichever pages
        /// were loaded.
        /// </summary>
        public void ResetCurrentList() {
            ResetAllList(currentListInfo);
        }

        /// <summary>
        /// Puts the parent's world rotation back to the page offset and zeroes the stored page and
        /// angle. The next Switch call or rotation update overwrites the parent's local rotation
        /// from Angle.
        /// </summary>
        private void ResetListAngle(ListInfo listInfo) {

            listInfo.ParentTransform.rotation = Quaternion.Euler(0, PAGE_OFFSET_ROTATE_Y, 0);
            listInfo.CurrentPage = 0;
            listInfo.Angle = 0;         
        }
        
        /// <summary>
        /// The first time this list is shown, builds its pages 0 and 1, setting IsInitialized first
        /// so they are made only once. It then makes the list current, leaves only its parent
        /// active, restores the parent's local rotation from the stored angle so the list shows the
        /// page it was left on, and hands the list to the top controller.
        /// </summary>
        public void SwitchToLocalList() {

            if (!localListInfo.IsInitialized) {
                localListInfo.IsInitialized = true;
                InitializationStartPage(localListInfo);
            }
                
            currentListInfo = localListInfo;
            localList.gameObject.SetActive(true);
            featuredList.gameObject.SetActive(false);
            airplayList.gameObject.SetActive(false);
            currentListInfo.ParentTransform.localRotation = Quaternion.Euler(0, currentListInfo.Angle, 0);
            topController.ListInfo = currentListInfo;
        }

        /// <summary>
        /// Same steps as SwitchToLocalList, for the featured list.
        /// </summary>
        public void SwitchToFeaturedList() {

            if (!featuredListInfo.IsInitialized) {
                featuredListInfo.IsInitialized = true;
                InitializationStartPage(featuredListInfo);
            }

            currentListInfo = featuredListInfo;
            localList.gameObject.SetActive(false);
            featuredList.gameObject.SetActive(true);
            airplayList.gameObject.SetActive(false);
            currentListInfo.ParentTransform.localRotation = Quaternion.Euler(0, currentListInfo.Angle, 0);
            topController.ListInfo = currentListInfo;
        }

        /// <summary>
        /// Same steps as SwitchToLocalList, for the airplay list.
        /// </summary>
        public void SwitchToAirplayList() {

            if (!airplaylistInfo.IsInitialized) {
                airplaylistInfo.IsInitialized = true;
                InitializationStartPage(airplaylistInfo);
            }
            currentListInfo = airplaylistInfo;
            localList.gameObject.SetActive(false);
            featuredList.gameObject.SetActive(false);
            airplayList.gameObject.SetActive(true);
            currentListInfo.ParentTransform.localRotation = Quaternion.Euler(0, currentListInfo.Angle, 0);
            topController.ListInfo = currentListInfo;
        }

        /// <summary>
        /// iTween onupdate callback that turns the current list's parent to each tween value.
        /// Whenever the value lands on a multiple of ROTATE_ANGLE, such as -60 or 0, the
        /// preview-rotation flag is cleared and OnRotateAnimEnd is stopped and started again. Its
        /// 0.3 second wait therefore counts from the last such value, not the first. The coroutine
        /// is started by name so that StopCoroutine with the same name can cancel it.
        /// </summary>
        private void OnUpdateAngle(int angle) {
            currentListInfo.ParentTransform.localRotation = Quaternion.Euler(0, angle, 0);
            if (angle % ROTATE_ANGLE == 0) {
                currentListInfo.IsPreRotating = false;
                StopCoroutine("OnRotateAnimEnd");
                StartCoroutine("OnRotateAnimEnd");
            }
        }

        /// <summary>
        /// Sets both flags before the tween starts. IsRotating blocks swipes until OnRotateAnimEnd
        /// clears it.
        /// </summary>
        private void OnRotateAnimStart() {
            currentListInfo.IsRotating = true;
            currentListInfo.IsPreRotating = true;
        }

        /// <summary>
        /// Runs 0.3 seconds after the last multiple-of-60 update. It clears IsRotating so swipes
        /// work again and shows the items of the list's current page.
        /// </summary>
        IEnumerator OnRotateAnimEnd() {
            yield return new WaitForSeconds(0.3f);
            currentListInfo.IsRotating = false;
            foreach (var pageCanvase in currentListInfo.PageCanvases) {
                if (currentListInfo.CurrentPage == pageCanvase.PageInfo.Page) {
                    pageCanvase.ShowAllItems();
                }
            }
        }

        /// <summary>
        /// Tweens an integer angle from startV to endV over POP_ANIMATION_TIME with easeOutBack,
        /// which overshoots endV before settling. For a next page it goes from 0 to -60, and
        /// OnUpdateAngle applies each value to the parent.
        /// </summary>
        private void RotateAngleAnim(int startV, int endV) {
            OnRotateAnimStart();
            iTween.ValueTo(gameObject, iTween.Hash(
                "from", startV,
                "to", endV,
                "easetype", iTween.EaseType.easeOutBack,
                "time", POP_ANIMATION_TIME,
                "onupdate", "OnUpdateAngle"));
        }

        /// <summary>
        /// Copies the current page into the page controller before asking it about neighbours, so
        /// IsHasNextPage and IsHasPrePage answer for this page. Skips the update while any of the
        /// three references is null.
        /// </summary>
        private void UpdatePageStatus() {
            if (currentListInfo != null && pageController != null && centerController != null) {
                pageController.CurrentPage = currentListInfo.CurrentPage;
                centerController.NextPage.SetActive(pageController.IsHasNextPage());
                centerController.PrePage.SetActive(pageController.IsHasPrePage());
            }
        }
        /// <summary>
        /// Does nothing on page 0. The tween starts from the stored angle before PrevPageEnd adds
        /// ROTATE_ANGLE to it, so swapping the two calls would tween from the new angle. Example:
        /// page 2 at angle -120 tweens to -60 and leaves the list on page 1 at angle -60.
        /// </summary>
        public void PrevPage() {
            if (currentListInfo.CurrentPage == FIRST_PAGE) {
                return;
            }
            RotateAngleAnim(currentListInfo.Angle, currentListInfo.Angle + ROTATE_ANGLE);
            PrevPageEnd();
        }

        /// <summary>
        /// Has no upper bound of its own; HandleSwipe checks IsHasNextPage first. As in PrevPage,
        /// the tween reads the angle before NextPageEnd changes it. From page 0 at angle 0 it
        /// tweens to -60 and leaves page 1 at angle -60.
        /// </summary>
        public void NextPage() {
            RotateAngleAnim(currentListInfo.Angle, currentListInfo.Angle - ROTATE_ANGLE);
            NextPageEnd();
        }

        /// <summary>
        /// Moves back one page and keeps the queue in page order. Away from page 0, the page before
        /// the new current one is built on the left layout and put at the front. On reaching page 0
        /// there is no page to add, so the last page is dropped instead. Trace: queue 1,2,3 on page
        /// 2 becomes 0,1,2,3 on page 1, then page 3 is dropped; queue 0,1,2 on page 1 becomes 0,1
        /// on page 0.
        /// </summary>
        private void PrevPageEnd() {
            ListInfo listInfo = currentListInfo;
            listInfo.Angle = listInfo.Angle + ROTATE_ANGLE;
            listInfo.CurrentPage--; 
            PageCanvas pageRight = null;
            if (listInfo.CurrentPage != FIRST_PAGE) {
                OfferFirst(listInfo.PageDeque, CreateLeftPage(listInfo));
            } else {
                // PollLast returns null on an empty queue, hence the null check.
                pageRight = PollLast(listInfo.PageDeque);
                if (pageRight != null) {
                    pageRight.ReloadingItems();
                    Destroy(pageRight.gameObject);
                    listInfo.PageCanvases.Remove(pageRight);
                }
            }
            // With three pages or fewer nothing more is removed; only a fourth page pushes the
            // last one out.
            if (listInfo.PageDeque.Count <= PAGE_DEQUE_MAX_COUNT)
                return;
            
            pageRight = PollLast(listInfo.PageDeque);
            if (pageRight != null) {
                pageRight.ReloadingItems();
                Destroy(pageRight.gameObject);
                listInfo.PageCanvases.Remove(pageRight);
            }
        }

        /// <summary>
        /// Moves forward one page, builds the page after the new current one and appends it. Trace:
        /// queue 0,1 on page 0 becomes 0,1,2 on page 1 with nothing removed. The next turn makes it
        /// 0,1,2,3, so page 0 at the front is destroyed, leaving 1,2,3 on page 2.
        /// </summary>
        private void NextPageEnd() {
            ListInfo listInfo = currentListInfo;
            listInfo.Angle = listInfo.Angle - ROTATE_ANGLE;
            listInfo.CurrentPage++;
            listInfo.PageDeque.Enqueue(CreateRightPage(listInfo));
            if (listInfo.PageDeque.Count <= PAGE_DEQUE_MAX_COUNT)
                return;
            
            // A page taken from the queue must also leave PageCanvases, or the preview, reset and
            // rotation-end loops would still walk over its destroyed object.
            var pageLeft = listInfo.PageDeque.Dequeue();
            pageLeft.ReloadingItems();
            Destroy(pageLeft.gameObject);
            listInfo.PageCanvases.Remove(pageLeft);
        }

        /// <summary>
        /// Uses layout 2, which lies two 60-degree sectors beyond the centre layout 0; the turn
        /// that follows moves the list by one sector.
        /// </summary>
        private PageCanvas CreateRightPage(ListInfo listInfo) {
            return CreatePage(listInfo, listInfo.CurrentPage + 1, 2);
        }

        /// <summary>
        /// Uses layout 4, two sectors before the centre layout, as the counterpart of
        /// CreateRightPage.
        /// </summary>
        private PageCanvas CreateLeftPage(ListInfo listInfo) {
            return CreatePage(listInfo, listInfo.CurrentPage - 1, 4);
        }

        /// <summary>
        /// Builds a PageInfo that points back at the list, then instantiates the prefab, parents it
        /// under the list's transform and names it after its page number, for example Page 3. The
        /// rotation is set in world space after parenting, so the page's local rotation absorbs
        /// whatever angle the parent has at that moment. The page is added to PageCanvases here;
        /// adding it to the queue is left to the caller.
        /// </summary>
        private PageCanvas CreatePage(ListInfo listInfo, int newPage , int pageTransformIndex) {
            PageInfo page = new PageInfo();
            page.ListInfo = listInfo;
            page.Page = newPage;
            page.ItemTransform = pageItemTransforms [pageTransformIndex];

            var pageCanvas = Instantiate(pagePrefab);
            pageCanvas.PageInfo = page;
            pageCanvas.gameObject.transform.SetParent(listInfo.ParentTransform);
            pageCanvas.gameObject.transform.name = "Page " + page.Page;
            pageCanvas.gameObject.transform.rotation = Quaternion.Euler(0, PAGE_OFFSET_ROTATE_Y, 0);
            pageCanvas.gameObject.SetActive(true);
            listInfo.PageCanvases.Add(pageCanvas);
            return pageCanvas;
        }

        /// <summary>
        /// Builds page 0 on the centre layout and page 1 on layout 1, queues them in that order and
        /// makes page 0 current. Angle is left as it is, so ResetAllList zeroes it first.
        /// </summary>
        private void InitializationStartPage(ListInfo listInfo) {
            listInfo.PageDeque.Enqueue(CreatePage(listInfo, 0, 0));
            listInfo.PageDeque.Enqueue(CreatePage(listInfo, 1, 1));
            listInfo.CurrentPage = 0;
            UpdatePageStatus();
        }

        /// <summary>
        /// The order of these calls fixes the indices that CreatePage callers use: 0 centre, 1
        /// right, 2 back right, 3 back centre, 4 back left, 5 left. Each layout's yaws are 60
        /// degrees past the previous one's.
        /// </summary>
        private void GeneratorPageItemTransforms() {
            
            pageItemTransforms.Add(GeneratorCenterPageItemTransforms());
            pageItemTransforms.Add(GeneratorRightPageItemTransforms());            
            pageItemTransforms.Add(GeneratorBackRightPageItemTransforms());
            pageItemTransforms.Add(GeneratorBackCenterPageItemTransforms());
            pageItemTransforms.Add(GeneratorBackLeftPageItemTransforms());
            pageItemTransforms.Add(GeneratorLeftPageItemTransforms());
        }

        /// <summary>
        /// Twelve item slots in three rows of four, added row by row from the top (y about 1.155,
        /// 0.470, -0.222) and left to right. Index i of the position, rotation and popup lists
        /// describes the same slot. Item yaws run 337.4, 352.4, 7.5 and 22.6 degrees, so this
        /// sector straddles 0.
        /// </summary>
        private PageItemTransform GeneratorCenterPageItemTransforms() {
            List<Vector3> pageItemPositions = new List<Vector3>();
            List<Quaternion> pageItemRotations = new List<Quaternion>();
            List<Vector3> popupItemPositions = new List<Vector3> ();

            // Outer columns sit at z 4.11 and inner ones at 4.41, which puts every slot about 4.45
            // from the vertical axis.
            Vector3 positionOffsetTemp = new Vector3(
                                                 -1.6905006f, 
                                                 1.1550021f, 
                                                 4.1100006f);
            pageItemPositions.Add(positionOffsetTemp);
            // The popup slot is this slot pulled PUPUP_DISTANCE toward the axis; see
            // CalculatePopupPosition.
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 337.4f, 0f));

            positionOffsetTemp = new Vector3(-0.55799884f, 1.1550021f, 4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 352.4f, 0f));           

            positionOffsetTemp = new Vector3(0.6119993f, 1.1550021f, 4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 7.5f, 0f));

            positionOffsetTemp = new Vector3(1.7520021f, 1.1550021f, 4.1100006f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 22.6f, 0f));

            positionOffsetTemp = new Vector3(-1.6905006f, 0.4695009f, 4.1100006f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 337.4f, 0f));           

            positionOffsetTemp = new Vector3(-0.55799884f, 0.4695009f, 4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 352.4f, 0f));

            positionOffsetTemp = new Vector3(0.6119993f, 0.4695009f, 4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 7.5f, 0f));

            positionOffsetTemp = new Vector3(1.7520021f, 0.4695009f, 4.1100006f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 22.6f, 0f));      

            positionOffsetTemp = new Vector3(-1.6905006f, -0.22199702f, 4.1100006f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 337.4f, 0f));

            positionOffsetTemp = new Vector3(-0.55799884f, -0.22199702f, 4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 352.4f, 0f));          

            positionOffsetTemp = new Vector3(0.6119993f, -0.22199702f, 4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 7.5f, 0f));

            positionOffsetTemp = new Vector3(1.7520021f, -0.22199702f, 4.1100006f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 22.6f, 0f));

            return new PageItemTransform {
                PositionItems = pageItemPositions,
                RotationItems = pageItemRotations,
                PopupPositionItems = popupItemPositions
            };
        }

        /// <summary>
        /// The centre layout's twelve slots turned 60 degrees about the vertical axis, with every
        /// yaw 60 degrees higher. The first slot (-1.6905, 4.11) becomes (-1.6905*0.5 + 4.11*0.866,
        /// 1.6905*0.866 + 4.11*0.5), which is about (2.714, 3.519).
        /// </summary>
        private PageItemTransform GeneratorRightPageItemTransforms() {
            List<Vector3> pageItemPositions = new List<Vector3> ();
            List<Quaternion> pageItemRotations = new List<Quaternion> ();
            List<Vector3> popupItemPositions = new List<Vector3> ();

            Vector3 positionOffsetTemp = new Vector3 (
                                             2.7141066f, 
                                             1.1550109f, 
                                             3.519026f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 37.4f, 0f));

            positionOffsetTemp = new Vector3 (3.54017f, 1.1550109f, 2.6882362f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 52.4f, 0f));

            positionOffsetTemp = new Vector3 (4.1251707f, 1.1550109f, 1.6749783f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 67.5f, 0f));

            positionOffsetTemp = new Vector3 (4.435352f, 1.1550109f, 0.53773546f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 82.6f, 0f));

            positionOffsetTemp = new Vector3 (2.7141066f, 0.46949846f, 3.519026f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 37.4f, 0f));

            positionOffsetTemp = new Vector3 (3.54017f, 0.46949846f, 2.6882362f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 52.4f, 0f));

            positionOffsetTemp = new Vector3 (4.1251707f, 0.46949846f, 1.6749783f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 67.5f, 0f));

            positionOffsetTemp = new Vector3 (4.435352f, 0.46949846f, 0.53773546f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 82.6f, 0f));

            positionOffsetTemp = new Vector3 (2.7141066f, -0.22198796f, 3.519026f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 37.4f, 0f));

            positionOffsetTemp = new Vector3 (3.54017f, -0.22198796f, 2.6882362f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 52.4f, 0f));

            positionOffsetTemp = new Vector3 (4.1251707f, -0.22198796f, 1.6749783f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 67.5f, 0f));

            positionOffsetTemp = new Vector3 (4.435352f, -0.22198796f, 0.53773546f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add (CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add (Quaternion.Euler (0f, 82.6f, 0f));

            return new PageItemTransform {
                PositionItems = pageItemPositions,
                RotationItems = pageItemRotations,
                PopupPositionItems = popupItemPositions
            };
        }

        /// <summary>
        /// The right layout turned a further 60 degrees, with yaws from 97.4 to 142.6.
        /// </summary>
        private PageItemTransform GeneratorBackRightPageItemTransforms() {
            List<Vector3> pageItemPositions = new List<Vector3>();
            List<Quaternion> pageItemRotations = new List<Quaternion>();
            List<Vector3> popupItemPositions = new List<Vector3> ();

            Vector3 positionOffsetTemp = new Vector3 (
                                             4.404616f, 
                                             1.1550109f, 
                                             -0.590964f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 97.39999f, 0f));

            positionOffsetTemp = new Vector3(4.0981708f, 1.1550109f, -1.7217559f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 112.4f, 0f));

            positionOffsetTemp = new Vector3(3.513158f, 1.1550109f, -2.7350469f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 127.4999f, 0f));

            positionOffsetTemp = new Vector3(2.683376f, 1.1550109f, -3.5722547f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 142.6f, 0f));

            positionOffsetTemp = new Vector3(4.404616f, 0.46949846f, -0.590964f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 97.39999f, 0f));

            positionOffsetTemp = new Vector3(4.0981708f, 0.46949846f, -1.7217559f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 112.4f, 0f));

            positionOffsetTemp = new Vector3(3.513158f, 0.46949846f, -2.7350469f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 127.4999f, 0f));

            positionOffsetTemp = new Vector3(2.683376f, 0.46949846f, -3.5722547f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 142.6f, 0f));

            positionOffsetTemp = new Vector3(4.404616f, -0.22198796f, -0.590964f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 97.39999f, 0f));

            positionOffsetTemp = new Vector3(4.0981708f, -0.22198796f, -1.7217559f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 112.4f, 0f));

            positionOffsetTemp = new Vector3(3.513158f, -0.22198796f, -2.7350469f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 127.4999f, 0f));

            positionOffsetTemp = new Vector3(2.683376f, -0.22198796f, -3.5722547f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 142.6f, 0f));

            return new PageItemTransform {
                PositionItems = pageItemPositions,
                RotationItems = pageItemRotations,
                PopupPositionItems = popupItemPositions
            };
        }

        /// <summary>
        /// Directly behind the centre layout: each slot's x and z are the centre slot's negated, so
        /// (-1.6905, 4.11) becomes (1.6905, -4.11), and every yaw is 180 degrees higher.
        /// </summary>
        private PageItemTransform GeneratorBackCenterPageItemTransforms() {
            List<Vector3> pageItemPositions = new List<Vector3>();
            List<Quaternion> pageItemRotations = new List<Quaternion>();
            List<Vector3> popupItemPositions = new List<Vector3> ();

            Vector3 positionOffsetTemp = new Vector3(
                                             1.6905086f, 
                                             1.1550109f, 
                                             -4.1099987f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 157.4f, 0f));

            positionOffsetTemp = new Vector3(0.557992f, 1.1550109f, -4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 172.4f, 0f));

            positionOffsetTemp = new Vector3(-0.6120319f, 1.1550109f, -4.410008f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 187.5f, 0f));

            positionOffsetTemp = new Vector3(-1.7519903f, 1.1550109f, -4.109999f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 202.6f, 0f));

            positionOffsetTemp = new Vector3(1.6905086f, 0.46949846f, -4.1099987f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 157.4f, 0f));

            positionOffsetTemp = new Vector3(0.557992f, 0.46949846f, -4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 172.4f, 0f));

            positionOffsetTemp = new Vector3(-0.6120319f, 0.46949846f, -4.410008f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 187.5f, 0f));

            positionOffsetTemp = new Vector3(-1.7519903f, 0.46949846f, -4.109999f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 202.6f, 0f));

            positionOffsetTemp = new Vector3(1.6905086f, -0.22198796f, -4.1099987f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 157.4f, 0f));

            positionOffsetTemp = new Vector3(0.557992f, -0.22198796f, -4.410001f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 172.4f, 0f));

            positionOffsetTemp = new Vector3(-0.6120319f, -0.22198796f, -4.410008f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 187.5f, 0f));

            positionOffsetTemp = new Vector3(-1.7519903f, -0.22198796f, -4.109999f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 202.6f, 0f));

            return new PageItemTransform {
                PositionItems = pageItemPositions,
                RotationItems = pageItemRotations,
                PopupPositionItems = popupItemPositions
            };
        }

        /// <summary>
        /// Yaws run 217.4 to 262.6. The slots mirror the right layout through the axis, so (2.7141,
        /// 3.519) becomes (-2.7141, -3.519).
        /// </summary>
        private PageItemTransform GeneratorBackLeftPageItemTransforms() {
            List<Vector3> pageItemPositions = new List<Vector3>();
            List<Quaternion> pageItemRotations = new List<Quaternion>();
            List<Vector3> popupItemPositions = new List<Vector3> ();

            Vector3 positionOffsetTemp = new Vector3(
                                             -2.7141101f, 
                                             1.1550109f, 
                                             -3.5190315f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 217.4f, 0f));

            positionOffsetTemp = new Vector3(-3.5401778f, 1.1550109f, -2.6882424f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 232.4f, 0f));

            positionOffsetTemp = new Vector3(-4.125188f, 1.1550109f, -1.6749692f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 247.5f, 0f));

            positionOffsetTemp = new Vector3(-4.4353657f, 1.1550109f, -0.5377409f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 262.6f, 0f));

            positionOffsetTemp = new Vector3(-2.7141101f, 0.46949846f, -3.5190315f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 217.4f, 0f));

            positionOffsetTemp = new Vector3(-3.5401778f, 0.46949846f, -2.6882424f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 232.4f, 0f));

            positionOffsetTemp = new Vector3(-4.125188f, 0.46949846f, -1.6749692f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 247.5f, 0f));

            positionOffsetTemp = new Vector3(-4.4353657f, 0.46949846f, -0.5377409f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 262.6f, 0f));

            positionOffsetTemp = new Vector3(-2.7141101f, -0.22198796f, -3.5190315f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 217.4f, 0f));

            positionOffsetTemp = new Vector3(-3.5401778f, -0.22198796f, -2.6882424f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 232.4f, 0f));

            positionOffsetTemp = new Vector3(-4.125188f, -0.22198796f, -1.6749692f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 247.5f, 0f));

            positionOffsetTemp = new Vector3(-4.4353657f, -0.22198796f, -0.5377409f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 262.6f, 0f));

            return new PageItemTransform {
                PositionItems = pageItemPositions,
                RotationItems = pageItemRotations,
                PopupPositionItems = popupItemPositions
            };
        }

        /// <summary>
        /// Last of the six sectors, with yaws 277.4 to 322.6. One more 60-degree step brings the
        /// slots back to the centre layout's 337.4.
        /// </summary>
        private PageItemTransform GeneratorLeftPageItemTransforms() {
            
            List<Vector3> pageItemPositions = new List<Vector3>();
            List<Quaternion> pageItemRotations = new List<Quaternion>();
            List<Vector3> popupItemPositions = new List<Vector3> ();

            Vector3 positionOffsetTemp = new Vector3(
                                             -4.404627f, 
                                             1.1550109f, 
                                             0.59097314f);
            pageItemPositions.Add (positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 277.4f, 0f));

            positionOffsetTemp = new Vector3(-4.0981708f, 1.1550109f, 1.7217638f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 292.4f, 0f));

            positionOffsetTemp = new Vector3(-3.513168f, 1.1550109f, 2.7350216f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 307.5f, 0f));

            positionOffsetTemp = new Vector3(-2.6833806f, 1.1550109f, 3.572264f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 322.6f, 0f));

            positionOffsetTemp = new Vector3(-4.404627f, 0.46949846f, 0.59097314f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 277.4f, 0f));

            positionOffsetTemp = new Vector3(-4.0981708f, 0.46949846f, 1.7217638f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 292.4f, 0f));

            positionOffsetTemp = new Vector3(-3.513168f, 0.46949846f, 2.7350216f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 307.5f, 0f));

            positionOffsetTemp = new Vector3(-2.6833806f, 0.46949846f, 3.572264f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 322.6f, 0f));

            positionOffsetTemp = new Vector3(-4.404627f, -0.22198796f, 0.59097314f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 277.4f, 0f));

            positionOffsetTemp = new Vector3(-4.0981708f, -0.22198796f, 1.7217638f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 292.4f, 0f));

            positionOffsetTemp = new Vector3(-3.513168f, -0.22198796f, 2.7350216f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 307.5f, 0f));

            positionOffsetTemp = new Vector3(-2.6833806f, -0.22198796f, 3.572264f);
            pageItemPositions.Add(positionOffsetTemp);
            popupItemPositions.Add(CalculatePopupPosition (positionOffsetTemp));
            pageItemRotations.Add(Quaternion.Euler(0f, 322.6f, 0f));

            return new PageItemTransform {
                PositionItems = pageItemPositions,
                RotationItems = pageItemRotations,
                PopupPositionItems = popupItemPositions
            };
        }

        /// <summary>
        /// Puts page at the front of a Queue, which only allows adding at the back. The page goes
        /// into a fresh queue, the old entries follow in their order, and everything is copied
        /// back, so 1,2,3 with page 0 becomes 0,1,2,3. The cost grows with queue length, which is
        /// at most four at this point.
        /// </summary>
        private void OfferFirst(Queue<PageCanvas> pageCanvasDeque, PageCanvas page) {
            Queue<PageCanvas> tempPageCanvaseQueue = new Queue<PageCanvas>();
            tempPageCanvaseQueue.Enqueue(page);
            while (pageCanvasDeque.Count > 0) {
                tempPageCanvaseQueue.Enqueue(pageCanvasDeque.Dequeue());
            }
            pageCanvasDeque.Clear();
            while (tempPageCanvaseQueue.Count > 0) {
                pageCanvasDeque.Enqueue(tempPageCanvaseQueue.Dequeue());
            }
            tempPageCanvaseQueue.Clear();
        }

        /// <summary>
        /// Removes and returns the back of a Queue by draining it: the first Count-1 entries go to
        /// a temporary queue, the last is kept, and the rest are put back in order. For example
        /// 0,1,2,3 returns 3 and leaves 0,1,2. On an empty queue count is -1, the loop never runs
        /// and null is returned; a single entry is returned and leaves the queue empty.
        /// </summary>
        private PageCanvas PollLast(Queue<PageCanvas> pageCanvasDeque) {

            Queue<PageCanvas> tempPageCanvaseQueue = new Queue<PageCanvas> ();
            int index = 0;
            int count = pageCanvasDeque.Count - 1;
            PageCanvas outPageCanvase = null;

            while (pageCanvasDeque.Count > 0) {
                if (index < count) {
                    tempPageCanvaseQueue.Enqueue (pageCanvasDeque.Dequeue ());
                } else {
                    outPageCanvase = pageCanvasDeque.Dequeue ();
                }
                index++;
            }
            pageCanvasDeque.Clear ();
            while (tempPageCanvaseQueue.Count > 0) {
                pageCanvasDeque.Enqueue (tempPageCanvaseQueue.Dequeue ());
            }
            tempPageCanvaseQueue.Clear ();
            return outPageCanvase;
        }


        /// <summary>
        /// Gives each ListInfo this controller and its parent transform. It also makes the local
        /// list current so the handlers have a list before any Switch call, though that list's
        /// pages are not built until it is switched to or reset.
        /// </summary>
        private void InitializationListInfo(){
            localListInfo.CylinderListController = this;
			localListInfo.ParentTransform = localList;

            featuredListInfo.CylinderListController = this;
            featuredListInfo.ParentTransform = featuredList;

            airplaylistInfo.CylinderListController = this;
            airplaylistInfo.ParentTransform = airplayList;   
              
            currentListInfo = localListInfo;
                        
		}

        /// <summary>
        /// Moves a point PUPUP_DISTANCE toward the vertical axis in the x-z plane by subtracting
        /// its unit horizontal direction times that distance; y is kept. Example: (0.612, 1.155,
        /// 4.41) has a horizontal radius of about 4.452. So x becomes 0.612 - 0.0275 ≈ 0.5845 and z
        /// becomes 4.41 - 0.198 ≈ 4.212, a radius of about 4.252.
        /// </summary>
        private Vector3 CalculatePopupPosition (Vector3 item){
            return new Vector3 {
                x = item.x - item.x / Mathf.Sqrt (item.x * item.x + item.z * item.z) * PUPUP_DISTANCE,
                z = item.z - item.z / Mathf.Sqrt (item.x * item.x + item.z * item.z) * PUPUP_DISTANCE,
                y = item.y
            };
        }
	}
}
