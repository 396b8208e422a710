/*
 * Shows one video folder in the main menu as a stack of thumbnail canvases with a cover panel and
 * a title. Gaze events come from the VRInteractiveItem on canvas[0], whose BoxCollider also drives
 * the base class hooks: when it becomes enabled, thumbnail loads start, and its state shows or
 * hides the title after a delay. Hovering pops the whole item to PopupPosition and spreads its
 * layers along z, gaze-out reverses that, and a click enters the folder. The prev and next
 * background images fade in over the canvases and fade out to restore them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using VRPlayer.DataModels;
using VRPlayer.MedaiPlayer;
using VRPlayer.Utils;
using VRStandardAssets.Utils;

namespace VRPlayer.GUIs
{
    public class MainMenuFolderItem : MainMenuBaseItem
    {
        /// <summary>
        /// Titles longer than this are shortened by StringUtils.GetTitleAbbreviate.
        /// </summary>
        private const int FOLDER_TITLE_MAX_LENGTH = 25;
        /// <summary>
        /// These set the z offsets for the hover spread: canvas[0] moves to -0.18, the cover and
        /// title to -0.19, and canvas[1] to -(0.1 - 0.02) = -0.08.
        /// </summary>
        private const float FOLDER_CANVAS_3_BASE = 0.02f;
        private const float FOLDER_CANVAS_1_MAX_DISTANCE = 0.18f;

        public Material VideoItemMaterialRender { get; set; }
        public CylinderListController cylinderListController;
        public TopController topController;
        public Image coverPanel;
        public Text nameTitle;
        /// <summary>
        /// Thumbnail layers. Index 0 carries the interaction, and the hover handlers also index
        /// canvas[1], so at least two entries with a FolderCanvasAnimator are needed.
        /// </summary>
        public Image[] canvas;
        public Image prePrevBg;
        public Image preNextBg;
        public Vector3 PopupPosition { get; set; }

        private VRInteractiveItem vrInteractiveItem;
        private VRInteractiveItem canvas0InteractiveItem;
        private VideoFolder videoFolder;
        /// <summary>
        /// The position the item returns to on gaze-out. It is captured on enable and again
        /// whenever the collider becomes disabled.
        /// </summary>
        private Vector3 sourcePosition;
        /// <summary>
        /// The next canvas slot to receive a thumbnail. It advances only after a successful load,
        /// so slots fill in the order loads complete, not in video order.
        /// </summary>
        private int loadedIndex;

        private void Awake()
        {
            if (prePrevBg == null)
            {
                throw new MissingComponentException("prePrevBg not attached!");
            }
            if (preNextBg == null)
            {
                throw new MissingComponentException("preNextBg not attached!");
            }
            if (cylinderListController == null)
            {
                throw new MissingComponentException("cylinderListController not attached!");
            }
            if (topController == null)
            {
                throw new MissingComponentException("topController not attached!");
            }
            if (canvas == null)
            {
                throw new MissingComponentException("canvas not attached!");
            }
            if (coverPanel == null)
            {
                throw new MissingComponentException("Missing panel image!");
            }
            if (nameTitle == null)
            {
                throw new MissingComponentException("Missing cover text!");
            }
        }

        /// <summary>
        /// Gaze events and the enabled state come from canvas[0]. The ItemPopupScript on this
        /// object is pointed at the same interactive item.
        /// </summary>
        private void OnEnable()
        {
            canvas0InteractiveItem = canvas[0].gameObject.GetComponent<VRInteractiveItem>();
            canvas0InteractiveItem.OnOver += HandleOver;
            canvas0InteractiveItem.OnOut += HandleOut;
            canvas0InteractiveItem.OnClick += HandleClick;
            BoxCollider = canvas[0].gameObject.GetComponent<BoxCollider>();
            ItemPopupScript mainMenuItem = GetComponent<ItemPopupScript>();
            mainMenuItem.VrInteractiveItem = canvas0InteractiveItem;
            sourcePosition = gameObject.transform.localPosition;
        }

        private void OnDisable()
        {
            canvas0InteractiveItem.OnClick -= HandleClick;
            canvas0InteractiveItem.OnOver -= HandleOver;
            canvas0InteractiveItem.OnOut -= HandleOut;
        }

        private void HandleOver()
        {
            OnPopUp(gameObject, gameObject.transform.localPosition, PopupPosition);

            FolderCanvasAnimator canvas0FolderCanvasAnimator = canvas[0].gameObject.GetComponent<FolderCanvasAnimator>();
            FolderCanvasAnimator canvas1FolderCanvasAnimator = canvas[1].gameObject.GetComponent<FolderCanvasAnimator>();
            FolderCanvasAnimator coverFolderCanvasAnimator = coverPanel.GetComponent<FolderCanvasAnimator>();
            FolderCanvasAnimator nameFolderCanvasAnimator = nameTitle.GetComponent<FolderCanvasAnimator>();

            // Each layer tweens from its rest z to its popped z; HandleOut runs the same pairs in
            // reverse.
            coverFolderCanvasAnimator.OnPopUp(0f, -(FOLDER_CANVAS_1_MAX_DISTANCE + 0.01f));
            nameFolderCanvasAnimator.OnPopUp(-0.03f, -(FOLDER_CANVAS_1_MAX_DISTANCE + 0.01f)); 
            canvas0FolderCanvasAnimator.OnPopUp(0, -FOLDER_CANVAS_1_MAX_DISTANCE);
            canvas1FolderCanvasAnimator.OnPopUp(0.01f, -(POPOUT_DISTANCE - FOLDER_CANVAS_3_BASE));
            if (!nameTitle.gameObject.activeSelf)
            {
                nameTitle.gameObject.SetActive(true);
            }
        }

        private void HandleOut()
        {
            // Both pop calls start from the current local position, so gaze-out returns to
            // sourcePosition from wherever the hover tween has reached.
            OnPopBack(gameObject, gameObject.transform.localPosition, sourcePosition);

            FolderCanvasAnimator canvas0FolderCanvasAnimator = canvas[0].gameObject.GetComponent<FolderCanvasAnimator>();
            FolderCanvasAnimator canvas1FolderCanvasAnimator = canvas[1].gameObject.GetComponent<FolderCanvasAnimator>();
            FolderCanvasAnimator coverFolderCanvasAnimator = coverPanel.GetComponent<FolderCanvasAnimator>();
            FolderCanvasAnimator nameFolderCanvasAnimator = nameTitle.GetComponent<FolderCanvasAnimator>();

            nameFolderCanvasAnimator.OnPopBack(-(FOLDER_CANVAS_1_MAX_DISTANCE + 0.01f), -0.03f); 
            coverFolderCanvasAnimator.OnPopBack(-(FOLDER_CANVAS_1_MAX_DISTANCE + 0.01f), 0f);
            canvas0FolderCanvasAnimator.OnPopBack(-FOLDER_CANVAS_1_MAX_DISTANCE, 0);
            canvas1FolderCanvasAnimator.OnPopBack(-(POPOUT_DISTANCE - FOLDER_CANVAS_3_BASE), 0.01f);
            
        }

        public void SetVideoFolder(VideoFolder folder)
        {
            videoFolder = folder;
            // The folder name is percent-decoded before it is shortened, so "%20" becomes a space.
            nameTitle.text = StringUtils.GetTitleAbbreviate(Uri.UnescapeDataString(videoFolder.FolderName), FOLDER_TITLE_MAX_LENGTH);
        }

        private IEnumerator UpdateThumbnail(int index)
        {
            BaseVideoMedia videoMedia = videoFolder.VideoMediaList[index];
            if (videoMedia.ThumbnailPath != null)
            {
                string path = videoMedia.ThumbnailPath;
                string url = (path != string.Empty && !path.StartsWith("http://") &&
                    !path.StartsWith("https://")) ? "file://" + path : path;
                using (WWW www = new WWW(url))
                {
                    yield return www;
                    if (www.error == null)
                    {
                        videoMedia.Thumbnail = www.texture;
                        // The texture is kept on the media even when every canvas slot is already
                        // used.
                        if (loadedIndex < canvas.Length && videoMedia.Thumbnail != null)
                        {
                            canvas[loadedIndex].sprite = Sprite.Create(videoMedia.Thumbnail,
                                new Rect(0.0f, 0.0f, videoMedia.Thumbnail.width, videoMedia.Thumbnail.height), new Vector2(0.0f, 0.0f));
                            loadedIndex++;
                        }
                    }
                }
            }
        }

        protected override void Update()
        {
            base.Update();
            // This starts a new DelayShowName coroutine on every frame.
            StartCoroutine(DelayShowName());
        }

        protected override void OnItemEnable()
        {
            // Up to three loads start at once, one for each of the first three videos.
            for (int i = 0; i < videoFolder.VideoMediaList.Count && i < 3; ++i)
            {
                // Once three thumbnails are in place, later enables start no loads. Before that,
                // each enable restarts loads for all of the first three videos.
                if (loadedIndex < videoFolder.VideoMediaList.Count && loadedIndex < 3)
                {
                    StartCoroutine(UpdateThumbnail(i));
                }
            }
        }

        protected override void OnItemDisable()
        {
            // Captures the resting position when the item stops being interactive, so a later
            // gaze-out returns here.
            sourcePosition = gameObject.transform.localPosition;
        }

        public override void HidePrePrevBackground(bool isDelay)
        {
            // StartCoroutine cannot run on an inactive object, so a hidden item, or a call without
            // delay, clears the background at once. Either way the canvases are shown again
            // afterwards.
            if (gameObject.activeSelf && isDelay)
            {
                StartCoroutine(FadeOut(prePrevBg));
            }
            else
            {
                UIUtils.SetImageAlpha(prePrevBg, 0);
                prePrevBg.gameObject.SetActive(false);
                foreach (Image canva in canvas)
                {
                    canva.gameObject.SetActive(true);
                }
            }
        }

        public override void HidePreNextBackground(bool isDelay)
        {
            if (gameObject.activeSelf && isDelay)
            {
                StartCoroutine(FadeOut(preNextBg));
            }
            else
            {
                UIUtils.SetImageAlpha(preNextBg, 0);
                preNextBg.gameObject.SetActive(false);
                foreach (Image canva in canvas)
                {
                    canva.gameObject.SetActive(true);
                }
            }
        }

        public override void ShowPreNextBackground()
        {
            StartCoroutine(FadeIn(preNextBg));
        }

        public override void ShowPrePrevBackground()
        {
            StartCoroutine(FadeIn(prePrevBg));
        }


        /// <summary>
        /// While the collider is enabled, the title appears after 0.4 seconds; when the collider is
        /// disabled, the title hides at once. The collider state is read again after the wait.
        /// </summary>
        private IEnumerator DelayShowName()
        {
            if (BoxCollider.enabled)
            {
                yield return new WaitForSeconds(0.4f);
            }
            nameTitle.gameObject.SetActive(BoxCollider.enabled);
        }

        protected void HandleClick()
        {
            topController.EnterFolder(videoFolder.FolderName);
            VideoSourceWrapper.Instance.SetCurrentFolder(videoFolder);
            if (cylinderListController != null)
            {
                cylinderListController.ResetCurrentList();
            }
        }

        /// <summary>
        /// Hides the canvases, then raises alpha by 0.04 per frame until it reaches 1, which takes
        /// about 25 frames from zero.
        /// </summary>
        private IEnumerator FadeIn(Image image)
        {
            foreach (Image canva in canvas)
            {
                canva.gameObject.SetActive(false);
            }
            image.gameObject.SetActive(true);
            while (image.color.a < 1f)
            {
                UIUtils.ChangeImageAlpha(image, 0.04f);
                yield return null;
            }
        }

        /// <summary>
        /// IsFadeOuting is true from the first frame until the canvases are restored. Alpha drops
        /// by 0.04 per frame before the image is hidden.
        /// </summary>
        private IEnumerator FadeOut(Image image)
        {
            IsFadeOuting = true;
            while (image.color.a > 0f)
            {
                UIUtils.ChangeImageAlpha(image, -0.04f);
                yield return null;
            }
            image.gameObject.SetActive(false);
            foreach (Image canva in canvas)
            {
                canva.gameObject.SetActive(true);
            }
            IsFadeOuting = false;
        }
    }
}
