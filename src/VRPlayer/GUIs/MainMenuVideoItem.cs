/*
 * A gaze-driven menu tile that shows one video's thumbnail, title and duration. When the tile or
 * its separate play button is gazed at, it pops out and shows the play button and duration; when
 * neither is gazed at, it returns to the position recorded in OnEnable. OnItemEnable starts the
 * thumbnail path RednerUI → UpdateThumbnailAndDuration → LoadImage, and OnItemDisable cancels it
 * through StopUpdateThumbnail. The www field is shared by all three: it guards against a second
 * download and acts as the cancel signal. The Show/Hide background overrides fade the
 * previous/next preview images for page changes.
 */
using System.Collections;
using UnityEngine;
using VRPlayer.i18n;
using VRPlayer;
using VRPlayer.MedaiPlayer;
using VRPlayer.DataModels;
using VRPlayer.Utils;
using VRStandardAssets.Utils;
using UnityEngine.UI;
using PluginUtils;
using System;

namespace VRPlayer.GUIs
{
	public class MainMenuVideoItem : MainMenuBaseItem
	{
		/// <summary>
		/// These are passed as the one-line and two-line limits to the title abbreviation in
		/// SetMediaVideo.
		/// </summary>
		private const int VIDEO_TITLE_MAX_LENGTH_IN_ONE_LINE = 25;
		private const int VIDEO_TITLE_MAX_LENGTH_IN_TWO_LINE = 40;
		/// <summary>
		/// Duration is held in milliseconds, so 125000 becomes 125 seconds before formatting.
		/// </summary>
		private const int MILLISECONDS_IN_SECOND = 1000;
		private VRInteractiveItem vrInteractiveItem;
		private BaseVideoMedia videoMedia;
		public Image background;
		public Image prePrevBg;
		public Image preNextBg;
		public RawImage playButton;
		public Image coverPanel;
		public Text nameTitle;
		public Text durationTitle;
		public VideoItemPlayButton playButtonScript;
		/// <summary>
		/// Non-null while a download is pending, or after one has finished. In that state a new
		/// LoadImage exits at once until OnItemEnable or StopUpdateThumbnail sets it to null.
		/// </summary>
		private WWW www;
		/// <summary>
		/// Set once a sprite has been built from the loaded thumbnail, so RednerUI does not build
		/// it again on a later enable.
		/// </summary>
		private bool isRednerd;
		private Vector3 sourcePosition;
		private ItemPopupScript itemPopupScript;

		public Vector3 PopupPosition { get; set; }

		void Awake()
		{
			if (prePrevBg == null) {
				throw new MissingComponentException ("PrePrevBg not attached!");
			}
			if (preNextBg == null) {
				throw new MissingComponentException ("PreNextBg not attached!");
			}
			if (background == null) {
				throw new MissingComponentException ("background not attached!");
			}
			if (coverPanel == null) {
				throw new MissingComponentException ("CoverPanel not attached!");
			}
			if (nameTitle == null) {
				throw new MissingComponentException ("NameTitle not attached!");
			}
			if (durationTitle == null) {
				throw new MissingComponentException ("DurationTitle not attached!");
			}
			if (playButton == null) {
				throw new MissingComponentException ("PlayButton not attached!");
			}
			if (playButtonScript == null) {
				throw new MissingComponentException ("PlayButtonScript not attached!");
			}
		}

		public void SetMediaVideoIndex(int index)
		{
			this.playButtonScript.SetMediaVideoIndex (index);
		}

		public  void SetMediaVideo(BaseVideoMedia video)
		{
			// Assigning a video with the same path does nothing, and the current sprite and texts
			// stay.
			if (this.videoMedia != null && video.Path == videoMedia.Path) {
				return;
			}

			this.videoMedia = video;
			if(video.Thumbnail != null)
			{
				// The sprite covers the whole texture, and its pivot is the bottom-left corner.
				background.sprite = Sprite.Create (videoMedia.Thumbnail, new Rect (0, 0, videoMedia.Thumbnail.width, videoMedia.Thumbnail.height), new Vector2 (0, 0));
			}
			else
			{
				// A tile given another video drops the last one's thumbnail until its own loads.
				background.sprite = null;
			}
			// The name is unescaped before it is shortened, so "%20" is counted and shown as a
			// space.
			this.nameTitle.text = StringUtils.GetTitleAbbreviateForTwoLines (Uri.UnescapeDataString(video.Name), VIDEO_TITLE_MAX_LENGTH_IN_ONE_LINE, VIDEO_TITLE_MAX_LENGTH_IN_TWO_LINE).Trim ();
			this.durationTitle.text = StringUtils.GetMinSecFromSeconds ((int)(video.Duration / MILLISECONDS_IN_SECOND)).Trim ();
		}
		
		/// <summary>
		/// Disposing and clearing www makes the LoadImage wait loop exit without storing a texture,
		/// so a late download cannot overwrite a recycled tile.
		/// </summary>
		public void StopUpdateThumbnail()
		{
			if (www != null) {
				www.Dispose ();
			}
			www = null;
		}

		/// <summary>
		/// Needs videoMedia to be set. Waits, downloads the thumbnail and stores it on videoMedia
		/// only if the download succeeds.
		/// </summary>
		IEnumerator LoadImage()
		{
			if (www != null) {
				yield break;
			}

			yield return new WaitForSeconds (1.5f);
			var path = this.videoMedia.ThumbnailPath;
			if (path != string.Empty && !path.StartsWith ("http://") && !path.StartsWith ("https://")) {
				www = new WWW ("file://" + path);
			} 
			else {
				www = new WWW (path);
			}
			// The null check lets StopUpdateThumbnail cancel the wait between frames.
			while (www != null && !www.isDone) {
				yield return null;
			}
			
			if (www == null) {
				yield break;
			}
			// On error the thumbnail stays null, so the next enable tries the download again.
			if (string.IsNullOrEmpty (www.error)) {
				this.videoMedia.Thumbnail = www.texture;
			}
			www.Dispose ();
		}

        /// <summary>
        /// The local position at enable time is taken as the rest position for pop-back and
        /// disable.
        /// </summary>
        void OnEnable()
        {
			this.itemPopupScript = this.GetComponent<ItemPopupScript> ();
            BoxCollider = GetComponent<BoxCollider>();       
			vrInteractiveItem = this.GetComponent<VRInteractiveItem> ();
            vrInteractiveItem.OnOver += HandleOver;
            vrInteractiveItem.OnOut += HandleOut;
			this.sourcePosition = this.transform.localPosition;
        }

        void OnDisable()
        {
            vrInteractiveItem.OnOver -= HandleOver;
            vrInteractiveItem.OnOut -= HandleOut;
        }

        void HandleOver()
        {
			// The play button has its own interactive item, so gazing at either one keeps the tile
			// popped out.
			if (this.vrInteractiveItem.IsOver || (this.playButtonScript.GetVRInteractiveItem != null && this.playButtonScript.GetVRInteractiveItem.IsOver)) {
				this.OnPopUp (this.gameObject, this.gameObject.transform.localPosition, this.PopupPosition);
				this.playButton.gameObject.SetActive (true);
				this.durationTitle.gameObject.SetActive (true);
				this.itemPopupScript.VrInteractiveItem2 = this.playButtonScript.GetVRInteractiveItem;
			}
        }

        void HandleOut()
        {
			// Collapses only when neither the tile nor the play button is gazed at, so moving the
			// gaze from the tile onto the button does not pull the tile back.
			if (!this.vrInteractiveItem.IsOver) {
				if(this.playButtonScript.GetVRInteractiveItem == null || !this.playButtonScript.GetVRInteractiveItem.IsOver) {
					this.OnPopBack (this.gameObject, this.gameObject.transform.localPosition, this.sourcePosition);
					this.playButton.gameObject.SetActive (false);
					this.durationTitle.gameObject.SetActive (false);
				}
			}
        }

        /// <summary>
        /// Starts a download when there is no thumbnail but there is a path. If a thumbnail is
        /// already loaded and not yet shown, it builds the sprite directly.
        /// </summary>
        void RednerUI()
        {
			if (this.videoMedia == null) {
				Debug.Log ("RednerUI VideoMedia Null");
				return;
			}
			if (this.videoMedia.Thumbnail == null && this.videoMedia.ThumbnailPath != null ) {
				StartCoroutine (UpdateThumbnailAndDuration ());
			} else if (this.videoMedia.Thumbnail != null && !isRednerd) {
				background.sprite = Sprite.Create (videoMedia.Thumbnail, new Rect (0, 0, videoMedia.Thumbnail.width, videoMedia.Thumbnail.height), new Vector2 (0, 0));
				isRednerd = true;
			}
        }

		IEnumerator UpdateThumbnailAndDuration() {
			yield return LoadImage ();
			// A sprite is built only for a non-empty path, even if a thumbnail exists.
			if (this.videoMedia.Thumbnail != null && this.videoMedia.ThumbnailPath != null && !string.Empty.Equals(this.videoMedia.ThumbnailPath)) {
				background.sprite = Sprite.Create (videoMedia.Thumbnail, new Rect (0, 0, videoMedia.Thumbnail.width, videoMedia.Thumbnail.height), new Vector2 (0, 0));
				isRednerd = true;
			}
			// Duration text is written again after loading, but only when it differs from the text
			// already shown.
			var expDuration = StringUtils.GetMinSecFromSeconds ((int)(videoMedia.Duration / MILLISECONDS_IN_SECOND));
			if (durationTitle != null && durationTitle.text != expDuration) {
				durationTitle.text = expDuration;
			}
		}

        /// <summary>
        /// Starts a new DelayShowName coroutine every frame, so the name follows the collider's
        /// state with a delay.
        /// </summary>
        protected override void Update()
        {
			if(this.videoMedia!= null)
			{
            	base.Update();
			}
			this.StartCoroutine (this.DelayShowName ());
        }

        protected override void OnItemEnable()
        {
            // Clearing www lets LoadImage start even if an earlier finished download left it set.
            www = null;
            RednerUI();
        }
        protected override void OnItemDisable()
        {
            StopUpdateThumbnail();
            transform.localPosition = sourcePosition;
			
			playButton.gameObject.SetActive (false);
			durationTitle.gameObject.SetActive(false);
        }

		/// <summary>
		/// With the collider enabled, the name shows 0.4 s later, using the collider state read
		/// after the wait. With it disabled, the name hides at once.
		/// </summary>
		IEnumerator DelayShowName()
		{
			if(BoxCollider.enabled) {
				yield return new WaitForSeconds(0.4f);
			}
			nameTitle.gameObject.SetActive(BoxCollider.enabled);
		}
        
		public override void  HidePrePrevBackground (bool isDelay)
		{
			// Coroutines cannot start on an inactive object, so an inactive tile, or a call
			// without delay, is hidden at once.
			if (this.gameObject.activeSelf && isDelay) {
				StartCoroutine (FadeOut (prePrevBg));
			} else {
				UIUtils.SetImageAlpha (prePrevBg, 0);
				prePrevBg.gameObject.SetActive (false);
				background.gameObject.SetActive (true);
				nameTitle.gameObject.SetActive (false);
			}
		}
		
		public override void HidePreNextBackground (bool isDelay)
		{				
			if (this.gameObject.activeSelf && isDelay) {
				StartCoroutine (FadeOut (preNextBg));
			} else {
				UIUtils.SetImageAlpha (preNextBg, 0);
				preNextBg.gameObject.SetActive (false);
				background.gameObject.SetActive (true);
				nameTitle.gameObject.SetActive (false);
			}
		}

		
		public override void ShowPreNextBackground()
		{
			StartCoroutine (FadeIn (preNextBg));
		}
		
		public override void ShowPrePrevBackground()
		{
			StartCoroutine (FadeIn (prePrevBg));
		}

		/// <summary>
		/// Hides the tile's background and name, then raises the image's alpha by 0.04 each frame
		/// until it reaches 1.
		/// </summary>
		IEnumerator FadeIn (Image image)
		{
			background.gameObject.SetActive (false);
			nameTitle.gameObject.SetActive (false);
			
			image.gameObject.SetActive (true);

			while (image.color.a < 1f) {
				UIUtils.ChangeImageAlpha (image, 0.04f);
				yield return null;
			}
		}

		IEnumerator FadeOut (Image image)
		{
			// IsFadeOuting stays true until the image has fully faded and the background is back.
			IsFadeOuting = true;
			while (image.color.a > 0f) {
				UIUtils.ChangeImageAlpha (image, -0.04f);
				yield return null;
			}
			
			image.gameObject.SetActive (false);
			background.gameObject.SetActive (true);
			nameTitle.gameObject.SetActive (false);
			IsFadeOuting = false;
		}
	}
}
